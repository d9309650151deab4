/*
 * Keeps passwords in user preferences encrypted with an Android keystore key, and encrypts or
 * decrypts them only after a fingerprint scan succeeds. SavePassword and LoadPassword each get a
 * fingerprint UI helper and a crypto object from the keystore service. Each returns a task backed
 * by a TaskCompletionSource field, which the helper's success, failure and cancel events or the
 * cancellation token complete and then clear. While that field is set it blocks a second prompt,
 * and a repeat call gets the pending task back. The ciphertext and its IV are stored as Base64
 * strings under two preference keys built from the caller's key.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Security.Keystore;
using Android.Support.V4.Hardware.Fingerprint;
using MvvmCross.Platform;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Security.Core.Keychain;
using QuasaDex.Security.Droid.Encryption;

namespace QuasaDex.Security.Droid.Fingerprint
{
    public class NMFingerprintKeychainService : INMFingerprintKeychainService
    {
        /// <summary>
        /// Preference keys are prefix + caller key + suffix; for key "login" they are
        /// "NMFingerprintKeychain_login_Data" and "NMFingerprintKeychain_login_IV".
        /// </summary>
        private const string KeychainPreferencesKeyPrefix = "NMFingerprintKeychain_";
        private const string EncryptedDataPreferencesKeySuffix = "_Data";
        private const string InitializationVectorPreferencesKeySuffix = "_IV";

        private readonly INMUserPreferencesService _userPreferencesService;
        private readonly INMFingerprintService _fingerprintService;
        private readonly INMFingerprintUiServiceAndroid _fingerprintUiService;
        private readonly INMFingerprintKeystoreService _fingerprintKeystoreService;

        /// <summary>
        /// Non-null only while a prompt is pending. Every completion path sets the outcome first
        /// and then nulls the field, so the next call can start a new prompt.
        /// </summary>
        private TaskCompletionSource<bool> _savePasswordTaskCompletionSource;
        private TaskCompletionSource<string> _loadPasswordTaskCompletionSource;

        public NMFingerprintKeychainService(INMUserPreferencesService userPreferencesService,
                                            INMFingerprintService fingerprintService,
                                            INMFingerprintUiServiceAndroid fingerprintUiService,
                                            INMFingerprintKeystoreService fingerprintKeystoreService)
        {
            _userPreferencesService = userPreferencesService;
            _fingerprintService = fingerprintService;
            _fingerprintUiService = fingerprintUiService;
            _fingerprintKeystoreService = fingerprintKeystoreService;
        }

        #region Implementation of INMFingerprintKeychainService

        /// <summary>
        /// Builds an encryption crypto object and discards it, using the attempt only as a probe of
        /// whether the keystore key is usable. An invalidated key yields false, and any other
        /// exception is logged as a warning and also yields false.
        /// </summary>
        public bool CanAccessKeychain
        {
            get
            {
                try
                {
                    _fingerprintKeystoreService.CreateCryptoObjectForAuthenticatingEncryption();
                    return true;
                }
                catch (KeyPermanentlyInvalidatedException)
                {
                    return false;
                }
                catch (Exception e)
                {
                    Mvx.Warning("Unexpected Exception occurred when trying to access key from Android keystore", e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs only when the hardware state is AvailableAndUsable and no save is pending. If a
        /// save is pending, the pending task is returned and this call's key and password are
        /// ignored. If nothing is pending and the hardware is not usable, it throws.
        /// </summary>
        public Task SavePassword(string key, string password, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_fingerprintService.FingerprintHardwareState == NMFingerprintHardwareState.AvailableAndUsable &&
                _savePasswordTaskCompletionSource == null)
            {
                var nmFingerprintUiHelper = _fingerprintUiService.CreateFingerprintUiHelper();

                FingerprintManagerCompat.CryptoObject cryptoObject = null;
                try
                {
                    // The key is created before the crypto object, so encryption uses this fresh
                    // key. Any failure is wrapped in NMKeychainAccessException before the source
                    // field is set, which leaves no pending state behind.
                    _fingerprintKeystoreService.CreateKey();

                    cryptoObject = _fingerprintKeystoreService.CreateCryptoObjectForAuthenticatingEncryption();
                }
                catch (Exception e)
                {
                    throw new NMKeychainAccessException("Failed to initialize keystore key or crypto object", e);
                }

                _savePasswordTaskCompletionSource = new TaskCompletionSource<bool>();
                // Captured locally so the cancellation callback can check that the field still
                // belongs to this call and not a later one.
                var task = _savePasswordTaskCompletionSource.Task;

                nmFingerprintUiHelper.AuthenticationSucceeded += (sender, e) =>
                {
                    // The null check turns late events into no-ops once another path has completed
                    // the source, so SetResult or SetException never runs twice.
                    if (_savePasswordTaskCompletionSource != null)
                    {
                        try
                        {
                            NMEncryptedData encryptedData = _fingerprintKeystoreService.Encrypt(cryptoObject, password);

                            // A null result from Encrypt counts as a failure, so nothing is
                            // written to preferences.
                            if (encryptedData != null)
                            {
                                SaveEncryptedData(key, encryptedData);

                                _savePasswordTaskCompletionSource.SetResult(true);
                            }
                            else
                            {
                                _savePasswordTaskCompletionSource.SetException(new NMKeychainAccessException("Encryption with crypto object failed after successful fingerprint authorization"));
                            }
                        }
                        catch (Exception e2)
                        {
                            _savePasswordTaskCompletionSource.SetException(new NMKeychainAccessException("Encryption with crypto object failed after successful fingerprint authorization", e2));
                        }

                        // Cleared both after success and after a fault, which frees the guard for
                        // the next save.
                        _savePasswordTaskCompletionSource = null;
                    }
                };

                nmFingerprintUiHelper.AuthenticationFailed += (sender, e) =>
                {
                    if (_savePasswordTaskCompletionSource != null)
                    {
                        _savePasswordTaskCompletionSource.SetException(new NMKeychainAccessException("Fingerprint authorization failed"));

                        _savePasswordTaskCompletionSource = null;
                    }
                };

                nmFingerprintUiHelper.AuthenticationCanceled += (sender, e) =>
                {
                    if (_savePasswordTaskCompletionSource != null)
                    {
                        _savePasswordTaskCompletionSource.SetException(new TaskCanceledException());

                        _savePasswordTaskCompletionSource = null;
                    }
                };

                // Cancellation stops the sensor and faults the task with TaskCanceledException.
                // The Task == task test keeps a token from an earlier call from cancelling a newer
                // call's source.
                var registration = cancellationToken.Register(() =>
                {
                    if (_savePasswordTaskCompletionSource != null &&
                        _savePasswordTaskCompletionSource.Task == task)
                    {
                        nmFingerprintUiHelper.StopListening();

                        _savePasswordTaskCompletionSource.SetException(new TaskCanceledException());

                        _savePasswordTaskCompletionSource = null;
                    }
                });
                // Releases the token registration once the task ends in any way, so the callback
                // no longer holds the helper.
                task.ContinueWith(t => registration.Dispose());

                // Listening starts only after every handler is attached, so no early event is
                // missed.
                nmFingerprintUiHelper.StartListening(cryptoObject);

                return task;
            }
            else
            {
                if (_savePasswordTaskCompletionSource != null)
                {
                    return _savePasswordTaskCompletionSource.Task;
                }
                else
                {
                    throw new NMKeychainAccessException($"FingerprintHardwareState is not AvailableAndUsable. It is {_fingerprintService.FingerprintHardwareState} instead.");
                }
            }
        }

        /// <summary>
        /// Mirrors SavePassword's guard and completion pattern. The difference is that a missing
        /// stored entry completes at once with null and no prompt.
        /// </summary>
        public Task<string> LoadPassword(string key, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_fingerprintService.FingerprintHardwareState == NMFingerprintHardwareState.AvailableAndUsable &&
                _loadPasswordTaskCompletionSource == null)
            {
                // Read before the source field is set, so a Base64 decoding error from stored data
                // throws without leaving a pending load.
                var encryptedData = LoadEncryptedData(key);
                var nmFingerprintUiHelper = _fingerprintUiService.CreateFingerprintUiHelper();

                _loadPasswordTaskCompletionSource = new TaskCompletionSource<string>();
                var task = _loadPasswordTaskCompletionSource.Task;

                if (encryptedData != null)
                {
                    FingerprintManagerCompat.CryptoObject cryptoObject;
                    try
                    {
                        // The decryption cipher must use the IV saved with the ciphertext. If the
                        // crypto object cannot be built, the field is reset before rethrowing so
                        // later loads are not blocked.
                        cryptoObject = _fingerprintKeystoreService.CreateCryptoObjectForAuthenticatingDecryption(encryptedData.InitializationVector);
                    }
                    catch
                    {
                        _loadPasswordTaskCompletionSource = null;
                        throw;
                    }

                    nmFingerprintUiHelper.AuthenticationSucceeded += (sender, e) =>
                    {
                        if (_loadPasswordTaskCompletionSource != null)
                        {
                            try
                            {
                                string decryptedPassword = _fingerprintKeystoreService.Decrypt(cryptoObject, encryptedData.Data);

                                _loadPasswordTaskCompletionSource.SetResult(decryptedPassword);
                            }
                            catch (Exception e2)
                            {
                                // Decryption errors surface as
                                // NMKeychainValueDecryptionNotPossibleException, not
                                // NMKeychainAccessException, so callers can tell a stored value
                                // that cannot be decrypted apart from a failed scan.
                                _loadPasswordTaskCompletionSource.SetException(new NMKeychainValueDecryptionNotPossibleException("Decryption with crypto object failed after successful fingerprint authorization", e2));
                            }

                            _loadPasswordTaskCompletionSource = null;
                        }
                    };

                    nmFingerprintUiHelper.AuthenticationFailed += (sender, e) =>
                    {
                        if (_loadPasswordTaskCompletionSource != null)
                        {
                            _loadPasswordTaskCompletionSource.SetException(new NMKeychainAccessException("Fingerprint authorization failed"));

                            _loadPasswordTaskCompletionSource = null;
                        }
                    };

                    nmFingerprintUiHelper.AuthenticationCanceled += (sender, e) =>
                    {
                        if (_loadPasswordTaskCompletionSource != null)
                        {
                            _loadPasswordTaskCompletionSource.SetException(new TaskCanceledException());

                            _loadPasswordTaskCompletionSource = null;
                        }
                    };

                    var registration = cancellationToken.Register(() =>
                    {
                        if (_loadPasswordTaskCompletionSource != null &&
                            _loadPasswordTaskCompletionSource.Task == task)
                        {
                            nmFingerprintUiHelper.StopListening();

                            _loadPasswordTaskCompletionSource.SetException(new TaskCanceledException());

                            _loadPasswordTaskCompletionSource = null;
                        }
                    });
                    task.ContinueWith(t => registration.Dispose());

                    nmFingerprintUiHelper.StartListening(cryptoObject);
                }
                else
                {
                    // Nothing is stored for this key, so the task completes with null. The field
                    // is cleared right away, because no event will ever clear it.
                    _loadPasswordTaskCompletionSource.SetResult(null);

                    _loadPasswordTaskCompletionSource = null;
                }

                return task;
            }
            else
            {
                // Reached either because a load is pending or because the hardware is not usable;
                // a pending load takes priority over the hardware check.
                if (_loadPasswordTaskCompletionSource != null)
                {
                    return _loadPasswordTaskCompletionSource.Task;
                }
                else
                {
                    throw new NMKeychainAccessException($"FingerprintHardwareState is not AvailableAndUsable. It is {_fingerprintService.FingerprintHardwareState} instead.");
                }
            }
        }

        /// <summary>
        /// Writes null to both preference entries, with no fingerprint check, and finishes
        /// synchronously.
        /// </summary>
        public Task RemovePassword(string key)
        {
            SaveEncryptedData(key, null);

            return Task.FromResult(true);
        }

        #endregion

        /// <summary>
        /// A null encryptedData writes null to both entries, which LoadEncryptedData later reads as
        /// absent.
        /// </summary>
        private void SaveEncryptedData(string key, NMEncryptedData encryptedData)
        {
            string initializationVector = null;
            string encryptedDataString = null;

            if (encryptedData != null)
            {
                encryptedDataString = Convert.ToBase64String(encryptedData.Data);
                initializationVector = Convert.ToBase64String(encryptedData.InitializationVector);
            }

            _userPreferencesService.PutString(GetEncryptedDataPreferencesKey(key), encryptedDataString);
            _userPreferencesService.PutString(GetInitializationVectorPreferencesKey(key), initializationVector);
        }

        private NMEncryptedData LoadEncryptedData(string key)
        {
            string encryptedPayload = _userPreferencesService.GetString(GetEncryptedDataPreferencesKey(key));
            string encryptedIV = _userPreferencesService.GetString(GetInitializationVectorPreferencesKey(key));

            // Both entries must exist. If only one is set, null is returned, the same as when
            // nothing is stored.
            if (encryptedPayload != null && encryptedIV != null)
            {
                return new NMEncryptedData(Convert.FromBase64String(encryptedPayload), Convert.FromBase64String(encryptedIV));
            }

            return null;
        }

        private static string GetEncryptedDataPreferencesKey(string key)
        {
            return KeychainPreferencesKeyPrefix + key + EncryptedDataPreferencesKeySuffix;
        }

        private static string GetInitializationVectorPreferencesKey(string key)
        {
            return KeychainPreferencesKeyPrefix + key + InitializationVectorPreferencesKeySuffix;
        }
    }
}
