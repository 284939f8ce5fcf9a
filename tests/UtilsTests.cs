using Xunit;

namespace BasecampFileUploader.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void GetXMLFromResponseDropsStatusAndHeaders()
        {
            Assert.Equal("<a>\r\n\r\n</a>\r\n".Replace("\r\n", System.Environment.NewLine), Utils.GetXMLFromResponse("HTTP/1.1 200 OK\r\nServer: x\r\n\r\n<a>\r\n\r\n</a>"));
            Assert.Equal("", Utils.GetXMLFromResponse("HTTP/1.1 401 Unauthorized\r\n\r\nUnauthorized"));
        }
    }
}
