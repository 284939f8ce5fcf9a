// Stands in for the Windows Script Host's COM interop (IWshRuntimeLibrary), which Mono lacks.
// A shortcut is saved as a small text file that holds its target path and description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShell
    {
        object CreateShortcut(string pathLink);
    }

    public class WshShell : IWshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new IWshShortcut { FullName = pathLink };
        }
    }

    public class IWshShortcut
    {
        public string FullName;
        public string TargetPath;
        public string Description;

        public void Save()
        {
            File.WriteAllText(FullName, TargetPath + "\n" + Description + "\n");
        }
    }
}
