/*
 * Checks the Utils helpers that pick apart raw HTTP responses, map file extensions to MIME types
 * and escape XML text.
 */
using System.IO;
using Xunit;

namespace BasecampFileUploader.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void GetXMLFromResponseDropsStatusAndHeaders()
        {
            // The body after the blank line is kept, its line breaks become Environment.NewLine,
            // and a trailing one is added.
            Assert.Equal("<a>\n\n</a>\n".Replace("\n", System.Environment.NewLine), Utils.GetXMLFromResponse("HTTP/1.1 200 OK\r\nServer: x\r\n\r\n<a>\r\n\r\n</a>"));
            // A body that is not XML gives an empty string.
            Assert.Equal("", Utils.GetXMLFromResponse("HTTP/1.1 401 Unauthorized\r\n\r\nUnauthorized"));
        }

        [Fact]
        public void GetHeaderFromResponseIgnoresCase()
        {
            // The header name matches case-insensitively, and only the value after ": " is
            // returned.
            Assert.Equal("http://h/posts/5.xml", Utils.GetHeaderFromResponse("HTTP/1.1 201 Created\r\nlocation: http://h/posts/5.xml\r\n", "Location"));
            Assert.Equal("", Utils.GetHeaderFromResponse("HTTP/1.1 200 OK\r\n", "Location"));
        }

        [Fact]
        public void GetMimeTypeFromFileNeedsTheFileOnlyForUnlistedExtensions()
        {
            // The extension matches case-insensitively, and the file is not opened for a listed
            // type.
            Assert.Equal("application/pdf", Utils.GetMimeTypeFromFile("/nowhere/report.PDF"));
            // An unlisted extension makes the helper read the file, which fails here.
            Assert.Throws<FileNotFoundException>(() => Utils.GetMimeTypeFromFile("/nowhere/prices.csv"));
        }

        [Fact]
        public void NormalizeXMLEscapesTheAmpersandFirst()
        {
            // Escaping & first means the entities added for <, >, " and ' are not escaped again,
            // while the input's own "&amp;" becomes "&amp;amp;".
            Assert.Equal("&lt;a&gt;&amp;amp;&quot;&apos;", Utils.NormalizeXML("<a>&amp;\"'"));
        }
    }
}
