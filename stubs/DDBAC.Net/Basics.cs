// Stands in for DDBAC.Net: secure strings, helpers, status/error codes, exceptions and tracing.
using System;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace DDBAC.Net
{
    public class BACSecureString
    {
        private readonly char[] m_Chars;

        public BACSecureString(string plain)
        {
            m_Chars = (plain ?? string.Empty).ToCharArray();
        }

        public BACSecureString(byte[] plainBytes)
            : this(plainBytes == null ? string.Empty : Encoding.UTF8.GetString(plainBytes))
        {
        }

        public int Length => m_Chars.Length;

        public string GetPlainString() => new string(m_Chars);

        public byte[] GetDecryptedBytes() => Encoding.UTF8.GetBytes(m_Chars);

        public override bool Equals(object obj) => obj is BACSecureString other ? other.GetPlainString() == GetPlainString() : obj is string s && s == GetPlainString();

        public override int GetHashCode() => GetPlainString().GetHashCode();
    }

    public static class BACSecureStringExtensionMethods
    {
        /// <summary>The plain text; null for no secure string (the app's bound getters read it before anything is typed).</summary>
        public static string ToPlainString(this BACSecureString secureString) => secureString?.GetPlainString();

        /// <summary>Old key files were keyed with the Latin-1 bytes of the passphrase: returns the passphrase whose UTF-8 bytes equal those.</summary>
        public static BACSecureString EncodePassphrase(BACSecureString passphrase)
        {
            if (passphrase == null)
                return null;
            byte[] latin1 = Encoding.Latin1.GetBytes(passphrase.ToPlainString());
            return new BACSecureString(Encoding.UTF8.GetString(latin1));
        }
    }

    public static class BACBanking
    {
        internal static string ProductName { get; private set; }
        internal static string ProductVersion { get; private set; }

        public static void SetProductNameAndVersion(string productName, string version)
        {
            ProductName = productName;
            ProductVersion = version;
        }
    }

    public static class Tools
    {
        public static string BytesToHexString(byte[] data) => data == null ? null : Convert.ToHexString(data);

        public static byte[] HexStringToBytes(string hex)
        {
            if (hex == null)
                return null;
            hex = hex.Replace(" ", string.Empty);
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                hex = hex.Substring(2);
            return Convert.FromHexString(hex);
        }
    }

    public static class BlzInfo
    {
        /// <summary>ISO 13616 check: country letters, check digits, BBAN; mod-97 of the rearranged number is 1.</summary>
        public static bool IsValidIBAN(string iban)
        {
            if (string.IsNullOrWhiteSpace(iban))
                return false;
            string s = iban.Replace(" ", string.Empty).ToUpperInvariant();
            if (s.Length < 15 || s.Length > 34 || !char.IsLetter(s[0]) || !char.IsLetter(s[1]) || !char.IsDigit(s[2]) || !char.IsDigit(s[3]))
                return false;
            if (s.StartsWith("DE") && s.Length != 22)
                return false;
            var digits = new StringBuilder();
            foreach (char c in s.Substring(4) + s.Substring(0, 4))
            {
                if (c >= '0' && c <= '9')
                    digits.Append(c);
                else if (c >= 'A' && c <= 'Z')
                    digits.Append((c - 'A' + 10).ToString(CultureInfo.InvariantCulture));
                else
                    return false;
            }
            return BigInteger.Parse(digits.ToString(), CultureInfo.InvariantCulture) % 97 == 1;
        }
    }

    public static class StatusCodes
    {
        public const int BACServices9390SignatureVerificationFailed = 9390;
        public const int BACServices9380InvalidServerSignature = 9380;
        public const int BACPPError9340AuthenticationSignatureNotProb = 9340;
    }

    public static class ErrorCodes
    {
        public const int ContactHasInvalidState = 1;
    }

    public static class BTxF_TANFormat
    {
        public const int Photo = 3;
    }

    public static class TanContactMedium
    {
        public static class TanInputFormat
        {
            public const int SWIFT = 4;
        }
    }

    public class BACException : Exception
    {
        public BACException(string message) : base(message)
        {
            ErrorCustomerText = message;
        }

        internal BACException(int errorCode, string message) : this(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; set; }

        public string ErrorCustomerText { get; set; }
    }

    public enum BACMonitorTraceLevel { Error, Warning, Info, Debug }

    public delegate void BACTraceHandler(BACMonitorTraceLevel level, string message, object hint);

    public class BACTicket
    {
        public event BACTraceHandler OnTrace;

        public void Clear()
        {
        }

        internal void Trace(BACMonitorTraceLevel level, string message)
        {
            OnTrace?.Invoke(level, message, null);
        }
    }

    /// <summary>A German account number with its bank code.</summary>
    public class BankAccount
    {
        public BankAccount(string accountNumber)
        {
            AccountNumber = accountNumber;
        }

        internal string AccountNumber { get; }

        public string BankCodeNumber4 { get; set; }
    }
}
