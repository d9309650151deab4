using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;

namespace SecureMessaging.Crypto
{
    public static class HMacUtil
    {
        /// <summary>
        /// Calculate HMAC using a given digest and key.
        /// </summary>
        /// <param name="digest">The digtest to use to calculate the HMAC.</param>
        /// <param name="key">The key to use to calculate the HMAC.</param>
        /// <param name="message">The message to calculate HMAC over.</param>
        /// <returns>The calculated HMAC.</returns>
        public static byte[] Hmac(IDigest digest, byte[] key, byte[] message)
        {
            var mac = new HMac(digest);
            var outputLength = mac.GetMacSize();
            mac.Init(new KeyParameter(key));
            mac.BlockUpdate(message, 0, message.Length);
            var result = new byte[outputLength];
            mac.DoFinal(result, 0);

            return result;
        }

        /// <summary>
        /// Computes HMAC using (the deprecated) SHA1 algortihm.
        /// </summary>
        /// <param name="key">The key to use.</param>
        /// <param name="message">The message to encode.</param>
        /// <returns>The HMAC.</returns>
        public static byte[] HmacWithSha1(byte[] key, byte[] message)
        {
            return Hmac(new Sha1Digest(), key, message);
        }

        /// <summary>
        /// Computes HMAC using 256bit SHA2 algortihm.
        /// </summary>
        /// <param name="key">The key to use.</param>
        /// <param name="message">The message to encode.</param>
        /// <returns>The HMAC.</returns>
        public static byte[] HmacWithSha256(byte[] key, byte[] message)
        {
            return Hmac(new Sha256Digest(), key, message);
        }
    }
}
