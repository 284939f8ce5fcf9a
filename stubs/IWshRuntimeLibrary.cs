// Stands in for the Windows Script Host's COM interop (IWshRuntimeLibrary), which Mono lacks.
// A shortcut is saved as a small text file that holds its target path and description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShell
    {
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell : IWshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut { FullName = pathLink };
        }

        private class Shortcut : IWshShortcut
        {
            public string FullName;
            public string TargetPath { get; set; }
            public string Description { get; set; }

            public void Save()
            {
                File.WriteAllText(FullName, TargetPath + "\n" + Description + "\n");
            }
        }
    }
}
