/*
 * Stores string preferences encrypted through the keystore service, and falls back to the plain
 * preferences store when no keystore service resolves or a key reset fails. Each value is kept as
 * Base64 ciphertext under key plus "Data", and its IV under key plus "Iv" when the cipher yields
 * one. Every such storage key is tracked in a list saved under EncryptedKeysStoredKey. When the
 * keystore reports invalid keys, all tracked entries are wiped, the keys are re-initialized and
 * the operation is retried once. Once _isDataEncrypted becomes false it stays false for this
 * instance.
 */
using System.Collections.Generic;
using QuasaDex.Security.Core.SecureStorage;
using QuasaDex.Security.Droid.Encryption;
using QuasaDex.Data.Core.UserPreferences;
using MvvmCross.Platform;
using System;
using QuasaDex.Misc.Core.Logging;

namespace QuasaDex.Security.Droid.SecureStorage
{
	public class NMSecureUserPreferencesService : AbstractNMSecureUserPreferencesService
	{
		private const string LogTag = "NMSecureUserPreferencesService";

		private const string EncryptedKeysStoredKey = "EncryptedKeysStoredKey";
		private const string DataPostfix = "Data";
		private const string InitializationVectorPostfix = "Iv";

		private readonly INMUserPreferencesService _userPreferencesService;
		private readonly INMKeystoreService _keystoreService;

		private bool _isDataEncrypted;
		/// <summary>
		/// In-memory copy of the tracked storage keys; each change is written back with PutList so
		/// ClearSecurelyStoredKeys can find every encrypted entry.
		/// </summary>
		private IList<string> _securelyStoredKeys;

		/// <summary>
		/// Serializes access to the data and IV entries and to the tracked list, so a read sees a
		/// matching pair.
		/// </summary>
		private readonly object _userPreferencesLock = new object();

		public NMSecureUserPreferencesService(INMUserPreferencesService userPreferencesService)
		{
			_userPreferencesService = userPreferencesService;

			// An empty list is the default when nothing has been tracked yet.
			_securelyStoredKeys = _userPreferencesService.GetList(EncryptedKeysStoredKey, new List<string>());

			INMKeystoreService keystoreService;
			if (Mvx.TryResolve<INMKeystoreService>(out keystoreService))
			{
				_keystoreService = keystoreService;
				_isDataEncrypted = true;
			}
			else
			{
				Mvx.Error("Cannot instantiate Android Keystore Service. Switching back to unencrypted SharedPreferences");
				_isDataEncrypted = false;
			}
		}

