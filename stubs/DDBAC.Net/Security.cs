// Stands in for DDBAC.Net: security media (PIN/TAN and RDH key file), local crypto (AES-GCM with PBKDF2 keys) and the INI letter.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace DDBAC.Net
{
    /// <summary>
    /// Manager.Create gives contacts flagged as key-file contacts a KeyfileSecurity seeded with
    /// their user id and bank code, and all others a PinTanSecurity that only keeps the PIN.
    /// KeyfileSecurity makes a 2048-bit RSA pair whose version rises by one on each GenerateKey.
    /// SaveFile writes a magic string, bank code, user id and an empty customer id, then a random
    /// 16-byte salt and the key record as JSON sealed under a 10000-round PBKDF2-SHA256 key of the
    /// passphrase. LoadFile reads the same layout back and turns a failed decryption into a
    /// wrong-passphrase error. IniLetter prints the SHA-256 hex of the public key in pairs, 16 per
    /// line, as text or as HTML paragraphs. Crypto seals values with AES-GCM, hashes any key that
    /// is not 32 bytes long down to 32 bytes, and maps null or empty input to empty output or
    /// default values.
    /// </summary>
    public enum BACKeyIDs { RDHV_PubEncrKey }

    public class BACPublicKey
    {
        public int KeyNumber { get; set; }
        public int KeyVersion { get; set; }
    }

    public interface IBACSecurity
    {
        void Authenticate(string userId, BACSecureString pin);
        BACPublicKey GetKey(BACKeyIDs keyId);
        string GetSecurityProcedureCode();
        string GetSecurityProcedureVersion();
        void setParameter(string name, string value);
    }

    public interface IBACSecurityKeyfile : IBACSecurity
    {
        void LoadFile(Stream stream, BACSecureString passphrase);
        void SaveFile(Stream stream, BACSecureString passphrase);
    }
}

namespace DDBAC.Net.Security
{
    using DDBAC.Net;

    public static class Manager
    {
        /// <summary>A key-file security for contacts whose security medium is an RDH file, else a PIN/TAN security.</summary>
        public static IBACSecurity Create(BACContact contact, object unused)
        {
            if (contact != null && contact.IsKeyfileContact)
                return new KeyfileSecurity { UserId = contact.UserID, BankCode = contact.BankCode };
            return new PinTanSecurity();
        }
    }

    internal class PinTanSecurity : IBACSecurity
    {
        internal BACSecureString Pin { get; private set; }

        public void Authenticate(string userId, BACSecureString pin) => Pin = pin;

        public BACPublicKey GetKey(BACKeyIDs keyId) => null;

        public string GetSecurityProcedureCode() => "PIN";

        public string GetSecurityProcedureVersion() => "2";

        public void setParameter(string name, string value)
        {
        }
    }

    /// <summary>RDH-10 key file: an RSA key pair with key number and version, stored AES-GCM encrypted under a PBKDF2 key of the passphrase, behind the bank code, user id and customer id in plain.</summary>
    internal class KeyfileSecurity : IBACSecurityKeyfile
    {
        private const string Magic = "DDBACKEY2";
        private const int Iterations = 10000;

        private class KeyData
        {
            public string UserId;
            public string BankCode;
            public int KeyNumber;
            public int KeyVersion;
            public string PrivateKey;
            public string PublicKey;
            /// <summary>Hash of the bank key that was confirmed when the key was made.</summary>
            public string BankHash;
        }

        private KeyData m_Key;

        internal string UserId { get; set; }
        internal string BankCode { get; set; }
        internal string BankHash { get; private set; }
        internal bool HasKey => m_Key != null;
        internal int KeyNumber => m_Key?.KeyNumber ?? 0;
        internal int KeyVersion => m_Key?.KeyVersion ?? 0;
        internal byte[] PublicKey => m_Key == null ? null : Convert.FromBase64String(m_Key.PublicKey);

        /// <summary>Hex SHA-256 of the public key: what the INI letter shows and the bank compares.</summary>
        internal string PublicKeyHash => m_Key == null ? null : Convert.ToHexString(SHA256.HashData(PublicKey));

