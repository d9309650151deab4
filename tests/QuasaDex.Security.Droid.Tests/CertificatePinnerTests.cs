/*
 * Checks that the pinner accepts a chain made of a leaf and its root when that root is pinned, and
 * refuses the same kind of chain when a different root is pinned.
 */
using QuasaDex.Security.Shared.Certificates;
using Xunit;

namespace QuasaDex.Security.Droid.Tests
{
    public class CertificatePinnerTests
    {
        [Fact]
        public void CanValidate_AcceptsChainHoldingThePinnedCertificate()
        {
            var root = TestCertificates.CreateRoot("Pinned Root");
            // The chain is built to trust only this root, so it holds both the leaf and the root.
            var chain = TestCertificates.BuildChain(TestCertificates.CreateSignedBy(root, "bank.example"), root);
            var pinner = new NMCertificatePinner();
            pinner.AddPinnedCertificate(root);

            Assert.True(pinner.CanValidate(chain));
        }

        [Fact]
        public void CanValidate_RefusesChainWithoutThePinnedCertificate()
        {
            var root = TestCertificates.CreateRoot("Some Root");
            var chain = TestCertificates.BuildChain(TestCertificates.CreateSignedBy(root, "bank.example"), root);
            var pinner = new NMCertificatePinner();
            // The pinned root is newly made with its own key, so neither its name nor its key
            // matches the chain.
            pinner.AddPinnedCertificate(TestCertificates.CreateRoot("Other Root"));

            Assert.False(pinner.CanValidate(chain));
        }
    }
}
