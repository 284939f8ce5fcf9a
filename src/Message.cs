/*
 * Holds a post's id and title; ToString returns the title, so combo boxes show posts by title.
 */
namespace BasecampFileUploader
{
    /// <summary>
    /// A post of a project, shown by its title.
    /// </summary>
    public class Message
    {
        private string _id;
        private string _title;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// The upload form creates one of these with the id taken from the Location header and the
        /// title typed by the user.
        /// </summary>
        public Message( string id, string title )
        {
            _id = id;
            _title = title;
        }

        public override string ToString()
        {
            return _title;
        }
    }
}
