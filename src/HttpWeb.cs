/*
 * Implements WebApi with HttpWebRequest, but only Get works; Put, Post and PostBinaryFile throw
 * NotSupportedException. Unlike CurlExe, Get returns only the response body without headers, and
 * it returns null after showing the error in a message box.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace BasecampFileUploader
{
    public class HttpWeb : WebApi
    {
        public string Get( string url, string user, string password )
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            string response = null;

            req.Credentials = new NetworkCredential(user, password);
            req.ContentType = "text/xml";
            req.Method = "GET";
            // This stops HttpWebRequest from sending an Expect: 100-continue header.
            req.ServicePoint.Expect100Continue = false;

            try
            {
                using( var wr = (HttpWebResponse) req.GetResponse() )
                {
                    using( var sr = new StreamReader( wr.GetResponseStream() ) )
                    {
                        response = sr.ReadToEnd();
                    }
                }
            }
            catch( Exception ex )
            {
                // The error is shown and swallowed, so the caller only sees a null result.
                MessageBox.Show( ex.Message );
            }

            return response;
        }

        public string Put(string url, string user, string password, string request, bool requestIsFileName)
        {
            // A caller has to use CurlExe for any request that sends data.
            throw new NotSupportedException();
        }

        public string Post(string url, string user, string password, string request, bool requestIsFileName)
        {
            throw new NotSupportedException();
        }

        public string PostBinaryFile(string url, string user, string password, string file)
        {
            throw new NotSupportedException();
        }
    }
}
