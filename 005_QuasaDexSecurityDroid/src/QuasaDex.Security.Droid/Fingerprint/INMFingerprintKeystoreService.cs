/*
 * Contract for a fingerprint-bound key: create it, build cipher objects for the fingerprint prompt
 * to authorize, then encrypt or decrypt with an authorized object.
 */
using Android.Support.V4.Hardware.Fingerprint;
using QuasaDex.Security.Droid.Encryption;

namespace QuasaDex.Security.Droid.Fingerprint
{
	public interface INMFingerprintKeystoreService
	{
		void CreateKey();

		FingerprintManagerCompat.CryptoObject CreateCryptoObjectForAuthenticatingEncryption();

		FingerprintManagerCompat.CryptoObject CreateCryptoObjectForAuthenticatingDecryption(byte[] initializationVector);

		NMEncryptedData Encrypt(FingerprintManagerCompat.CryptoObject cryptoObject, string value);

		string Decrypt(FingerprintManagerCompat.CryptoObject cryptoObject, byte[] encryptedData);
	}
}
