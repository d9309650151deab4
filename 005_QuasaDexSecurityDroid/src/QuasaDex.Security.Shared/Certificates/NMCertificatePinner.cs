/*
 * Records hash strings of pinned certificates and checks whether a built X509 chain contains any
 * of them. AddPinnedCertificate fills the list and CanValidate scans each chain element against
 * it, accepting every chain while the list is empty.
 */
using QuasaDex.Security.Core.Certificates;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace QuasaDex.Security.Shared.Certificates
{
    public class NMCertificatePinner : INMCertificatePinner
    {
        private IList<string> _pinnedCertificateHashes = new List<string>();

        public void AddPinnedCertificate(X509Certificate2 certificate)
        {
            // Storing the hash string turns a later match into a string compare; adding one
            // certificate twice just keeps an equal entry.
            _pinnedCertificateHashes.Add(certificate.GetCertHashString());
        }

        #region Certificate pinner

        /// <inheritdoc />
        /// Method checks if there are any pinned certificates in the chain. If there are
        /// no pinned certificates, the method returns <value>true</value> by default.
        public bool CanValidate(X509Chain chain)
        {
            // An empty list means pinning is off, so any chain passes.
            if (_pinnedCertificateHashes.Count > 0)
            {
                foreach (var pinnedCertificateHash in _pinnedCertificateHashes)
                {
                    if (ContainsCertificateWithHash(chain, pinnedCertificateHash))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        private bool ContainsCertificateWithHash(X509Chain chain, string certificateHash)
        {
            foreach (var chainElement in chain.ChainElements)
            {
                // Every element from leaf to root is checked, so pinning an intermediate or root
                // certificate also matches.
                if (string.Equals(chainElement.Certificate.GetCertHashString(), certificateHash, StringComparison.InvariantCulture))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
