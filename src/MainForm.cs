/*
 * Lets a user sign in to a Basecamp account, choose a project and attach a local file to a new or
 * existing post of it. Connect reads the project list through _reader into projectComboBox.
 * Choosing a project loads that project's posts, post categories and people once and caches them
 * on the Project. Upload sends the file bytes through _writer first, then sends an XML request
 * that links the returned upload id to a new post (POST) or an existing one (PUT) and notifies
 * each person of the project. Every call reads the URL, user name and password from the text boxes
 * again, and the file path is kept between runs in the LastFile setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BasecampFileUploader
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Project, post, category and people lists are read through HttpWeb; the upload, POST and
        /// PUT requests go through CurlExe.
        /// </summary>
        private readonly WebApi _reader = new HttpWeb();
        private readonly WebApi _writer = new CurlExe();

        public MainForm()
        {
            InitializeComponent();
            Text = Program.PRODUCT_NAME;
            // LastFile is written back in MainForm_FormClosing.
            fileTextBox.Text = Properties.Settings.Default.LastFile;
        }

        private string Url
        {
            get { return urlTextBox.Text.TrimEnd('/'); }
        }

        private void connectButton_Click(object sender, EventArgs e)
        {
            // Returns before the list is cleared, so a bad URL leaves any earlier projects in
            // place.
            if (!Utils.IsValidUrl(Url))
            {
                statusLabel.Text = "Invalid Basecamp URL: " + urlTextBox.Text;
                return;
            }

            projectComboBox.Items.Clear();
            // A project element that lacks id, name or company/name makes the indexer return null,
            // and reading InnerText then throws.
            var projects = ReadList("/projects.xml", p => new Project(p["id"].InnerText, p["name"].InnerText, p["company"]["name"].InnerText));
            // Null means the read failed, so the list stays empty.
            if (projects != null)
            {
                projectComboBox.Items.AddRange(projects.ToArray());
            }
        }

        private void projectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var project = (Project)projectComboBox.SelectedItem;
            // Messages is null until the three lists have been loaded, so selecting the project
            // again reuses them without another request.
            if (project.Messages == null)
            {
                var path = "/projects/" + project.Id;
                var messages = ReadList(path + "/posts.xml", p => new Message(p["id"].InnerText, p["title"].InnerText));
                var categories = ReadList(path + "/categories.xml?type=post", c => new Category(c["id"].InnerText, c["name"].InnerText));
                var persons = ReadList(path + "/people.xml", p => p["id"].InnerText);
                // The three lists are stored only when all reads succeeded; if any read fails,
                // Messages stays null and the next selection tries again.
                if (messages == null || categories == null || persons == null)
                {
                    return;
                }
                project.Messages = messages;
                project.Categories = categories;
                project.Persons = persons;
            }

            messageComboBox.Items.Clear();
            // Index 0 holds a plain string, not a Message, so uploadButton_Click reads it as null
            // and treats it as "create a new post".
            messageComboBox.Items.Add("(new message)");
            messageComboBox.Items.AddRange(project.Messages.ToArray());
            messageComboBox.SelectedIndex = 0;
            categoryComboBox.Items.Clear();
            categoryComboBox.Items.AddRange(project.Categories.ToArray());
            // A project with no post categories leaves nothing selected, and an upload then sends
            // an empty category-id.
            if (categoryComboBox.Items.Count > 0)
            {
                categoryComboBox.SelectedIndex = 0;
            }
        }

        private void uploadButton_Click(object sender, EventArgs e)
        {
            var project = projectComboBox.SelectedItem as Project;
            var message = messageComboBox.SelectedItem as Message;
            var file = fileTextBox.Text;
            if (project == null)
            {
                statusLabel.Text = "Choose a project.";
                return;
            }
            if (!File.Exists(file))
            {
                statusLabel.Text = "No such file: " + file;
                return;
            }
            // All checks come before any network traffic, and only a new post needs a title.
            if (message == null && titleTextBox.Text.Length == 0)
            {
                statusLabel.Text = "A new message needs a title.";
                return;
            }

            var response = _writer.PostBinaryFile(Url + "/upload", userTextBox.Text, passwordTextBox.Text, file);
            // The response is the raw HTTP text; an empty result means there was no XML body, as
            // with a 401 reply.
            var xml = Utils.GetXMLFromResponse(response);
            if (xml.Length == 0)
            {
                statusLabel.Text = "Upload failed: " + response;
                return;
            }
            var upload = new XmlDocument();
            // The upload reply's root holds an id element, which the attachment below refers to.
            upload.LoadXml(xml);

            // Every value passes through NormalizeXML, so a title "Q3 & Q4" is sent as "Q3 &amp;
            // Q4".
            var request = new StringBuilder("<request>");
            if (message == null)
            {
                var category = categoryComboBox.SelectedItem as Category;
                request.AppendFormat("<post><category-id>{0}</category-id><title>{1}</title><body>{2}</body></post>",
                    category == null ? "" : Utils.NormalizeXML(category.Id), Utils.NormalizeXML(titleTextBox.Text), Utils.NormalizeXML(bodyTextBox.Text));
            }
            foreach (var person in project.Persons)
            {
                request.AppendFormat("<notify>{0}</notify>", Utils.NormalizeXML(person));
            }
            // The MIME type comes from the file's extension, and only the file name, without its
            // folder, is sent.
            request.AppendFormat("<attachments><file><file>{0}</file><content-type>{1}</content-type><original-filename>{2}</original-filename></file></attachments></request>",
                Utils.NormalizeXML(upload.DocumentElement["id"].InnerText), Utils.NormalizeXML(Utils.GetMimeTypeFromFile(file)), Utils.NormalizeXML(Path.GetFileName(file)));

            if (message == null)
            {
                response = _writer.Post(Url + "/projects/" + project.Id + "/posts.xml", userTextBox.Text, passwordTextBox.Text, request.ToString(), false);
                // The new post's id is the last path segment of Location without its extension:
                // ".../posts/2001.xml" gives "2001". Its title is the text that was typed, not a
                // value read back from the server.
                var location = Utils.GetHeaderFromResponse(response, "Location");
                if (location.Length > 0)
                {
                    var created = new Message(Path.GetFileNameWithoutExtension(location), titleTextBox.Text);
                    project.Messages.Add(created);
                    // The post is added to both the cached list and the combo box, so it can be
                    // chosen later without reloading.
                    messageComboBox.Items.Add(created);
                    statusLabel.Text = "Uploaded as a new message: " + location;
                    return;
                }
            }
            else
            {
                response = _writer.Put(Url + "/posts/" + message.Id + ".xml", userTextBox.Text, passwordTextBox.Text, request.ToString(), false);
                // The PUT counts as a success only when the status line found with "HTTP/"
                // contains " 200 ".
                if (Utils.GetHeaderFromResponse(response, "HTTP/").Contains(" 200 "))
                {
                    statusLabel.Text = "Uploaded onto " + message.Title + ".";
                    return;
                }
            }
            // Any failure in either branch ends here and shows the raw response.
            statusLabel.Text = "Upload failed: " + response;
        }

        /// <summary>
        /// Reads an XML array from the account through HttpWeb, one item for each of its elements.
        /// Null when HttpWeb failed; it has shown the error.
        /// </summary>
        private List<T> ReadList<T>(string path, Func<XmlElement, T> create)
        {
            var response = _reader.Get(Url + path, userTextBox.Text, passwordTextBox.Text);
            if (response == null)
            {
                return null;
            }

            var xml = new XmlDocument();
            // Only the body after the status line and headers is parsed.
            xml.LoadXml(Utils.GetXMLFromResponse(response));
            var list = new List<T>();
            // "*" selects only the root's direct child elements, in document order, so text and
            // comments between them are skipped.
            foreach (XmlElement element in xml.DocumentElement.SelectNodes("*"))
            {
                list.Add(create(element));
            }
            return list;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancelling the dialog leaves the field unchanged.
                    fileTextBox.Text = dialog.FileName;
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The field is saved as it stands, even if it is empty or names no file.
            Properties.Settings.Default.LastFile = fileTextBox.Text;
            Properties.Settings.Default.Save();
        }
    }
}
