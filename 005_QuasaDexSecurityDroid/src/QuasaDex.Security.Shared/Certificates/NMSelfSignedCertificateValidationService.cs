using QuasaDex.Misc.Core.Certificates;
using QuasaDex.Security.Core.Certificates;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Net.Security;

namespace QuasaDex.Security.Shared.Certificates
{
    /// <summary>
    /// Accepts a certificate when the device trust store vouches for it, or when it chains to a
    /// registered root and passes pinning. Every accepted host is recorded.
    /// </summary>
    public class NMSelfSignedCertificateValidationService : INMSelfSignedCertificateValidationService, INMSelfSignedCertificateValidationServiceEx
    {
        private readonly INMHostNameVerifier _hostNameVerifier;
        private readonly INMCertificateLoaderService _certificateLoaderService;
        private readonly object _hostCertificatesLock = new object();
        /// <summary>
        /// Read and written only under _hostCertificatesLock.
        /// </summary>
        private readonly IDictionary<string, CertificateInfo> _hostCertificates = new Dictionary<string, CertificateInfo>();
        private readonly IList<X509Certificate2> _trustedRootCertificates = new List<X509Certificate2>();
        /// <summary>
        /// Created here rather than injected, so pins can only be added through the
        /// RegisterPinnedCertificate methods.
        /// </summary>
        private readonly INMCertificatePinner _certificatePinner = new NMCertificatePinner();

        public NMSelfSignedCertificateValidationService(
            INMCertificateLoaderService certificateLoaderService,
            INMHostNameVerifier hostNameVerifier)
        {
            _certificateLoaderService = certificateLoaderService;
            _hostNameVerifier = hostNameVerifier;
        }

        /// <summary>
        /// Gets a value indicating whether device's trusted root certificates should be accepted.
        /// </summary>
        public bool AcceptDeviceTrustedCertificates { get; set; } = true;

        /// <summary>
        /// Gets a value indicating whether validation should use certificate revocation lists.
        /// </summary>
        public bool UseCertificateRevocationListChecks { get; set; } = true;

        /// <summary>
        /// Gets a value indicating whether hostnames should be checked with regards to certificate hostnames.
        /// </summary>
        public bool UseHostnameVerification { get; set; } = true;

        /// <summary>
        /// Gets a validation callback meant to be used as <see cref="ServicePointManager.ServerCertificateValidationCallback" />.
        /// </summary>
        public RemoteCertificateValidationCallback RemoteCertificateValidationCallback => SelfSignedCertificateSupportingRemoteCertificateVerificationCallback;

        public bool DisableCertificatePinning { get; set; }

        public IList<string> HostsWhichUseDeviceTrustedCertificates { get; set; }

        /// <summary>
        /// ServicePointManager holds a single process-wide callback, so this replaces any callback
        /// already installed.
        /// </summary>
        public void InstallAsServerCertificateValidationCallback() => ServicePointManager.ServerCertificateValidationCallback = SelfSignedCertificateSupportingRemoteCertificateVerificationCallback;

        /// <summary>
        /// Clears the global callback even if a different one was installed after this one.
        /// </summary>
        public void UninstallAsServerCertificateValidationCallback() => ServicePointManager.ServerCertificateValidationCallback = null;

        /// <summary>
        /// Registers a trusted CA certificate which will be added to the device trust store before validating incoming certificates.
        /// </summary>
        /// <param name="fileName">The certificate file name.</param>
        public void RegisterTrustedRootCertificate(string fileName)
        {
            var certFromFile = _certificateLoaderService.LoadCertificateFromFile(fileName);
            _trustedRootCertificates.Add(new X509Certificate2(certFromFile));
        }

        public void RegisterTrustedRootCertificateFromPemContents(string pemContent)
        {
            // PEM text is plain ASCII, so ASCII encoding keeps it byte for byte.
            var pemContentBytes = Encoding.ASCII.GetBytes(pemContent);
            _trustedRootCertificates.Add(new X509Certificate2(pemContentBytes));
        }

        public void RegisterPinnedCertificate(string fileName)
        {
            var certFromFile = _certificateLoaderService.LoadCertificateFromFile(fileName);
            _certificatePinner.AddPinnedCertificate(new X509Certificate2(certFromFile));
        }

