/*
 * Calls the validation callback with a reported chain error and checks both outcomes. A leaf
 * signed by a root registered from PEM is accepted and remembered for its host. A self-signed
 * certificate from an unregistered key is refused, and nothing is remembered.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using QuasaDex.Security.Shared.Certificates;
using Xunit;

namespace QuasaDex.Security.Droid.Tests
{
    public class SelfSignedCertificateValidationServiceTests
    {
        private const string Host = "bank.example";

        [Fact]
        public void Callback_AcceptsChainEndingInRegisteredRoot()
        {
            var root = TestCertificates.CreateRoot("Bank Root");
            var leaf = TestCertificates.CreateSignedBy(root, Host);
            // The test root publishes no revocation list.
            var service = new NMSelfSignedCertificateValidationService(null, new NMHostNameVerifier()) { UseCertificateRevocationListChecks = false };
            service.RegisterTrustedRootCertificateFromPemContents(root.ExportCertificatePem());

            // The chain is empty and a chain error is reported, yet acceptance is expected, which
            // rests on the registered root.
            Assert.True(service.RemoteCertificateValidationCallback(Host, leaf, new X509Chain(), SslPolicyErrors.RemoteCertificateChainErrors));
            // The certificate remembered for the host carries the host as its common name.
            Assert.Equal(Host, service.GetLastSuccessfullyValidatedCertificateForHost(Host).CommonName);
        }

        [Fact]
        public void Callback_RefusesUnknownSelfSignedCertificate()
        {
            var service = new NMSelfSignedCertificateValidationService(null, new NMHostNameVerifier()) { UseCertificateRevocationListChecks = false };
            service.RegisterTrustedRootCertificateFromPemContents(TestCertificates.CreateRoot("Bank Root").ExportCertificatePem());

            // It has the host's name, but it is self-signed with its own key, so the registered
            // root never signed it.
            var unknown = TestCertificates.CreateRoot(Host);

            Assert.False(service.RemoteCertificateValidationCallback(Host, unknown, new X509Chain(), SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.Null(service.GetLastSuccessfullyValidatedCertificateForHost(Host));
        }
    }
}
