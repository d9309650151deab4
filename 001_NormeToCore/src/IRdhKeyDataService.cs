using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
    public interface IRdhKeyDataService
    {
        // initializes the cache, must be called after the database has been initialized
        void Initialize();

        // gets the RDH key data for a bank contact
        Task<byte[]> GetRdhKeyDataForBankContact(int bankContactId);

        // gets the RDH key object for a bank contact
        Task<RdhKey> GetRdhKeyForBankContact(int bankContactId);

        // creates or updates an RDH key.
        Task UpdateRdhKeyDataForBankContact(int bankContactId, byte[] rdhKeyData, bool overwrite = false, bool isPassphraseEncoded = false);

        /// <summary>
        /// Persists a whole RdhKey object, unlike UpdateRdhKeyDataForBankContact, which takes raw
        /// bytes.
        /// </summary>
        Task UpdateRdhKey(RdhKey rdhKey);

        /// <summary>
        /// Both passphrases are BACSecureString rather than plain strings. The current one is
        /// required.
        /// </summary>
        Task ChangePassphraseOfRdhKeyForBankContact(int bankContactId, BACSecureString currentPassphrase, BACSecureString newPassphrase);

        /// <summary>
        /// Checks a passphrase against the key of bankContactId. Note that the argument order is
        /// passphrase first.
        /// </summary>
        Task<bool> IsCorrectRdhKeyPassphrase(BACSecureString passphrase, int bankContactId);

        // deletes an RDH key
        Task RemoveRdhKey(int bankContactId);
    }
}
