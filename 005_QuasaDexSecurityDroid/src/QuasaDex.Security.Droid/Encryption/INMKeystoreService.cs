/*
 * Contract for encrypting strings with a keystore key and decrypting them again.
 */
namespace QuasaDex.Security.Droid.Encryption
{
	public interface INMKeystoreService
	{
		void InitializeKeys();

		NMEncryptedData Encrypt(string data);

		string Decrypt(NMEncryptedData encryptedData);
	}
}
