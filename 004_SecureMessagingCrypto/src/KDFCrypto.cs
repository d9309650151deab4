using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;
using System;

namespace SecureMessaging.Crypto
{
    public static class KDFCrypto
    {
        /// <summary>
        /// Computes HKDF using a given digest, input and salt.
        /// </summary>
        /// <param name="digest">The digest to use.</param>
        /// <param name="inputKeyingMaterial">The input keying material (i.e. the root key).</param>
        /// <param name="salt">The salt to use in the extraction phase (may be null).</param>
        /// <param name="info">The optional info to use in the expansion phase (may be null).</param>
        /// <param name="len">The length of the output in bytes.</param>
        /// <returns>The key derived key.</returns>
        public static byte[] Hkdf(IDigest digest, byte[] inputKeyingMaterial, byte[] salt, byte[] info, int len)
        {
            if (digest == null)
            {
                throw new CryptoException("Failed to compute HKDF: Digest is null.");
            }
            if (inputKeyingMaterial == null)
            {
                throw new CryptoException("Failed to compute HKDF: InputKeyingMaterial is null.");
            }
            if (len <= 0)
            {
                throw new CryptoException("Failed to compute HKDF: Len is less than or equal to 0.");
            }
            // The HMAC output size is the hash length. It sizes the default salt, the PRK and each
            // expansion block.
            var hmac = new HMac(digest);
            var hashLength = hmac.GetMacSize();
            if (salt == null)
            {
                // A null salt becomes hashLength zero bytes.
                salt = new byte[hashLength];
            }
            if (info == null)
            {
                info = new byte[0];
            }
            //Extract
            hmac.Init(new KeyParameter(salt));
            hmac.BlockUpdate(inputKeyingMaterial, 0, inputKeyingMaterial.Length);
            var prk = new byte[hashLength];
            hmac.DoFinal(prk, 0);

            //Expand
            hmac = new HMac(digest);
            hmac.Init(new KeyParameter(prk));
            var okm = new byte[len];
            var lastLoopBuffer = new byte[hashLength];
            var offset = 0;
            var loop = 1;
            // Each block is T(i) = HMAC(PRK, T(i-1) | info | i), where T(0) is empty. The counter
            // is written as a single byte.
            while (true)
            {
                hmac.BlockUpdate(info, 0, info.Length);
                hmac.Update((byte)loop);
                hmac.DoFinal(lastLoopBuffer, 0);
                hmac.Reset();

                // The last block is cut short. For example, hashLength 32 and len 80 copy 32, 32
                // and then 16 bytes.
                Array.Copy(lastLoopBuffer, 0, okm, offset, Math.Min(hashLength, len - offset));

                if ((offset += hashLength) >= len)
                {
                    break;
                }

                // The previous block is fed only after the break check, so it becomes the prefix
                // of the next block's input.
                hmac.BlockUpdate(lastLoopBuffer, 0, lastLoopBuffer.Length);
                ++loop;
            }

            return okm;
        }

        /// <summary>
        /// Extracts, salts, and expands input keying material using HKDF based on SHA512 hash algorithm.
        /// </summary>
        /// <param name="inputKeyingMaterial">The input keying material.</param>
        /// <param name="salt">The extraction phase (optional, i.e. may be null.</param>
        /// <param name="info">The info used in expansion phase (optional, i.e. may be null).</param>
        /// <returns>The output key material (always length 64).</returns>
        public static byte[] HkdfWithSha512(byte[] inputKeyingMaterial, byte[] salt, byte[] info)
        {
            if (inputKeyingMaterial == null)
            {
                throw new CryptoException("Failed to compute HKDF: InputKeyingMaterial is null.");
            }
            
            //Extract
            var extractHmac = new HMac(new Sha512Digest());
            var outputLength = extractHmac.GetMacSize();

            if (salt == null)
            {
                salt = new byte[outputLength];
            }
            if (info == null)
            {
                info = new byte[0];
            }

            extractHmac.Init(new KeyParameter(salt));
            extractHmac.BlockUpdate(inputKeyingMaterial, 0, inputKeyingMaterial.Length);
            var okm = new byte[outputLength];
            extractHmac.DoFinal(okm, 0);

            //Expand
            var expandHmac = new HMac(new Sha512Digest());
            expandHmac.Init(new KeyParameter(okm));
            var lastLoopBuffer = new byte[outputLength];
            expandHmac.BlockUpdate(info, 0, info.Length);
            expandHmac.Update(1);
            expandHmac.DoFinal(lastLoopBuffer, 0);

            return lastLoopBuffer;
        }

        /// <summary>
        /// Extracts, salts, and expands input keying material using HKDF based on SHA512 hash algorithm.
        /// </summary>
        /// <param name="inputKeyingMaterial">The input keying material.</param>
        /// <param name="salt">The extraction phase (optional, i.e. may be null.</param>
        /// <param name="info">The info used in expansion phase (optional, i.e. may be null).</param>
        /// <returns>The output key material (always length 64).</returns>
        public static byte[] HkdfWithSha512(byte[] salt, byte[] info, params byte[][] inputKeyingMaterial)
        {
            if (inputKeyingMaterial == null || inputKeyingMaterial.Length == 0)
            {
                throw new CryptoException("Failed to compute HKDF: InputKeyingMaterial is null or empty.");
            }

            //Extract
            var extractHmac = new HMac(new Sha512Digest());
            var outputLength = extractHmac.GetMacSize();

            if (salt == null)
            {
                salt = new byte[outputLength];
            }
            if (info == null)
            {
                info = new byte[0];
            }

            extractHmac.Init(new KeyParameter(salt));
            // The pieces are fed in order into one extraction, which equals hashing their
            // concatenation. Their order changes the result, empty pieces are allowed, and a null
            // piece throws.
            for (int i = 0; i < inputKeyingMaterial.Length; ++i)
            {
                if (inputKeyingMaterial[i] == null)
                {
                    throw new CryptoException("Failed to compute HKDF: InputKeyingMaterial is null.");
                }
                extractHmac.BlockUpdate(inputKeyingMaterial[i], 0, inputKeyingMaterial[i].Length);
            }

            var okm = new byte[outputLength];
            extractHmac.DoFinal(okm, 0);

            //Expand
            var expandHmac = new HMac(new Sha512Digest());
            expandHmac.Init(new KeyParameter(okm));
            var lastLoopBuffer = new byte[outputLength];
            expandHmac.BlockUpdate(info, 0, info.Length);
            expandHmac.Update(1);
            expandHmac.DoFinal(lastLoopBuffer, 0);

            return lastLoopBuffer;
        }
    }
}
