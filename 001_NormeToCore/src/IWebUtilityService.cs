/*
 * Decodes HTML entities and URL-encoded text, each from string to string.
 */
namespace NormeTo.Core
{
    public interface IWebUtilityService
    {
        string HtmlDecode(string htmlString);

        string UrlDecode(string urlString);
    }
}
