namespace QuasaDex.Security.Core.Certificates
{
    /// <summary>
    /// Decides whether a host name matches a certificate's name pattern (e.g. "*.example.org").
    /// </summary>
    public interface INMHostNameVerifier
    {
        bool MatchHostnameToPattern(string hostname, string pattern);
    }
}
