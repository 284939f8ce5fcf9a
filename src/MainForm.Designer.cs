namespace BasecampFileUploader
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.urlTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.projectComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.messageComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.categoryComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.bodyTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.fileTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.uploadButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Basecamp URL";

            this.urlTextBox.Location = new System.Drawing.Point(95, 12);
            this.urlTextBox.Size = new System.Drawing.Size(200, 20);
            this.urlTextBox.TabIndex = 1;

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(305, 15);
            this.label2.Text = "User name";

            this.userTextBox.Location = new System.Drawing.Point(370, 12);
            this.userTextBox.Size = new System.Drawing.Size(100, 20);
            this.userTextBox.TabIndex = 3;

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(480, 15);
            this.label3.Text = "Password";

            this.passwordTextBox.Location = new System.Drawing.Point(540, 12);
            this.passwordTextBox.Size = new System.Drawing.Size(100, 20);
            this.passwordTextBox.TabIndex = 5;
            this.passwordTextBox.UseSystemPasswordChar = true;

            this.connectButton.Location = new System.Drawing.Point(650, 10);
            this.connectButton.Size = new System.Drawing.Size(75, 23);
            this.connectButton.TabIndex = 6;
            this.connectButton.Text = "Connect";
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 44);
            this.label4.Text = "Project";

            this.projectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.projectComboBox.Location = new System.Drawing.Point(95, 41);
            this.projectComboBox.Size = new System.Drawing.Size(300, 21);
            this.projectComboBox.TabIndex = 8;
            this.projectComboBox.SelectedIndexChanged += new System.EventHandler(this.projectComboBox_SelectedIndexChanged);

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 71);
            this.label5.Text = "Message";

            this.messageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.messageComboBox.Location = new System.Drawing.Point(95, 68);
            this.messageComboBox.Size = new System.Drawing.Size(300, 21);
            this.messageComboBox.TabIndex = 10;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 98);
            this.label6.Text = "Category";

            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.Location = new System.Drawing.Point(95, 95);
            this.categoryComboBox.Size = new System.Drawing.Size(150, 21);
            this.categoryComboBox.TabIndex = 12;

            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(255, 98);
            this.label7.Text = "Title";

            this.titleTextBox.Location = new System.Drawing.Point(290, 95);
            this.titleTextBox.Size = new System.Drawing.Size(435, 20);
            this.titleTextBox.TabIndex = 14;

            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 125);
            this.label8.Text = "Body";

            this.bodyTextBox.Multiline = true;
            this.bodyTextBox.Location = new System.Drawing.Point(95, 122);
            this.bodyTextBox.Size = new System.Drawing.Size(630, 80);
            this.bodyTextBox.TabIndex = 16;

            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 214);
            this.label9.Text = "File";

            this.fileTextBox.Location = new System.Drawing.Point(95, 211);
            this.fileTextBox.Size = new System.Drawing.Size(549, 20);
            this.fileTextBox.TabIndex = 18;

            this.browseButton.Location = new System.Drawing.Point(650, 209);
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 19;
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);

            this.uploadButton.Location = new System.Drawing.Point(95, 240);
            this.uploadButton.Size = new System.Drawing.Size(75, 23);
            this.uploadButton.TabIndex = 20;
            this.uploadButton.Text = "Upload";
            this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);

            this.statusLabel.Location = new System.Drawing.Point(12, 272);
            this.statusLabel.Size = new System.Drawing.Size(713, 40);
            this.statusLabel.TabIndex = 21;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 320);

            this.Controls.Add(this.label1);
            this.Controls.Add(this.urlTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.userTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.projectComboBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.messageComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.categoryComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.bodyTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.fileTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.uploadButton);
            this.Controls.Add(this.statusLabel);

            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox urlTextBox;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox userTextBox;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TextBox passwordTextBox;
        internal System.Windows.Forms.Button connectButton;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.ComboBox projectComboBox;
        private System.Windows.Forms.Label label5;
        internal System.Windows.Forms.ComboBox messageComboBox;
        private System.Windows.Forms.Label label6;
        internal System.Windows.Forms.ComboBox categoryComboBox;
        private System.Windows.Forms.Label label7;
        internal System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.Label label8;
        internal System.Windows.Forms.TextBox bodyTextBox;
        private System.Windows.Forms.Label label9;
        internal System.Windows.Forms.TextBox fileTextBox;
        internal System.Windows.Forms.Button browseButton;
        internal System.Windows.Forms.Button uploadButton;
        internal System.Windows.Forms.Label statusLabel;
    }
}
