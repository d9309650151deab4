using System.Net.Security;
using QuasaDex.Misc.Core.Certificates;

namespace QuasaDex.Security.Core.Certificates
{
    /// <summary>
    /// Validates server certificates against the app's own trusted roots and pinned certificates,
    /// so that self-signed server certificates can be accepted.
    /// </summary>
    public interface INMSelfSignedCertificateValidationService
    {
        bool AcceptDeviceTrustedCertificates { get; set; }

        bool UseCertificateRevocationListChecks { get; set; }

        bool UseHostnameVerification { get; set; }

        RemoteCertificateValidationCallback RemoteCertificateValidationCallback { get; }

        void InstallAsServerCertificateValidationCallback();

        void UninstallAsServerCertificateValidationCallback();

        void RegisterTrustedRootCertificate(string fileName);

        void RegisterPinnedCertificate(string fileName);

        CertificateInfo GetLastSuccessfullyValidatedCertificateForHost(string host);
    }
}
