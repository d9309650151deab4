using QuasaDex.Security.Core.Hashes;
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuasaDex.Security.Shared.Hashes
{
    public class NMCryptoHashService : INMCryptoHashService
    {
        /// <summary>
        ///     Generates the hash for the input data (which is a UTF-8 encoded string) and returns a hash string value.
        /// </summary>
        /// <param name="data">The value serialized to a string.</param>
        /// <returns>A SHA1 hash with X2 formatting.</returns>
        public string GenerateSHA1Hash(string data)
        {
            // The result is 40 lowercase hex characters, two per byte of the 20-byte digest. For
            // example, byte 0xAB becomes "ab".
            var sha1HashAlgorithm = SHA1.Create();
            var utf8Encoder = new UTF8Encoding();

            // A null data argument throws ArgumentNullException from GetBytes.
            var bytes = utf8Encoder.GetBytes(data);
            var sha1HashBytes = sha1HashAlgorithm.ComputeHash(bytes);

            var hashStringBuilder = new StringBuilder();
            foreach (var sha1HashByte in sha1HashBytes)
            {
                hashStringBuilder.Append(sha1HashByte.ToString("X2").ToLower());
            }

            return hashStringBuilder.ToString();
        }
    }
}
