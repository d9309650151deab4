/*
 * Encrypts strings with an AES/CBC/PKCS7 key kept under a fixed alias in the Android keystore, and
 * creates the key when it is absent. The constructor loads the keystore and generates the key if
 * its alias is missing. Encrypt and Decrypt each build a fresh cipher through CreateCipher, which
 * reads the key on every call. Failures are wrapped in NMKeystoreException, while a missing,
 * unreadable or invalidated key raises the more specific NMKeyNotValidException.
 */
using System;
using System.Text;
using Android.Security.Keystore;
using Java.Security;
using Javax.Crypto;
using Javax.Crypto.Spec;

namespace QuasaDex.Security.Droid.Encryption
{
	/// <summary>
	/// Encrypts values with an AES key held by the Android keystore.
	/// </summary>
	public class NMKeystoreService : INMKeystoreService
	{
		private const string AndroidKeyStore = "AndroidKeyStore";
		private const string KeyAlias = "NMSecureUserPreferencesKey";
		private const string KeyAlgorithm = "AES";
		private const string BlockMode = "CBC";
		private const string EncryptionPadding = "PKCS7Padding";
		private const string Transformation = KeyAlgorithm + "/" + BlockMode + "/" + EncryptionPadding;

		private readonly KeyStore _keyStore;

		public NMKeystoreService()
		{
			try
			{
				_keyStore = KeyStore.GetInstance(AndroidKeyStore);
				// The Android keystore is opened by loading with null, because it takes no stream
				// or password.
				_keyStore.Load(null);

				if (!_keyStore.ContainsAlias(KeyAlias))
				{
					// Any exception in this block, key generation failures included, is rewrapped
					// as keystore-unavailable.
					InitializeKeys();
				}
			}
			catch (Exception e)
			{
				throw new NMKeystoreException("The Android keystore is not available", e);
			}
		}

		#region Implementation of INMKeystoreService

		public void InitializeKeys()
		{
			try
			{
				var keyGenerator = KeyGenerator.GetInstance(KeyAlgorithm, AndroidKeyStore);
				keyGenerator.Init(new KeyGenParameterSpec.Builder(KeyAlias, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
					.SetBlockModes(BlockMode)
					.SetEncryptionPaddings(EncryptionPadding)
					.Build());
				keyGenerator.GenerateKey();
			}
			catch (Exception e)
			{
				throw new NMKeystoreException("Failed to create the Android keystore key", e);
			}
		}

		public NMEncryptedData Encrypt(string data)
		{
			// No IV is passed, so the cipher picks a random one; GetIV reads it back so that it
			// can be stored beside the ciphertext.
			var cipher = CreateCipher(CipherMode.EncryptMode, null);

			try
			{
				// Exceptions from CreateCipher pass through unwrapped, because it is called
				// outside this try.
				var encryptedData = cipher.DoFinal(Encoding.UTF8.GetBytes(data));

				return new NMEncryptedData(encryptedData, cipher.GetIV());
			}
			catch (Exception e)
			{
				throw new NMKeystoreException("Encryption with the Android keystore key failed", e);
			}
		}

		public string Decrypt(NMEncryptedData encryptedData)
		{
			// Needs the IV saved by Encrypt, since CBC decryption of the first block depends on
			// it.
			var cipher = CreateCipher(CipherMode.DecryptMode, encryptedData.InitializationVector);

			try
			{
				return Encoding.UTF8.GetString(cipher.DoFinal(encryptedData.Data));
			}
			catch (Exception e)
			{
				throw new NMKeystoreException("Decryption with the Android keystore key failed", e);
			}
		}

		#endregion

		private Cipher CreateCipher(CipherMode mode, byte[] initializationVector)
		{
			IKey key;
			try
			{
				key = _keyStore?.GetKey(KeyAlias, null);
			}
			catch (Exception e)
			{
				throw new NMKeyNotValidException("The Android keystore key cannot be read", e);
			}

			if (key == null)
			{
				throw new NMKeyNotValidException("There is no Android keystore key");
			}

			try
			{
				var cipher = Cipher.GetInstance(Transformation);

				if (initializationVector != null)
				{
					cipher.Init(mode, key, new IvParameterSpec(initializationVector));
				}
				else
				{
					cipher.Init(mode, key);
				}

				return cipher;
			}
			catch (KeyPermanentlyInvalidatedException e)
			{
				throw new NMKeyNotValidException("The Android keystore key has been invalidated", e);
			}
			catch (Exception e)
			{
				throw new NMKeystoreException("Failed to initialize the cipher", e);
			}
		}
	}
}
