/*
 * Creates P-256 ECDSA certificates in memory: self-signed CA roots and leaves signed by them. It
 * also builds a chain that trusts only the given root. A leaf needs an issuer that holds its
 * private key, such as a certificate returned by CreateRoot.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace QuasaDex.Security.Droid.Tests
{
    /// <summary>Certificates made in memory for the tests.</summary>
    internal static class TestCertificates
    {
        public static X509Certificate2 CreateRoot(string commonName)
        {
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            {
                var request = new CertificateRequest("CN=" + commonName, key, HashAlgorithmName.SHA256);
                // The basic constraints mark a critical CA with no path length limit, which lets
                // the root sign leaves.
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                // The key usage allows signing certificates and revocation lists.
                request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
                request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));

                // Validity starts one day back, so the root is already valid when it is created.
                return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            }
        }

        public static X509Certificate2 CreateSignedBy(X509Certificate2 issuer, string commonName)
        {
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            {
                var request = new CertificateRequest("CN=" + commonName, key, HashAlgorithmName.SHA256);
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));

                // A random 8-byte serial keeps leaves from the same root apart.
                var serialNumber = new byte[8];
                RandomNumberGenerator.Fill(serialNumber);

                // The leaf's validity runs from one hour back to one month ahead, inside the
                // root's year.
                return request.Create(issuer, DateTimeOffset.UtcNow.AddHours(-1), DateTimeOffset.UtcNow.AddMonths(1), serialNumber);
            }
        }

        public static X509Chain BuildChain(X509Certificate2 leaf, X509Certificate2 root)
        {
            var chain = new X509Chain();
            // Only the given root is trusted, and revocation is not checked, because the test
            // roots publish no revocation list.
            chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
            chain.ChainPolicy.CustomTrustStore.Add(root);
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(leaf);

            return chain;
        }
    }
}