        internal void GenerateKey()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                m_Key = new KeyData
                {
                    UserId = UserId,
                    BankCode = BankCode,
                    KeyNumber = 1,
                    KeyVersion = (m_Key?.KeyVersion ?? 0) + 1,
                    PrivateKey = Convert.ToBase64String(rsa.ExportPkcs8PrivateKey()),
                    PublicKey = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo())
                };
            }
        }

        public void Authenticate(string userId, BACSecureString pin)
        {
        }

        public BACPublicKey GetKey(BACKeyIDs keyId) => m_Key == null ? null : new BACPublicKey { KeyNumber = m_Key.KeyNumber, KeyVersion = m_Key.KeyVersion };

        public string GetSecurityProcedureCode() => "RDH";

        public string GetSecurityProcedureVersion() => "10";

        public void setParameter(string name, string value)
        {
            if (name == "BankHash")
                BankHash = value;
        }

        public void LoadFile(Stream stream, BACSecureString passphrase)
        {
            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                if (reader.ReadString() != Magic)
                    throw new BACException("The key file is damaged.");
                reader.ReadString(); reader.ReadString(); reader.ReadString(); // bank code, user id, customer id in plain
                byte[] salt = reader.ReadBytes(reader.ReadInt32());
                byte[] sealedKey = reader.ReadBytes(reader.ReadInt32());
                byte[] plain = Crypto.DecryptKeyWithPassword(passphrase, salt, Iterations, sealedKey);
                m_Key = JsonConvert.DeserializeObject<KeyData>(Encoding.UTF8.GetString(plain));
                UserId = m_Key.UserId ?? UserId;
                BankCode = m_Key.BankCode ?? BankCode;
                BankHash = m_Key.BankHash ?? BankHash;
            }
        }

        public void SaveFile(Stream stream, BACSecureString passphrase)
        {
            if (m_Key == null)
                throw new BACException(ErrorCodes.ContactHasInvalidState, "No key has been generated yet.");
            m_Key.UserId = UserId;
            m_Key.BankCode = BankCode;
            m_Key.BankHash = BankHash;
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            byte[] sealedKey = Crypto.EncryptKeyWithPassword(passphrase, salt, Iterations, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(m_Key)));
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                writer.Write(Magic);
                writer.Write(BankCode ?? string.Empty); writer.Write(UserId ?? string.Empty); writer.Write(string.Empty);
                writer.Write(salt.Length);
                writer.Write(salt);
                writer.Write(sealedKey.Length);
                writer.Write(sealedKey);
            }
        }
    }

    internal static class IniLetter
    {
        internal static string Create(BACContact contact, KeyfileSecurity security, string format)
        {
            string hash = security.PublicKeyHash;
            var grouped = new StringBuilder();
            for (int i = 0; i < hash.Length; i += 2)
                grouped.Append(hash, i, 2).Append(i % 32 == 30 ? "\n" : " ");
            string bank = contact.Name ?? contact.BankCode;
            string date = DateTime.Now.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
            string[] lines =
            {
                "INI-Brief" + (format != null && format.EndsWith("-DRAVAVAN", StringComparison.Ordinal) ? " DRAVAVAN" : string.Empty),
                "Bank: " + bank + " (" + contact.BankCode + ")",
                "Benutzerkennung: " + contact.UserID,
                "Kundennummer: " + (contact.CustomerID ?? contact.UserID),
                "Erstellt: " + date,
                "Sicherheitsverfahren: RDH-10",
                "Schlüsselnummer: " + security.KeyNumber.ToString(CultureInfo.InvariantCulture) + ", Schlüsselversion: " + security.KeyVersion.ToString(CultureInfo.InvariantCulture),
                "Hashwert des öffentlichen Schlüssels (SHA-256):",
                grouped.ToString().TrimEnd(),
                "",
                "Ort, Datum, Unterschrift: ______________________"
            };
            if (format != null && format.StartsWith("HTML", StringComparison.Ordinal))
            {
                var html = new StringBuilder("<html><body>");
                foreach (string line in lines)
                    html.Append("<p>").Append(System.Net.WebUtility.HtmlEncode(line).Replace("\n", "<br/>")).Append("</p>");
                return html.Append("</body></html>").ToString();
            }
            return string.Join("\n", lines);
        }
    }

    /// <summary>AES-256-GCM; the output is nonce (12) + tag (16) + cipher text.</summary>
    public static class Crypto
    {
        public static byte[] EncryptKeyWithPassword(BACSecureString passphrase, byte[] salt, int iterations, byte[] key)
            => Seal(DeriveKey(passphrase, salt, iterations), key);

        public static byte[] DecryptKeyWithPassword(BACSecureString passphrase, byte[] salt, int iterations, byte[] encryptedKey)
        {
            try
            {
                return Open(DeriveKey(passphrase, salt, iterations), encryptedKey);
            }
            catch (CryptographicException)
            {
                throw new BACException("Wrong passphrase.");
            }
        }

        public static byte[] EncryptString(string value, byte[] key) => value == null ? new byte[0] : Seal(Normalize(key), Encoding.UTF8.GetBytes(value));
        public static byte[] EncryptSecureString(BACSecureString value, byte[] key) => value == null ? new byte[0] : Seal(Normalize(key), value.GetDecryptedBytes());
        public static byte[] EncryptBytes(byte[] value, byte[] key) => value == null ? new byte[0] : Seal(Normalize(key), value);
        public static byte[] EncryptInt(int value, byte[] key) => Seal(Normalize(key), BitConverter.GetBytes(value));
        public static byte[] EncryptDecimal(decimal value, byte[] key) => Seal(Normalize(key), Encoding.UTF8.GetBytes(value.ToString(CultureInfo.InvariantCulture)));
        public static byte[] EncryptBool(bool value, byte[] key) => Seal(Normalize(key), new[] { value ? (byte)1 : (byte)0 });
        public static byte[] EncryptDate(DateTime value, byte[] key) => Seal(Normalize(key), BitConverter.GetBytes(value.ToBinary()));

        public static string DecryptString(byte[] data, byte[] key) => IsEmpty(data) ? null : Encoding.UTF8.GetString(Decrypt(data, key));
        public static BACSecureString DecryptSecureString(byte[] data, byte[] key) => IsEmpty(data) ? new BACSecureString(string.Empty) : new BACSecureString(Decrypt(data, key));
        public static byte[] DecryptBytes(byte[] data, byte[] key) => IsEmpty(data) ? new byte[0] : Decrypt(data, key);
        public static int DecryptInt(byte[] data, byte[] key) => IsEmpty(data) ? 0 : BitConverter.ToInt32(Decrypt(data, key), 0);
        public static decimal DecryptDecimal(byte[] data, byte[] key) => IsEmpty(data) ? 0m : decimal.Parse(Encoding.UTF8.GetString(Decrypt(data, key)), CultureInfo.InvariantCulture);
        public static bool DecryptBool(byte[] data, byte[] key) => !IsEmpty(data) && Decrypt(data, key)[0] == 1;
        public static DateTime DecryptDate(byte[] data, byte[] key) => IsEmpty(data) ? default(DateTime) : DateTime.FromBinary(BitConverter.ToInt64(Decrypt(data, key), 0));

        private static bool IsEmpty(byte[] data) => data == null || data.Length == 0;

        private static byte[] Decrypt(byte[] data, byte[] key)
        {
            try
            {
                return Open(Normalize(key), data);
            }
            catch (CryptographicException e)
            {
                throw new BACException("Decryption failed: " + e.Message);
            }
        }

        private static byte[] DeriveKey(BACSecureString passphrase, byte[] salt, int iterations)
        {
            byte[] password = passphrase?.GetDecryptedBytes() ?? new byte[0];
            return Rfc2898DeriveBytes.Pbkdf2(password, salt ?? new byte[0], Math.Max(iterations, 1), HashAlgorithmName.SHA256, 32);
        }

        private static byte[] Normalize(byte[] key)
        {
            if (key == null || key.Length == 0)
                throw new BACException("No encryption key given.");
            return key.Length == 32 ? key : SHA256.HashData(key);
        }

        private static byte[] Seal(byte[] key, byte[] plain)
        {
            byte[] result = new byte[12 + 16 + plain.Length];
            RandomNumberGenerator.Fill(result.AsSpan(0, 12));
            using (var aes = new AesGcm(key, 16))
                aes.Encrypt(result.AsSpan(0, 12), plain, result.AsSpan(28), result.AsSpan(12, 16));
            return result;
        }

        private static byte[] Open(byte[] key, byte[] data)
        {
            if (data == null || data.Length < 28)
                throw new CryptographicException("Data too short.");
            byte[] plain = new byte[data.Length - 28];
            using (var aes = new AesGcm(key, 16))
                aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
            return plain;
        }
    }
}

namespace DDBAC.Net.Extensions
{
    public static class DateTimeExtensionMethods
    {
        /// <summary>Treats an unspecified time as <paramref name="assumedKind"/> and returns it in UTC.</summary>
        public static DateTime ToDateTimeInUtc(DateTime value, DateTimeKind assumedKind)
        {
            if (value.Kind == DateTimeKind.Unspecified)
                value = DateTime.SpecifyKind(value, assumedKind == DateTimeKind.Unspecified ? DateTimeKind.Local : assumedKind);
            return value.ToUniversalTime();
        }
    }
}
