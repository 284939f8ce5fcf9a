/*
 * Checks that connecting to the stub server lists its projects, that an unreachable URL lists
 * nothing and reports it, and that choosing a project fills the post and category lists from a
 * cache that is loaded once.
 */
using System.Linq;
using Xunit;

namespace BasecampFileUploader.Tests
{
    /// <summary>
    /// One stub server is started for all tests in this class.
    /// </summary>
    public class ConnectTests : IClassFixture<BasecampServer>
    {
        private readonly BasecampServer _server;

        public ConnectTests(BasecampServer server)
        {
            _server = server;
        }

        [Fact]
        public void ConnectListsTheProjects()
        {
            using (var form = _server.Connect())
            {
                // Projects appear as name with company in brackets, in the order the server lists
                // them.
                Assert.Equal(new[] { "Docs [Sales]", "Website [Marketing]" }, form.projectComboBox.Items.Cast<object>().Select(p => p.ToString()));
            }
        }

        [Fact]
        public void AnInvalidUrlListsNothingAndSaysSo()
        {
            using (var form = new MainForm())
            {
                form.Show();
                // Nothing is expected to listen on loopback port 1, so the URL check fails and no
                // request is made.
                form.urlTextBox.Text = "http://127.0.0.1:1";
                form.connectButton.PerformClick();
                Assert.Empty(form.projectComboBox.Items);
                Assert.Contains("Invalid", form.statusLabel.Text);
            }
        }

        [Fact]
        public void ChoosingAProjectFillsTheListsOnce()
        {
            using (var form = _server.Connect())
            {
                // The Project is taken before selecting it so its cached lists can be compared
                // afterwards.
                var project = (Project)form.projectComboBox.Items[0];
                form.projectComboBox.SelectedIndex = 0;
                Assert.Equal(new[] { "(new message)", "Welcome", "Price list" }, form.messageComboBox.Items.Cast<object>().Select(m => m.ToString()));
                Assert.Equal(new[] { "Files", "Reports" }, form.categoryComboBox.Items.Cast<object>().Select(c => c.ToString()));
                // People are kept as raw id strings.
                Assert.Equal(new[] { "100", "101" }, project.Persons);

                var messages = project.Messages;
                form.projectComboBox.SelectedIndex = 1;
                // The second project's categories replace the first project's in the combo box.
                Assert.Equal(new[] { "Drafts" }, form.categoryComboBox.Items.Cast<object>().Select(c => c.ToString()));
                form.projectComboBox.SelectedIndex = 0;
                // The same list object after reselecting shows that the lists were not read again.
                Assert.Same(messages, project.Messages);
            }
        }
    }
}
