/*
 * Implements WebApi by running a curl executable kept in a "curl" folder beside the application
 * and returning whatever curl writes to standard output. Get, Put, Post and PostBinaryFile all
 * build a command line with an XML Accept header, basic credentials and the URL, and each value
 * passes through QuoteArgument. They then start curl with no window and redirected output, read
 * the output to the end, wait for the exit and return the text. Because --include is passed, the
 * result holds the HTTP status line and headers before the body, which Utils.GetXMLFromResponse
 * and Utils.GetHeaderFromResponse later pull apart.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BasecampFileUploader
{
    public class CurlExe : WebApi
    {
        public string Get(string url, string user, string password)
        {
            // The path is resolved against the executable's own folder rather than the current
            // directory, so launching from the Send To menu still finds curl.
            var curlPath = Path.GetFullPath( Path.Combine( Path.GetDirectoryName(Application.ExecutablePath), "./curl/curl.exe" ) );
            const string fmt = "--include --header \"Accept: application/xml\" --header \"Content-Type: application/xml\" --user {0}:{1} {2}";
            // User and password are quoted separately and joined by a colon, e.g. "bob":"p w". The
            // Windows argument parser merges adjacent quoted pieces, so curl receives bob:p w as
            // one value.
            var arguments = string.Format(fmt, QuoteArgument(user), QuoteArgument(password), QuoteArgument(url));

            using (var p = new Process())
            {
                p.StartInfo.FileName = curlPath;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;

                p.Start();
                // Standard output is read to the end before WaitForExit. Waiting first could block
                // forever once curl fills the pipe buffer with a large response.
                var response = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.StandardOutput.Close();

                return response;
            }
        }

        public string Put(string url, string user, string password, string request, bool requestIsFileName)
        {
            var curlPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "./curl/curl.exe"));
            // An "@" prefix makes curl read the data from the named file instead of sending the
            // text itself.
            var data = QuoteArgument(requestIsFileName ? "@" + request : request);
            // --data alone would make curl send a POST; -X PUT overrides only the method and keeps
            // the data.
            const string fmt = "--include --header \"Accept: application/xml\" --header \"Content-Type: application/xml\" -X PUT --data {3} --user {0}:{1} {2}";
            var arguments = string.Format(fmt, QuoteArgument(user), QuoteArgument(password), QuoteArgument(url), data);

            using (var p = new Process())
            {
                p.StartInfo.FileName = curlPath;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;

                p.Start();
                var response = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.StandardOutput.Close();

                return response;
            }
        }

        public string Post(string url, string user, string password, string request, bool requestIsFileName)
        {
            var curlPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "./curl/curl.exe"));
            var data = QuoteArgument(requestIsFileName ? "@" + request : request);
            // With no -X option, --data makes curl use POST.
            const string fmt = "--include --header \"Accept: application/xml\" --header \"Content-Type: application/xml\" --data {3} --user {0}:{1} {2}";
            var arguments = string.Format(fmt, QuoteArgument(user), QuoteArgument(password), QuoteArgument(url), data);

            using (var p = new Process())
            {
                p.StartInfo.FileName = curlPath;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;

                p.Start();
                var response = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.StandardOutput.Close();

                return response;
            }
        }

        public string PostBinaryFile(string url, string user, string password, string file)
        {
            var curlPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "./curl/curl.exe"));
            // --data-binary sends the file's bytes unchanged, whereas --data strips line breaks
            // from file content.
            string data = QuoteArgument("@" + file);

            const string fmt = "--include --header \"Accept: application/xml\" --header \"Content-Type: application/octet-stream\" --data-binary {3} --user {0}:{1} {2}"; 
            var arguments = string.Format(fmt, QuoteArgument(user), QuoteArgument(password), QuoteArgument(url), data);

            using (var p = new Process())
            {
                p.StartInfo.FileName = curlPath;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;

                p.Start();
                var response = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.StandardOutput.Close();

                return response;
            }
        }

        /// <summary>
        /// Wraps a value in double quotes using the Windows command-line escaping rules.
        /// Backslashes stay literal unless they come before a quote, so a\"b becomes "a\\\"b" and
        /// c:\dir\ becomes "c:\dir\\". Null is quoted as an empty string.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var sb = new StringBuilder("\"");
            int backslashes = 0;

            foreach (var ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    // Backslashes are only counted here, because how many to write depends on
                    // whether a quote follows them.
                    backslashes++;
                    continue;
                }

                // A run before a quote is doubled and one more backslash escapes the quote: two
                // backslashes and a quote give five backslashes and then the quote.
                if (ch == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);

                sb.Append(ch);
                backslashes = 0;
            }

            // A trailing run is doubled so that it does not escape the closing quote.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');

            return sb.ToString();
        }
    }
}
