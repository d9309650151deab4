/*
 * Manages an AES/CBC/PKCS7 key in the Android keystore that can only be used after the user
 * authenticates. A caller creates the key once and builds a CryptoObject that wraps an initialized
 * cipher. It hands that object to the fingerprint prompt, and only after a successful
 * authentication passes the same object to Encrypt or Decrypt. For decryption the cipher must be
 * initialized with the IV that Encrypt returned alongside the ciphertext.
 */
using System.Text;
using Android.Security.Keystore;
using Android.Support.V4.Hardware.Fingerprint;
using Java.Security;
using Javax.Crypto;
using Javax.Crypto.Spec;
using QuasaDex.Security.Droid.Encryption;

namespace QuasaDex.Security.Droid.Fingerprint
{
	/// <summary>
	/// Holds an Android keystore key that can only be used after the user authorized it with a fingerprint.
	/// </summary>
	public class NMFingerprintKeystoreService : INMFingerprintKeystoreService
	{
		private const string AndroidKeyStore = "AndroidKeyStore";
		private const string KeyAlias = "NMFingerprintKeychainKey";
		private const string KeyAlgorithm = "AES";
		private const string BlockMode = "CBC";
		private const string EncryptionPadding = "PKCS7Padding";
		private const string Transformation = KeyAlgorithm + "/" + BlockMode + "/" + EncryptionPadding;

		#region Implementation of INMFingerprintKeystoreService

		public void CreateKey()
		{
			var keyGenerator = KeyGenerator.GetInstance(KeyAlgorithm, AndroidKeyStore);
			keyGenerator.Init(new KeyGenParameterSpec.Builder(KeyAlias, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
				.SetBlockModes(BlockMode)
				.SetEncryptionPaddings(EncryptionPadding)
				.SetUserAuthenticationRequired(true)
				.Build());
			keyGenerator.GenerateKey();
		}

		public FingerprintManagerCompat.CryptoObject CreateCryptoObjectForAuthenticatingEncryption()
		{
			var cipher = Cipher.GetInstance(Transformation);
			// Initializing needs no authentication; the cipher's DoFinal is what fails until the
			// prompt succeeds with this object.
			cipher.Init(CipherMode.EncryptMode, GetKey());

			return new FingerprintManagerCompat.CryptoObject(cipher);
		}

		public FingerprintManagerCompat.CryptoObject CreateCryptoObjectForAuthenticatingDecryption(byte[] initializationVector)
		{
			var cipher = Cipher.GetInstance(Transformation);
			cipher.Init(CipherMode.DecryptMode, GetKey(), new IvParameterSpec(initializationVector));

			return new FingerprintManagerCompat.CryptoObject(cipher);
		}

		public NMEncryptedData Encrypt(FingerprintManagerCompat.CryptoObject cryptoObject, string value)
		{
			var cipher = cryptoObject.Cipher;
			// The cipher picked a random IV at Init, and GetIV returns it so that it can be stored
			// with the ciphertext.
			var encryptedData = cipher.DoFinal(Encoding.UTF8.GetBytes(value));

			return new NMEncryptedData(encryptedData, cipher.GetIV());
		}

		public string Decrypt(FingerprintManagerCompat.CryptoObject cryptoObject, byte[] encryptedData)
		{
			return Encoding.UTF8.GetString(cryptoObject.Cipher.DoFinal(encryptedData));
		}

		#endregion

		private static IKey GetKey()
		{
			var keyStore = KeyStore.GetInstance(AndroidKeyStore);
			keyStore.Load(null);

			// Returns null if CreateKey has not run yet.
			return keyStore.GetKey(KeyAlias, null);
		}
	}
}
