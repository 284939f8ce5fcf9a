/*
 * Starts the Windows Forms application. It first makes sure a shortcut to the executable exists in
 * the user's Send To folder, then stores the full path of a file passed on the command line in the
 * LastFile setting, and finally runs MainForm.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IWshRuntimeLibrary;

namespace BasecampFileUploader
{
    static class Program
    {
        public const string PRODUCT_NAME = "Bytescout File Uploader for Basecamp";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // A shortcut in the Send To folder makes Explorer start this executable with the
                // chosen file as its first argument.
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
                string shortcutPath = folder + "\\" + PRODUCT_NAME + ".lnk";

                if (!File.Exists(shortcutPath))
                {
                    IWshShell shell = new WshShell();
                    IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);

                    shortcut.TargetPath = Application.ExecutablePath;
                    shortcut.Description = "Sends the file to " + PRODUCT_NAME;

                    // An existing shortcut is never rewritten, so it keeps pointing to wherever
                    // the executable was the first time. Any failure here is caught and ignored,
                    // so the form still opens.
                    shortcut.Save();
                }
            }
            catch
            {
            }

            // args[0] is the executable itself, so the file sent to the program is args[1]; it is
            // saved only if that file exists.
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 1 && File.Exists(args[1]))
            {
                Properties.Settings.Default.LastFile = Path.GetFullPath(args[1]);
            }

            Application.Run(new MainForm());
        }
    }
}
