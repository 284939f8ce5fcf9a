/*
 * Uploads a temporary file through the form to the stub server, onto a new post and onto an
 * existing one. Each test compares the status text and the line the server prints about what it
 * received. It also checks that a new post without a title sends nothing.
 */
using System.IO;
using System.Threading;
using Xunit;

namespace BasecampFileUploader.Tests
{
    public class UploadTests : IClassFixture<BasecampServer>
    {
        private readonly BasecampServer _server;

        public UploadTests(BasecampServer server)
        {
            _server = server;
        }

        /// <summary>
        /// Selecting project 0 loads its lists and leaves "(new message)" selected, so uploads
        /// create a new post unless a test picks another entry.
        /// </summary>
        private MainForm Choose(string name, string content)
        {
            var form = _server.Connect();
            form.projectComboBox.SelectedIndex = 0;
            form.fileTextBox.Text = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(form.fileTextBox.Text, content);
            return form;
        }

        [Fact]
        public void UploadAsANewMessage()
        {
            // "%PDF-1.4" is 8 bytes, the size the server is expected to report.
            using (var form = Choose("report.pdf", "%PDF-1.4"))
            {
                form.categoryComboBox.SelectedIndex = 1;
                // The ampersand must reach the server as "&", so the escaping done by NormalizeXML
                // has to be undone by the XML parser on the server side.
                form.titleTextBox.Text = "Q3 & Q4";
                form.uploadButton.PerformClick();
                Assert.Contains("/posts/", form.statusLabel.Text);
                // Index 3 follows the placeholder and the two existing posts.
                Assert.Equal("Q3 & Q4", form.messageComboBox.Items[3].ToString());
                Assert.True(_server.Printed("new message 2001 'Q3 & Q4' in project 1, category 11: attached report.pdf (application/pdf, 8 bytes); notified 100, 101"));
            }
        }

        [Fact]
        public void UploadOntoAnExistingMessage()
        {
            // The content is 11 + 8 + 6 = 25 bytes.
            using (var form = Choose("prices.csv", "item,price\nbook,12\npen,2\n"))
            {
                // Index 2 is the existing post "Price list".
                form.messageComboBox.SelectedIndex = 2;
                form.uploadButton.PerformClick();
                Assert.Contains("Price list", form.statusLabel.Text);
                Assert.True(_server.Printed("message 1001 in project 1: attached prices.csv (text/csv, 25 bytes); notified 100, 101"));
            }
        }

        [Fact]
        public void ANewMessageWithoutTitleSendsNothing()
        {
            using (var form = Choose("empty.txt", ""))
            {
                // Counts the printed lines before the click; the half-second wait gives any
                // request time to arrive, and an unchanged count shows nothing was sent.
                var printed = _server.Output.Count;
                form.uploadButton.PerformClick();
                Thread.Sleep(500);
                Assert.Contains("title", form.statusLabel.Text);
                Assert.Equal(printed, _server.Output.Count);
            }
        }
    }
}
