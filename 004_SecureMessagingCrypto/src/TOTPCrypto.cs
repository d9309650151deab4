using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using System;

namespace SecureMessaging.Crypto
{
    public class TOTPResult
    {
        public TOTPResult() { }
        public TOTPResult(byte[] value, DateTime expirationDate)
        {
            Value = value;
            ExpirationDate = expirationDate;
        }
        public byte[] Value { get; set; }
        public DateTime ExpirationDate { get; set; }
    }

    public static class TOTPCrypto
    {
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private const long DEFAULT_TOTP_TIME_STEP = 30000;
        private const int DEFAULT_TOTP_OUTPUT_LENGTH = 6;
        private const int DEFAULT_TOTP_VALIDATION_WINDOW_SIZE = 2;
        private const int DEFAULT_TOTP_VALIDATION_WINDOW_OFFSET = -1;

        static long CurrentUnixTimeStamp => (long)(DateTime.UtcNow - UNIX_EPOCH).TotalMilliseconds;

        public static TOTPResult CreateSHA1TOTP(byte[] secret)
        {
            return CreateSHA1TOTP(secret, DEFAULT_TOTP_TIME_STEP, CurrentUnixTimeStamp, 0, DEFAULT_TOTP_OUTPUT_LENGTH);
        }

        public static TOTPResult CreateSHA1TOTP(byte[] secret, long timeStep, int outputLength)
        {
            return CreateSHA1TOTP(secret, timeStep, CurrentUnixTimeStamp, 0, outputLength);
        }

        public static TOTPResult CreateSHA1TOTP(byte[] secret, long timeStep, long currentTime, long startTime, int outputLength)
        {
            return CreateTOTP(new Sha1Digest(), secret, timeStep, currentTime, startTime, outputLength);
        }

        /// <summary>
        ///  Creates a TOTP accoridng to RFC6238.
        ///  The result is code of the specified length. 
        /// </summary>
        /// <param name="digest">The hmac function digest to use (generates truncated code of same bit length).</param>
        /// <param name="secret">The shared secret between client and server.</param>
        /// <param name="timeStep">The interval in milliseconds to use. Example 'now + timeStep' until code expires.</param>
        /// <param name="currentTime">The current time in milliseconds since epoche.</param>
        /// <param name="startTime">The time in milliseconds since epoche since when to use TOTPs.</param>
        /// <param name="outputLength">The length of the output (between 1 adn 9 digits, incl).</param>
        public static TOTPResult CreateTOTP(IDigest digest, byte[] secret, long timeStep, long currentTime, long startTime = 0, int outputLength = DEFAULT_TOTP_OUTPUT_LENGTH)
        {
            if (digest == null)
            {
                throw new CryptoException($"Failed to create TOTP: Invalid input data, digest must be non-null.");
            }
            if (secret == null || secret.Length == 0)
            {
                throw new CryptoException($"Failed to create TOTP: Invalid input data, secret must be non-empty.");
            }
            if (timeStep <= 0)
            {
                throw new CryptoException($"Failed to create TOTP: Invalid input data, timeStep must be positive.");
            }
            if (currentTime < 0)
            {
                throw new CryptoException($"Failed to create TOTP: Invalid input data, currentTime must be non-negative.");
            }
            if (startTime < 0)
            {
                throw new CryptoException($"Failed to create TOTP: Invalid input data, startTime must be non-negative.");

            }
            if (outputLength <= 0 || outputLength > 9)
            {
                throw new CryptoException($"Failed to create TOTP: Invalid input data, outputLength must be in [1, 9].");
            }

            var timeCounter = (currentTime - startTime) / timeStep;
            var message = ByteUtilsEx.ToBytesBE(timeCounter);
            var result = HMacUtil.Hmac(digest, secret, message);
            var totp = HOTPCrypto.TruncateInternal(result, outputLength);

            return new TOTPResult(totp, UNIX_EPOCH.AddMilliseconds(startTime + (timeCounter + 1) * timeStep));
        }

        public static bool VerifySHA1TOTP(byte[] otp,byte[] secret, long timeStep = DEFAULT_TOTP_TIME_STEP, int outputLength = DEFAULT_TOTP_OUTPUT_LENGTH, int validationWindowOffset = DEFAULT_TOTP_VALIDATION_WINDOW_OFFSET, int validationWindowSize = DEFAULT_TOTP_VALIDATION_WINDOW_SIZE)
        {
            return VerifySHA1TOTP(otp, secret, timeStep, CurrentUnixTimeStamp, 0, outputLength, validationWindowOffset, validationWindowSize);
        }

        public static bool VerifySHA1TOTP(byte[] otp, byte[] secret, long timeStep, long currentTime, long startTime, int outputLength = DEFAULT_TOTP_OUTPUT_LENGTH, int validationWindowOffset = DEFAULT_TOTP_VALIDATION_WINDOW_OFFSET, int validationWindowSize = DEFAULT_TOTP_VALIDATION_WINDOW_SIZE)
        {
            return VerifyTOTP(new Sha1Digest(), otp, secret, timeStep, currentTime, startTime, outputLength, validationWindowOffset, validationWindowSize);
        }

        /// <summary>
        /// Verifies a TOTP based on the given hash algorithm succordingt to RFC6238 by creating new TOTPs with given
        /// secret and time intervals (i.e. timeCounters) and then validating the given TOTP against the
        /// created ones.
        /// </summary>
        /// <param name="digest">The hmac function digest to use (generates truncated code of same bit length).</param>
        /// <param name="otp">The submitted TOTP.</param>
        /// <param name="secret">The shared-secret between both parties.</param>
        /// <param name="timeStep">The time step interval in milliseconds, centered around current time.</param>
        /// <param name="outputLength">The length of the output and the input otp (between 1 adn 9 digits, incl).</param>
        /// <param name="validationWindowOffset">The integer with which to adjust the input time counter.</param>
        /// <param name="validationWindowSize">The number of HTOTPs to calculate (incl the start offset).</param>
        public static bool VerifyTOTP(IDigest digest, byte[] otp, byte[] secret, long timeStep, long currentTime, long startTime = 0, int outputLength = DEFAULT_TOTP_OUTPUT_LENGTH, int validationWindowOffset = DEFAULT_TOTP_VALIDATION_WINDOW_OFFSET, int validationWindowSize = DEFAULT_TOTP_VALIDATION_WINDOW_SIZE)
        {
            if (digest == null)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, digest must be non-null.");
            }
            if (outputLength <= 0 || outputLength > 9)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, outputLength must be in [1, 9].");
            }
            if (otp == null)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, otp must be non-null.");
            }
            if (secret == null || secret.Length == 0)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, secret must be non-empty.");
            }
            if (timeStep <= 0)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, timeStep must be positive.");
            }
            if (currentTime < 0)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, currentTime must be non-negative.");
            }
            if (startTime < 0)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, startTime must be non-negative.");
            }
            if (validationWindowSize <= 0)
            {
                throw new CryptoException($"Failed to verify TOTP: Invalid input data, validationWindowSize must be positive.");
            }

            if (otp.Length != outputLength)
            {
                return false;
            }

            var timeCounter = (currentTime - startTime) / timeStep + validationWindowOffset;
            var message = default(byte[]);
            var result = default(byte[]);
            var hotp = default(byte[]);

            for (int i = 0; i < validationWindowSize; ++i)
            {
                message = ByteUtilsEx.ToBytesBE(timeCounter + i);
                result = HMacUtil.Hmac(digest, secret, message);
                hotp = HOTPCrypto.TruncateInternal(result, outputLength);

                if (ByteUtilsEx.Equals(otp, hotp))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
