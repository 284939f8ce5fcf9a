using System;
using System.Windows.Forms;

namespace BasecampFileUploader
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            Text = Program.PRODUCT_NAME;
            fileTextBox.Text = Properties.Settings.Default.LastFile;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    fileTextBox.Text = dialog.FileName;
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.LastFile = fileTextBox.Text;
            Properties.Settings.Default.Save();
        }
    }
}