		public override string GetString(string key)
		{
			if (!_isDataEncrypted)
			{
				return _userPreferencesService.GetString(key);
			}

			string encryptedData;
			string initializationVector;

			lock (_userPreferencesLock)
			{
				encryptedData = _userPreferencesService.GetString(key + DataPostfix);
				initializationVector = _userPreferencesService.GetString(key + InitializationVectorPostfix);
			}

			// A missing data entry returns null without calling the keystore; a missing IV is
			// passed on as null.
			if (encryptedData != null)
			{
				byte[] base64DecodedInitializationVector = null;
				if (initializationVector != null)
				{
					base64DecodedInitializationVector = Convert.FromBase64String(initializationVector);
				}

				var encryptedDataObject = new NMEncryptedData(Convert.FromBase64String(encryptedData), base64DecodedInitializationVector);

				try
				{
					return _keystoreService.Decrypt(encryptedDataObject);
				}
				catch (NMKeyNotValidException e)
				{
					Mvx.Error("Decryption keys are not valid. Clearing and reseting keys. Exception: {0}", e);

					// Wipes every tracked entry, including the one being read; the retry below
					// uses the ciphertext already held in memory.
					ClearSecurelyStoredKeys();

					try
					{
						_keystoreService.InitializeKeys();
						return _keystoreService.Decrypt(encryptedDataObject);
					}
					catch (NMKeystoreException keystoreException)
					{
						Mvx.Error("Error during initialization of KeyStore keys. Exception: {0}", keystoreException);

						// Only NMKeystoreException from the reset or retry is caught here, and
						// this instance then uses plain preferences.
						_isDataEncrypted = false;

						return null;
					}
				}
				catch (Exception e)
				{
					// Any other failure of the first Decrypt call is logged and treated as a
					// missing value.
					NMLog.Log(LogTag, "Exception when trying to decrypt data for key '{0}': {1}", key, e);

					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public override void PutString(string key, string value)
		{
			if (!_isDataEncrypted)
			{
				_userPreferencesService.PutString (key, value);
				return;
			}

			try
			{
				// Only NMKeyNotValidException starts recovery; other exceptions from encryption
				// reach the caller.
				TryToPutString(key, value);
			}
			catch (NMKeyNotValidException e)
			{
				Mvx.Error("Keys not valid, reseting keystore keys and retrying to add values. {0}", e);

				ClearSecurelyStoredKeys ();

				try
				{
					_keystoreService.InitializeKeys();

					TryToPutString (key, value);
				}
				catch (Exception anotherException)
				{
					Mvx.Error ("Exception during KeyStore key initialization. Exception: {0},", anotherException);

					// If the reset or the retry fails, the value is written unencrypted under the
					// bare key and encryption stays off.
					_isDataEncrypted = false;
					_userPreferencesService.PutString (key, value);
				}
			}
		}

		public override void Remove(string key)
		{
			lock (_userPreferencesLock)
			{
				// Removes both derived entries and stops tracking them; in plain mode only the
				// bare key is removed.
				if (_isDataEncrypted)
				{
					string encryptedDataKey = key + DataPostfix;
					string initializationVectorKey = key + InitializationVectorPostfix;

					_userPreferencesService.Remove(encryptedDataKey);
					_userPreferencesService.Remove(initializationVectorKey);

					RemoveSecurelyStoredKey(encryptedDataKey);
					RemoveSecurelyStoredKey(initializationVectorKey);
				}
				else
				{
					_userPreferencesService.Remove(key);
				}
			}
		}

		private void TryToPutString(String key, String value)
		{
			// Encryption runs before the lock is taken, so only the preference writes are
			// serialized.
			var encryptedDataObject = _keystoreService.Encrypt(value);

			lock (_userPreferencesLock)
			{
				string encryptedDataKey = key + DataPostfix;

				// Example: key "pin" is stored as "pinData", and its IV, if any, as "pinIv".
				_userPreferencesService.PutString(encryptedDataKey, Convert.ToBase64String(encryptedDataObject.Data));
				AddSecurelyStoredKey(encryptedDataKey);

				// The IV entry is written and tracked only when the cipher produced one.
				if (encryptedDataObject.InitializationVector != null)
				{
					string initializationVectorKey = key + InitializationVectorPostfix;

					_userPreferencesService.PutString(initializationVectorKey,
						Convert.ToBase64String(encryptedDataObject.InitializationVector));
					AddSecurelyStoredKey(initializationVectorKey);
				}
			}
		}

		/// <summary>
		/// Saves the list only when the key is new, so writing the same key again adds no list
		/// write; callers already hold the lock.
		/// </summary>
		private void AddSecurelyStoredKey(string key)
		{
			if (!_securelyStoredKeys.Contains(key))
			{
				_securelyStoredKeys.Add(key);
				_userPreferencesService.PutList(EncryptedKeysStoredKey, _securelyStoredKeys);
			}
		}

		/// <summary>
		/// Saves the list only when the key was tracked; called under the lock in Remove.
		/// </summary>
		private void RemoveSecurelyStoredKey(string key)
		{
			if (_securelyStoredKeys.Contains(key))
			{
				_securelyStoredKeys.Remove(key);
				_userPreferencesService.PutList(EncryptedKeysStoredKey, _securelyStoredKeys);
			}
		}

		/// <summary>
		/// Deletes every tracked entry and the list itself; it is reached only after
		/// NMKeyNotValidException.
		/// </summary>
		private void ClearSecurelyStoredKeys()
		{
			lock (this._userPreferencesLock)
			{
				foreach (var key in this._securelyStoredKeys)
				{
					this._userPreferencesService.Remove(key);
				}

				this._userPreferencesService.Remove(EncryptedKeysStoredKey);
				this._securelyStoredKeys.Clear();
			}
		}
	}
}
