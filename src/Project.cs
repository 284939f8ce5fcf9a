/*
 * Holds one project: its id, name and company, plus lists of Message, Category and person strings
 * that callers assign. Equality and hashing look only at the id. Two Project instances with the
 * same id but different names therefore count as equal in List.Contains, Dictionary keys and
 * similar lookups.
 */
using System.Collections.Generic;

namespace BasecampFileUploader
{
    public class Project 
    {
        private string _id;
        private string _name;
        private string _company;
        private List<Message> _messages;
        private List<Category> _categories;
        private List<string> _persons;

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

        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        public List<Message> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }

        public List<Category> Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }

        public List<string> Persons
        {
            get { return _persons; }
            set { _persons = value; }
        }

        /// <summary>
        /// The three lists are left null until a caller sets them.
        /// </summary>
        public Project( string id, string name, string company )
        {
            _id = id;
            _name = name;
            _company = company;
        }

        public override string ToString()
        {
            // Produces the display text, e.g. name Alpha and company Beta give "Alpha [Beta]".
            return string.Format( "{0} [{1}]", _name, _company );
        }


        public bool Equals(Project other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The static object.Equals is used, so two projects whose ids are both null count as
            // equal.
            return Equals(other._id, _id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type check is used, so an instance of a subclass never equals a Project.
            if (obj.GetType() != typeof (Project))
            {
                return false;
            }
            return Equals((Project) obj);
        }

        public override int GetHashCode()
        {
            // A null id hashes to 0, which keeps the hash consistent with Equals treating null ids
            // as equal.
            return (_id != null ? _id.GetHashCode() : 0);
        }
    }

}
