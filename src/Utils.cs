/*
 * Static helpers used around the web calls. They split curl --include output into header values
 * and the XML body, and choose a MIME type from a file's extension or, failing that, by sniffing
 * its first bytes with urlmon's FindMimeFromData. They also check whether a URL answers and escape
 * XML special characters.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace BasecampFileUploader
{
    public static class Utils
    {
        /// <summary>
        /// The buffer length is passed in cbSize (SizeParamIndex 3). The string returned through
        /// ppwzMimeOut is allocated by urlmon and must be freed by the caller with CoTaskMemFree.
        /// </summary>
        [DllImport(@"urlmon.dll", CharSet = CharSet.Unicode, ExactSpelling = true,
           SetLastError = false)]
        private static extern int FindMimeFromData(
            IntPtr pBC,
            [MarshalAs(UnmanagedType.LPWStr)] string pwzUrl,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeParamIndex = 3)]
            byte[] pBuffer,
            int cbSize,
            [MarshalAs(UnmanagedType.LPWStr)] string pwzMimeProposed, int dwMimeFlags,
            out IntPtr ppwzMimeOut, int dwReserved
        );

        /// <summary>
        /// Returns every line from the first one starting with '&lt;' to the end, which drops the
        /// status line and headers curl puts first. For "HTTP/1.1 200 OK", "Content-Type: x" and ""
        /// followed by "&lt;projects&gt;", the result is "&lt;projects&gt;" plus a newline. It
        /// returns an empty string if no line starts with '&lt;'.
        /// </summary>
        public static string GetXMLFromResponse(string response)
        {
            StringBuilder xml = new StringBuilder();
            string sLine = "";
            bool start = false;

            StringReader reader = new StringReader(response);

            try
            {
                while ((sLine = reader.ReadLine()) != null)
                {
                    // Once the first '<' line is found, all lines after it are kept, whatever they
                    // contain.
                    if (!start && sLine.StartsWith("<"))
                    {
                        start = true;
                    }

                    if (start)
                    {
                        xml.AppendLine(sLine);
                    }

                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }

            return xml.ToString();
        }

        /// <summary>
        /// Finds the first line that starts with the header name, ignoring case, and returns the
        /// rest after removing leading colons and spaces. For example, "Location" and "location:
        /// /x" give "/x". The match is on a prefix and covers body lines too. It returns an empty
        /// string if nothing matches.
        /// </summary>
        public static string GetHeaderFromResponse( string response, string header)
        {
            StringReader reader = new StringReader( response );
            string sLine = null;
            try
            {
                while( ( sLine = reader.ReadLine( ) ) != null)
                {
                    if( sLine.StartsWith( header, StringComparison.InvariantCultureIgnoreCase ) )
                      return sLine.Substring( header.Length ).TrimStart(':', ' ');
                }
            }
            finally
            {
                if( reader != null ) reader.Dispose( );
            }

            return string.Empty;
        }

        public static string GetMimeTypeFromFile( string fileName )
        {
            // Path.GetExtension returns null only for null input. A name without an extension
            // gives an empty string and falls through to byte sniffing.
            var ext = Path.GetExtension( fileName );

            if( ext==null )
                throw new ArgumentException("Invalid file name specified.", "fileName");

            switch (ext.ToLower())
            {
                case ".txt": return "text/plain"; 
                case ".htm": case ".html": return "text/html"; 
                case ".xml": return "text/xml"; 
                case ".rtf": return "text/richtext"; 

                case ".aiff": return "audio/x-aiff"; 
                case ".mid": case ".midi": return "audio/mid"; 
                case ".wav": return "audio/wav"; 

                case ".gif": return "image/gif"; 
                case ".jpg": case ".jpeg": return "image/jpeg" ; 
                case ".png": return "image/png"; 
                case ".tif": case ".tiff": return "image/tiff"; 
                case ".bmp": return "image/bmp";
                case ".emf": return "image/x-emf";
                case ".wmf": return "image/x-wmf";

                case ".avi": return "video/avi"; 
                case ".mpg": case ".mpeg": return "video/mpeg";
              
                case ".ai": case ".eps": case ".ps": return "application/postscript";
                case ".pdf": return "application/pdf";

                case ".zip": return "application/x-zip-compressed";
                case ".gz": case ".gzip": return "application/x-gzip-compressed"; 
                case ".exe": case ".dll": return "application/x-msdownload";
                case ".jar": case ".java": return "application/java";
                case ".asf": case ".asx": return "video/x-ms-asf";
                case ".wma": return "audio/x-ms-wma";
                case ".wmv": return "video/x-ms-wmv"; 
                case ".wm": return "video/x-ms-wm";
                // Any extension not listed needs the file to exist, because its bytes are read.
                default: return DetectMimeTypeFromFileBytes(fileName); 
            }
        }

        public static string DetectMimeTypeFromFileBytes( string file )
        {
            if( !File.Exists( file ) )
              throw new FileNotFoundException( file + " not found" );

            // At most the first 4096 bytes are read and passed to FindMimeFromData.
            int dataLength = (int)new FileInfo( file ).Length;

            if( dataLength > 4096) 
                dataLength = 4096;

            Byte[] buffer = new Byte[dataLength];

            using (var fs = File.OpenRead( file )) 
            {
                fs.Read( buffer, 0, dataLength );
                fs.Close();
            }

            IntPtr mimeout;

            // The file name is also given as the URL argument, so urlmon can take the extension
            // into account.
            int ret = FindMimeFromData( IntPtr.Zero, file, buffer, dataLength, null, 0, out mimeout, 0 );

            // A non-zero HRESULT is turned into the matching .NET exception.
            if( ret != 0)
                throw Marshal.GetExceptionForHR( ret );

            string mime = Marshal.PtrToStringUni( mimeout );
            // Frees the urlmon-allocated string only after it has been copied into a managed
            // string.
            Marshal.FreeCoTaskMem( mimeout );

            return mime;
        }

        /// <summary>
        /// Returns true only if a request to the URL gets a response within 4 seconds. A malformed
        /// URL, a timeout or an HTTP error status (which HttpWebRequest raises as a WebException)
        /// all end in false.
        /// </summary>
        public static bool IsValidUrl(string url)
        {
            try
            {
                var webr = WebRequest.Create(url);
                webr.Timeout = 4000;

                // The response is closed at once because only its arrival matters.
                webr.GetResponse().Close(); 
            }
            catch 
            {
                return false;
            }

            return true;
        }

        public static string NormalizeXML(string xml)
        {
            // Escapes the five predefined XML entities so text can be embedded in an XML request,
            // e.g. Tom & "Jerry" becomes Tom &amp; &quot;Jerry&quot;.
            var sb = new StringBuilder(xml);
            // The ampersand must be replaced first. Otherwise the entities added below would be
            // escaped again, e.g. "<" would end up as "&amp;lt;".
            sb.Replace("&", "&amp;");
            sb.Replace("<", "&lt;");
            sb.Replace(">", "&gt;");
            sb.Replace("'", "&apos;");
            sb.Replace("\"", "&quot;");

            return sb.ToString();
        }
    }
}
