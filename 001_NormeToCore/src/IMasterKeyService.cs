/*
 * Manages a master key guarded by a BACSecureString passphrase. It can create, decrypt and check
 * the key, change its passphrase and drop the decrypted key from memory, and it hands the key out
 * as raw bytes or as a key passphrase.
 */
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IMasterKeyService
	{
		bool IsMasterKeyAvailable { get; }

		void Initialize();

		byte[] GetMasterKey();

		Task<BACSecureString> GetMasterKeyForUseAsKeyPassphrase();

		Task CreateMasterKey(BACSecureString passphrase);

		Task<bool> DecryptMasterKey(BACSecureString passphrase, bool keepPreviousKeyOnFailure = false);

		Task ChangePassphraseForMasterKey(BACSecureString currentPassphrase, BACSecureString newPassphrase);

		Task<bool> IsCorrectMasterKeyPassphrase(BACSecureString passphrase);

		Task<bool> IsCorrectMasterKeyForUseAsKeyPassphrase(BACSecureString masterKeyKeyPassphrase);

		Task RemoveDecryptedMasterKeyFromMemory();

		Task<KeyData> GetKeyData();

		Task UpdateEncryptionVersion(int version);
	}
}
