namespace SecureMessaging.Crypto
{
    public static class HOTPCrypto
    {
        /// <summary>
        /// Creates a HMAC-based One-Time-Password using SHA1 hashing succording to the
        /// HOTP RFC4226 spec https://tools.ietf.org/html/rfc4226.
        /// The result is the truncated decimal code as per algorithm RFC 4226 else throws exception.
        /// </summary>
        /// <param name="secret">The shared secret key between the client and server.</param>
        /// <param name="counter">The input counter value which is usually timestamp since epoch.</param>
        /// <param name="outputLength">Length of output (between 1 and 9).</param>
        /// <returns>The code as ASCII digit bytes, padded with leading zeros.</returns>
        public static byte[] CreateSHA1HOTP(byte[] secret, long counter, int outputLength)
        {
            if (secret == null || secret.Length == 0)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, secret must be non-empty.");
            }
            if (counter < 0)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, counter must be non-negative.");
            }
            if (outputLength <= 0 || outputLength > 9)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, outputLength must be in [1, 9].");
            }

            // The counter is fed to HMAC big-endian, so both sides must encode it the same way or
            // the codes never match.
            var message = ByteUtilsEx.ToBytesBE(counter);
            var result = HMacUtil.HmacWithSha1(secret, message);
            return TruncateInternal(result, outputLength);
        }

        /// <summary>
        /// Verifies a HOTP based on SHA1 hash algorithm succordingt to RFC4226 by creating a new HOTP with given
        /// secret and counter and then comparing the result with the given OTP.
        /// </summary>
        /// <param name="otp">The submitted HTOTP.</param>
        /// <param name="secret">The shared-secret between both parties.</param>
        /// <param name="counter">The timestamp of the HOTP</param>
        /// <param name="outputLength">Length of output and of input otp (between 1 and 9).</param>
        public static bool VerifySHA1HOTP(byte[] otp, byte[] secret, long counter, int outputLength)
        {
            // Checks run in this order, so a bad outputLength is reported before a bad otp. An otp
            // of the wrong length throws instead of returning false.
            if (outputLength <= 0 || outputLength > 9)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, outputLength must be in [1, 9].");
            }
            if (otp == null || otp.Length != outputLength)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, otp must be non-null an its length must match outputLength.");
            }
            if (secret == null || secret.Length == 0)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, secret must be non-empty.");
            }
            if (counter < 0)
            {
                throw new CryptoException($"Failed to create SHA1-HOTP: Invalid input data, counter must be non-negative.");
            }

            var message = ByteUtilsEx.ToBytesBE(counter);
            var result = HMacUtil.HmacWithSha1(secret, message);
            // The expected code is rebuilt from secret and counter, then compared byte for byte
            // with the ASCII digits that were submitted.
            return ByteUtilsEx.Equals(otp, TruncateInternal(result, outputLength));
        }

        /// <summary>
        /// Truncates dynamically, i.e. it takes the last bits of the input as offset to where to
        /// take the four bytes from. The offset is taken from the last 4 bits of the input array.
        /// This might look like a bad idea, however, the input data is expected to be from a
        /// SHA1 hashing method which makes it highly likely that it should follow a uniform
        /// distribution.
        /// </summary>
        /// <param name="input">The 20 byte hash value. Must comply to output from a SHA1 hash.</param>
        /// <param name="length">The desired length of the truncated string, must be between 1 and 9 (incl).</param>
        /// <returns>The truncated input.</returns>
        public static byte[] Truncate20(byte[] input, int length)
        {
            if (input == null || input.Length != 20)
            {
                throw new CryptoException("Invalid argument for truncate function. Input must be 20 bytes.");
            }
            if (length <= 0 || length > 9)
            {
                throw new CryptoException("Invalid argument for truncate function. Length must be in [1, 9].");
            }

            // The 20-byte check guarantees that TruncateInternal, which reads up to offset 18,
            // stays inside the array.
            return TruncateInternal(input, length);
        }

        /// <summary>
        /// Truncates dynamically, i.e. it takes the last bits of the input as offset to where to
        /// take the four bytes from. The offset is taken from the last 4 bits of the input array.
        /// This might look like a bad idea, however, the input data is expected to be from a
        /// SHA1 hashing method which makes it highly likely that it should follow a uniform
        /// distribution.
        /// </summary>
        /// <param name="input">The hash value. Expects at least 20 bytes.</param>
        /// <param name="length">The desired length of the truncated string, must be between 1 and 9 (incl).</param>
        /// <returns>The truncated input.</returns>
        public static byte[] Truncate(byte[] input, int length)
        {
            // Longer inputs are accepted, but the offset still comes from the last byte, so only
            // the first 19 bytes can ever be read.
            if (input == null || input.Length < 20)
            {
                throw new CryptoException("Invalid argument for truncate function. Input must have at least 20 bytes.");
            }
            if (length <= 0 || length > 9)
            {
                throw new CryptoException("Invalid argument for truncate function. Length must be in [1, 9].");
            }

            return TruncateInternal(input, length);
        }

        /// <summary>
        /// No validation happens here. Callers must pass at least 19 bytes and a length of 1 to 9.
        /// </summary>
        internal static byte[] TruncateInternal(byte[] input, int length)
        {
            // The low nibble gives an offset of 0 to 15, so bytes offset to offset+3 are at most
            // index 18.
            var offset = input[input.Length - 1] & 0xf;
            // Masking the top byte with 0x7f clears the sign bit. bin_code is therefore
            // non-negative, at most 2147483647, and ToString yields digits only.
            var bin_code = (input[offset] & 0x7f) << 24 | (input[offset + 1] & 0xff) << 16 | (input[offset + 2] & 0xff) << 8 | (input[offset + 3] & 0xff);
            var bin_code_char = bin_code.ToString().ToCharArray();
            var result = new byte[length];

            // This keeps the last length digits, which is bin_code mod 10^length, left-padded with
            // '0'. For example 1234567890 with length 6 gives "567890", and 42 gives "000042".
            for (int i = length - 1, j = bin_code_char.Length - 1; i >= 0; --i, --j)
            {
                if (j >= 0)
                {
                    result[i] = (byte)bin_code_char[j];
                }
                else
                {
                    result[i] = (byte)'0';
                }
            }

            return result;
        }
    }
}
