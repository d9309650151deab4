using System.Collections.Generic;

namespace QuasaDex.Security.Core.Certificates
{
    /// <summary>
    /// The later additions to <see cref="INMSelfSignedCertificateValidationService"/>: certificates given as PEM text,
    /// hosts that accept the device's trusted certificates, and switching pinning off.
    /// </summary>
    public interface INMSelfSignedCertificateValidationServiceEx : INMSelfSignedCertificateValidationService
    {
        bool DisableCertificatePinning { get; set; }

        IList<string> HostsWhichUseDeviceTrustedCertificates { get; set; }

        void RegisterTrustedRootCertificateFromPemContents(string pemContent);

        void RegisterPinnedCertificateFromPemContents(string pemContent);
    }
}
