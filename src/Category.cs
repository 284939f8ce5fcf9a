namespace BasecampFileUploader
{
    /// <summary>
    /// A post category of a project, shown by its name.
    /// </summary>
    public class Category
    {
        private string _id;
        private string _name;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Category( string id, string name )
        {
            _id = id;
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
