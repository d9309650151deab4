/*
 * Encrypts and decrypts with AES in GCM mode through BouncyCastle, and packs the result as a DER
 * sequence of algorithm name, nonce and ciphertext. EncryptInteral draws a random 12-byte nonce,
 * and DecryptInternal reads it back from the sequence. Both go through Process, which passes the
 * context to GCM as associated data, so decryption must be given the same context that encryption
 * used.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Symmetric authenticated encryption ("AESGCM"); the output is the ASN1 sequence [algorithmId, nonce, cipherText].
    /// </summary>
    internal static class SymmetricCrypto
    {
        public const string AESGCM = "AESGCM";
        private const int NONCE_LENGTH = 12;
        /// <summary>
        /// The tag size is given in bits, so the ciphertext is 16 bytes longer than the plaintext.
        /// </summary>
        private const int MAC_SIZE = 128;

        public static Asn1Sequence EncryptInteral(byte[] data, byte[] key, byte[] context, string algorithmId, SecureRandom secureRandom)
        {
            if (algorithmId != AESGCM)
            {
                throw new CryptoException($"Failed to encrypt data: Unknown algorithm '{algorithmId}'.");
            }
            if (data == null)
            {
                throw new CryptoException("Failed to encrypt data: Input data is null.");
            }

            // A new random nonce on each call keeps two encryptions under the same key from
            // sharing one.
            var nonce = new byte[NONCE_LENGTH];
            (secureRandom ?? new SecureRandom()).NextBytes(nonce);
            var cipherText = Process(true, data, key, nonce, context);

            return new DerSequence(new DerUtf8String(algorithmId), new DerOctetString(nonce), new DerOctetString(cipherText));
        }

        public static byte[] DecryptInternal(Asn1Sequence data, byte[] key, byte[] context)
        {
            // The algorithm name may be any ASN1 string type, and the nonce and ciphertext may be
            // any octet string type.
            if (data == null || data.Count != 3 || !(data[0] is IAsn1String algorithmId) || !(data[1] is Asn1OctetString nonce) || !(data[2] is Asn1OctetString cipherText))
            {
                throw new CryptoException("Failed to decrypt data: Invalid input data, expecting ASN1-encoded sequence [algorithmId, nonce, cipherText].");
            }
            if (algorithmId.GetString() != AESGCM)
            {
                throw new CryptoException($"Failed to decrypt data: Unknown algorithm '{algorithmId.GetString()}'.");
            }

            return Process(false, cipherText.GetOctets(), key, nonce.GetOctets(), context);
        }

        private static byte[] Process(bool encrypt, byte[] input, byte[] key, byte[] nonce, byte[] context)
        {
            var cipher = new GcmBlockCipher(new AesEngine());
            try
            {
                cipher.Init(encrypt, new AeadParameters(new KeyParameter(key), MAC_SIZE, nonce, context));
                // GetOutputSize accounts for the tag, adding 16 bytes when encrypting and removing
                // 16 when decrypting; for example, 10 plaintext bytes give a 26-byte output.
                var output = new byte[cipher.GetOutputSize(input.Length)];
                var length = cipher.ProcessBytes(input, 0, input.Length, output, 0);
                cipher.DoFinal(output, length);
                return output;
            }
            catch (InvalidCipherTextException e)
            {
                // On decryption a tag mismatch surfaces here, whether the key, nonce, context or
                // ciphertext differs.
                throw new InvalidKeyOrCipherTextException("Failed to decrypt data: Invalid key or cipher text.", e);
            }
            catch (System.ArgumentException e)
            {
                throw new CryptoException("Failed to process data: Invalid key.", e);
            }
        }
    }
}
