/*
 * Runs the built program under mono in a new temporary folder and checks that it writes a shortcut
 * naming its executable and is still running a second later. Also checks that the file field
 * starts from LastFile and is saved on close.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace BasecampFileUploader.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWritesTheShortcutAndKeepsTheWindowOpen()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var exe = typeof(MainForm).Assembly.Location;
            var program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { WorkingDirectory = folder, UseShellExecute = false });
            try
            {
                // On Unix the backslash is an ordinary character, so this names a file in the
                // folder whose name begins with "\".
                var shortcut = Path.Combine(folder, "\\" + Program.PRODUCT_NAME + ".lnk");
                for (int i = 0; i < 100 && !File.Exists(shortcut); i++)
                    Thread.Sleep(100);

                // The shortcut stub writes the target path as the first line of the file.
                Assert.Contains(exe, File.ReadAllText(shortcut));
                // WaitForExit(1000) returning false means the program was still running after 1 s.
                Assert.False(program.WaitForExit(1000));
            }
            finally
            {
                // Runs even when an assertion fails, so no program is left running.
                program.Kill();
            }
        }

        [Fact]
        public void TheFileFieldStartsFromLastFileAndIsSavedOnClose()
        {
            Properties.Settings.Default.LastFile = "/tmp/report.pdf";
            using (var form = new MainForm())
            {
                Assert.Equal("/tmp/report.pdf", form.fileTextBox.Text);
                form.Show();
                form.fileTextBox.Text = "/tmp/other.pdf";
                // Close raises FormClosing, which saves the field into LastFile.
                form.Close();
            }
            Assert.Equal("/tmp/other.pdf", Properties.Settings.Default.LastFile);
        }
    }
}
