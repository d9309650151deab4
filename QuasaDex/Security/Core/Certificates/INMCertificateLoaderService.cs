namespace QuasaDex.Security.Core.Certificates
{
    /// <summary>
    /// Loads certificate files shipped with the app (implemented by the platform).
    /// </summary>
    public interface INMCertificateLoaderService
    {
        /// <summary>
        /// Answers the raw contents (DER or PEM) of the certificate file.
        /// </summary>
        byte[] LoadCertificateFromFile(string fileName);
    }
}
