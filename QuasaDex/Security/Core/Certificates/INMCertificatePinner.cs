using System.Security.Cryptography.X509Certificates;

namespace QuasaDex.Security.Core.Certificates
{
    /// <summary>
    /// Accepts only chains that hold one of the pinned certificates (any chain while nothing is pinned).
    /// </summary>
    public interface INMCertificatePinner
    {
        void AddPinnedCertificate(X509Certificate2 certificate);

        bool CanValidate(X509Chain chain);
    }
}
