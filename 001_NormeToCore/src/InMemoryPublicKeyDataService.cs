/*
 * Keeps public key fingerprints in a dictionary keyed by bank code and answers reads and writes
 * with already-completed tasks. Nothing outlives the instance, so Initialize has nothing to
 * prepare.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class InMemoryPublicKeyDataService : IPublicKeyDataService
    {
        private readonly IDictionary<string, string> map;


        public InMemoryPublicKeyDataService()
        {
            map = new Dictionary<string, string>();
        }

        public void Initialize()
        {
        }

        public Task<string> GetPublicKeyFingerPrint(string bankCode)
        {
            string fingerprint = null;
            // When the bank code has no entry, TryGetValue leaves fingerprint null, and that null
            // is returned.
            map.TryGetValue(bankCode, out fingerprint);
            return Task.FromResult(fingerprint);
        }

        public Task UpdatePublicKeyFingerPrint(string bankCode, string fingerprint)
        {
            string existingFingerprint = null;
            // Both branches end in the same state: a new entry is inserted or the old one is
            // overwritten, so the last fingerprint written wins.
            if (!map.TryGetValue(bankCode, out existingFingerprint))
            {
                map.Add(bankCode, fingerprint);
            }
            else
            {
                map[bankCode] = fingerprint;
            }

            return Task.FromResult(true);
        }
    }
}