        public void RegisterPinnedCertificateFromPemContents(string pemContent)
        {
            var pemContentBytes = Encoding.ASCII.GetBytes(pemContent);
            _certificatePinner.AddPinnedCertificate(new X509Certificate2(pemContentBytes));
        }

        /// <summary>
        /// Returns null until a certificate has been accepted for the host. Each later successful
        /// validation overwrites the entry.
        /// </summary>
        public CertificateInfo GetLastSuccessfullyValidatedCertificateForHost(string host)
        {
            lock (_hostCertificatesLock)
            {
                if (_hostCertificates.TryGetValue(host, out var certificateInfo))
                {
                    return certificateInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Any other sender type yields null. A null host fails the host-list and hostname checks
        /// and is not recorded.
        /// </summary>
        private string GetHostFromSender(object sender)
        {
            // The sender can either be a string, or a WebRequest instance
            var host = sender as string;
            if (host == null)
            {
                var webRequest = sender as WebRequest;
                if (webRequest != null)
                {
                    host = webRequest.RequestUri.Host;
                }
            }

            return host;
        }

        internal bool ShouldAcceptCertificateBasedOnDeviceTrustStoreForSender(object sender)
        {
            // While AcceptDeviceTrustedCertificates is true (the default), the host list is
            // ignored.
            var host = GetHostFromSender(sender);

            // Firstly check if the certificate is signed by a trusted root CA, if so accept it straight away.
            return AcceptDeviceTrustedCertificates || (HostsWhichUseDeviceTrustedCertificates != null && HostsWhichUseDeviceTrustedCertificates.Contains(host));
        }

        internal bool ShouldAcceptCertificateForHostname(string hostname, X509Certificate cert)
        {
            if (UseHostnameVerification)
            {
                // Make sure the hostname matches info in the certificate, if available/enforced.
                if (cert != null)
                {
                    // Only the subject's common name is matched. A null hostname or a missing
                    // common name rejects the certificate.
                    var certificateInfo = new CertificateInfo(cert.Subject);

                    return (hostname != null &&
                        certificateInfo != null &&
                        certificateInfo.CommonName != null &&
                        _hostNameVerifier.MatchHostnameToPattern(hostname, certificateInfo.CommonName));
                }

                // With verification enabled, a missing certificate is rejected.
                return false;
            }

            return true;
        }

        internal bool CanValidateCertificate(X509Certificate cert, X509Chain originalChain)
        {
            if (cert == null)
            {
                return false;
            }

            // A fresh chain has an empty ExtraStore, so only the registered roots end up in the
            // new policy.
            if (originalChain == null)
            {
                originalChain = new X509Chain();
            }

            // Firstly, build a new chain for the certificate, and in here, we need to exclude all
            // the trusted root certificates, in order to be validated as a self-signed
            // certificate.
            var trustedRootCertificateHashes = GetTrustedRootCertificatesHashStrings();

            // Builds a separate chain instead of reusing the platform's, so its status reflects
            // the registered roots.
            var chainPolicy = new X509ChainPolicy()
            {
                RevocationFlag = X509RevocationFlag.EntireChain,
            };

            // Intermediates from the original chain are carried over. Self-issued certificates and
            // registered roots are left out, so the only roots available are the ones re-added
            // below.
            foreach (X509Certificate2 x509Certificate2InChain in originalChain.ChainPolicy.ExtraStore)
            {
                if (!trustedRootCertificateHashes.Contains(x509Certificate2InChain.GetCertHashString()) && !IsRootCACertificate(x509Certificate2InChain))
                {
                    chainPolicy.ExtraStore.Add(x509Certificate2InChain);
                }
            }

            // Registered roots only go into ExtraStore, so a chain ending at one still reports
            // UntrustedRoot. IsChainStatusAcceptable removes that flag.
            chainPolicy.ExtraStore.AddRange(_trustedRootCertificates.ToArray());

            // Otherwise RevocationMode keeps the X509ChainPolicy default.
            if (!UseCertificateRevocationListChecks)
            {
                chainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            }

            var selfSignedCertificateChain = new X509Chain
            {
                ChainPolicy = chainPolicy,
            };

            // A false result is not final: the chain can still pass if its remaining status flags
            // are the tolerated ones.
            bool buildResult = selfSignedCertificateChain.Build(new X509Certificate2(cert));

            // If the chain can be built, or the chain status is acceptable for self-signed certificates
            if (buildResult || IsChainStatusAcceptable(selfSignedCertificateChain))
            {
                // Pinning runs against the rebuilt chain, so a pinned intermediate or root matches
                // as well as the leaf.
                if (_certificatePinner.CanValidate(selfSignedCertificateChain))
                {
                    return true;
                }
            }

            return false;
        }

        internal bool IsRootCACertificate(X509Certificate2 certificate)
        {
            // An ordinal comparison of the distinguished names. Any self-issued certificate
            // counts, and its signature is not examined.
            return (string.Equals(certificate.SubjectName.Name, certificate.IssuerName.Name, StringComparison.Ordinal));
        }

        internal bool IsChainStatusAcceptable(X509Chain chain)
        {
            // Get a set of chain statuses that we're interested
            var chainStatusFlagsSet = GetChainStatusSetFromChain(chain);

            // Check the status of the retrieved chain
            // If the device is online and revocation is enabled, we remove the connection status it returned
            if (UseCertificateRevocationListChecks)
            {
                // With revocation checks on, a revocation status that cannot be determined does
                // not fail validation.
                chainStatusFlagsSet.Remove(X509ChainStatusFlags.RevocationStatusUnknown);
            }

            // Remove X509ChainStatusFlags.UntrustedRoot if the certificate is signed by one
            // of the registered trusted root CA certificates.
            var rootCertificate = GetRootCertificateFromChain(chain);
            // The last element is the top of the chain. UntrustedRoot is forgiven only when that
            // top is a registered root.
            if (rootCertificate != null)
            {
                var trustedRootCertificateHashes = GetTrustedRootCertificatesHashStrings();
                if (trustedRootCertificateHashes.Contains(rootCertificate.GetCertHashString()))
                {
                    chainStatusFlagsSet.Remove(X509ChainStatusFlags.UntrustedRoot);
                }
            }

            // Any other flag left in the set, such as NotTimeValid or PartialChain, rejects the
            // chain.
            return chainStatusFlagsSet.Count == 0;
        }

        private IList<string> GetTrustedRootCertificatesHashStrings()
        {
            return _trustedRootCertificates.Select(cert => cert.GetCertHashString()).ToList();
        }

        private static X509Certificate2 GetRootCertificateFromChain(X509Chain chain)
        {
            // An empty chain yields null, so UntrustedRoot is not removed.
            if (chain.ChainElements.Count > 0)
            {
                return chain.ChainElements[chain.ChainElements.Count - 1].Certificate;
            }

            return null;
        }

        private static ISet<X509ChainStatusFlags> GetChainStatusSetFromChain(X509Chain chain)
        {
            var result = new HashSet<X509ChainStatusFlags>();
            foreach (var chainStatus in chain.ChainStatus)
            {
                result.Add(chainStatus.Status);
            }

            return result;
        }

        private bool SelfSignedCertificateSupportingRemoteCertificateVerificationCallback(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // Every certificate is accepted when certificate pinning is disabled.
            // This means that testing certificates works, and requests can be "intercepted" via tools such as Charles or Fiddler.
            if (DisableCertificatePinning)
            {
                return true;
            }

            // Order matters: the device trust store is tried first, then the hostname, then the
            // rebuilt chain plus pinning.
            var validationResult = false;

            // Firstly accept device's trusted root certificates is enabled.
            if (ShouldAcceptCertificateBasedOnDeviceTrustStoreForSender(sender) && sslPolicyErrors == SslPolicyErrors.None)
            {
                validationResult = true;
            }
            else
            {
                // Verify hostname
                var hostnameIsTrusted = ShouldAcceptCertificateForHostname(GetHostFromSender(sender), certificate);

                // The hostname is checked explicitly only on this path. The device-store path
                // relies on sslPolicyErrors, which already reports a name mismatch.
                if (hostnameIsTrusted)
                {
                    // Verify our certificate is registered
                    validationResult = CanValidateCertificate(certificate, chain);
                }
            }

            if (validationResult)
            {
                // Only the subject is stored, not the certificate itself.
                string host = GetHostFromSender(sender);
                if (host != null)
                {
                    lock (_hostCertificatesLock)
                    {
                        _hostCertificates[host] = new CertificateInfo(certificate.Subject);
                    }
                }
            }

            return validationResult;
        }
    }
}
