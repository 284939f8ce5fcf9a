/*
 * Declares a contract for web calls that each take a URL, a user name and a password, and each
 * return a string.
 */
namespace BasecampFileUploader
{
    public interface WebApi
    {
        string Get(string url, string user, string password);
        string Put(string url, string user, string password, string request, bool requestIsFileName);
        string Post(string url, string user, string password, string request, bool requestIsFileName);
        string PostBinaryFile(string url, string user, string password, string file);
    }
}
