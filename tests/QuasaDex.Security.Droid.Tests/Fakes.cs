/*
 * Provides in-memory fakes of the Android security dependencies: a dictionary preferences store, a
 * reversible byte cipher shared by both keystore fakes, a fingerprint service that always grants,
 * and a prompt that reports success as soon as it starts listening. Data from either keystore fake
 * decrypts only through FakeCipher.Undo with the same IV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Support.V4.Hardware.Fingerprint;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Security.Droid.Encryption;
using QuasaDex.Security.Droid.Fingerprint;

namespace QuasaDex.Security.Droid.Tests
{
    /// <summary>User preferences held in a dictionary.</summary>
    internal class FakeUserPreferencesService : INMUserPreferencesService
    {
        /// <summary>
        /// The dictionary is public so that tests can look at raw stored entries, such as the
        /// encrypted "pinData".
        /// </summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// A value stored under a different type throws InvalidCastException.
        /// </summary>
        public string GetString(string key) => Values.TryGetValue(key, out var value) ? (string)value : null;

        public void PutString(string key, string value) => Values[key] = value;

        public bool GetBool(string key, bool defaultValue) => Values.TryGetValue(key, out var value) ? (bool)value : defaultValue;

        public void PutBool(string key, bool value) => Values[key] = value;

        public int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var value) ? (int)value : defaultValue;

        public void PutInt(string key, int value) => Values[key] = value;

        /// <summary>
        /// Lists are copied both on read and on write, so callers never share the stored list.
        /// </summary>
        public IList<string> GetList(string key, IList<string> defaultValue) => Values.TryGetValue(key, out var value) ? new List<string>((IList<string>)value) : defaultValue;

        public void PutList(string key, IList<string> value) => Values[key] = new List<string>(value);

        public void Remove(string key) => Values.Remove(key);
    }

    /// <summary>Reversible stand-in cipher: bytes reversed and XORed with the IV's first byte.</summary>
    internal static class FakeCipher
    {
        /// <summary>
        /// Each byte is XORed with iv[0], which is its own inverse, so Undo only needs to XOR and
        /// reverse again. For example, {0x31,0x32} with 0x5a gives {0x68,0x6b}. An empty IV throws
        /// IndexOutOfRangeException as soon as there is a byte to change.
        /// </summary>
        public static byte[] Apply(byte[] data, byte[] iv) => data.Reverse().Select(b => (byte)(b ^ iv[0])).ToArray();

        public static byte[] Undo(byte[] data, byte[] iv) => data.Select(b => (byte)(b ^ iv[0])).Reverse().ToArray();
    }

    internal class FakeKeystoreService : INMKeystoreService
    {
        private static readonly byte[] Iv = { 0x5a, 1, 2, 3 };

        public void InitializeKeys()
        {
        }

        /// <summary>
        /// The IV travels inside NMEncryptedData, and Decrypt takes it from there.
        /// </summary>
        public NMEncryptedData Encrypt(string data) => new NMEncryptedData(FakeCipher.Apply(System.Text.Encoding.UTF8.GetBytes(data), Iv), Iv);

        public string Decrypt(NMEncryptedData encryptedData) => System.Text.Encoding.UTF8.GetString(FakeCipher.Undo(encryptedData.Data, encryptedData.InitializationVector));
    }

    internal class FakeFingerprintService : INMFingerprintService
    {
        /// <summary>
        /// The hardware always reports usable, and authorization is always granted.
        /// </summary>
        public NMFingerprintHardwareState FingerprintHardwareState => NMFingerprintHardwareState.AvailableAndUsable;

        public Task<bool> RequestFingerprintAuthorization(string hintText, CancellationToken cancellationToken = default(CancellationToken), string fallbackButtonTitle = null) => Task.FromResult(true);
    }

    /// <summary>A prompt whose finger is always recognized at once.</summary>
    internal class FakeFingerprintUiService : INMFingerprintUiServiceAndroid
    {
        public INMFingerprintUiHelper CreateFingerprintUiHelper() => new Helper();

        private class Helper : INMFingerprintUiHelper
        {
            /// <summary>
            /// Only AuthenticationSucceeded has a backing delegate. The other two events drop their
            /// handlers, so they never fire.
            /// </summary>
            public event EventHandler AuthenticationSucceeded;

            public event EventHandler AuthenticationFailed { add { } remove { } }

            public event EventHandler AuthenticationCanceled { add { } remove { } }

            public string HintText { get; set; }

            /// <summary>
            /// Success is raised synchronously inside StartListening, so handlers must be attached
            /// before it is called.
            /// </summary>
            public void StartListening(FingerprintManagerCompat.CryptoObject cryptoObject) => AuthenticationSucceeded?.Invoke(this, EventArgs.Empty);

            public void StopListening()
            {
            }
        }
    }

    internal class FakeFingerprintKeystoreService : INMFingerprintKeystoreService
    {
        /// <summary>
        /// Its first byte differs from the other fake's IV, so data from one fake does not decrypt
        /// through the other.
        /// </summary>
        private static readonly byte[] Iv = { 0x33, 4, 5, 6 };

        public void CreateKey()
        {
        }

        /// <summary>
        /// The crypto objects are null, and Encrypt and Decrypt ignore them.
        /// </summary>
        public FingerprintManagerCompat.CryptoObject CreateCryptoObjectForAuthenticatingEncryption() => null;

        public FingerprintManagerCompat.CryptoObject CreateCryptoObjectForAuthenticatingDecryption(byte[] initializationVector) => null;

        public NMEncryptedData Encrypt(FingerprintManagerCompat.CryptoObject cryptoObject, string value) => new NMEncryptedData(FakeCipher.Apply(System.Text.Encoding.UTF8.GetBytes(value), Iv), Iv);

        /// <summary>
        /// Decrypt always uses the static IV, not one given when the crypto object was created. It
        /// matches Encrypt only because both use the same field.
        /// </summary>
        public string Decrypt(FingerprintManagerCompat.CryptoObject cryptoObject, byte[] encryptedData) => System.Text.Encoding.UTF8.GetString(FakeCipher.Undo(encryptedData, Iv));
    }
}
