using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Provides support for password-based-encryption, i.e. conbines sum key-derivation-function with a symmetric cipher.
    /// NOTE: The data is encrypted using a symmetric cipher, the key to the cipher is derived from the given password.
    /// NOTE: The default implementation uses AES for encryption and PBKDF2 for password-based key-derivation.
    /// NOTE: The implementation encodes the output utilizing ASN1.
    /// NOTE: The methods copy data when needed to more than one. Do clear sensitive data after usage.
    /// </summary>
    public static class PBECrypto
    {
        /// <summary>
        /// Encrypts given encryptedItem data with the given password
        /// </summary>
        /// <param name="secureRandom">An optional seed or CSPRNG.</param>
        public static byte[] Encrypt(byte[] data, byte[] password, byte[] pkdfContext = null, byte[] encryptionContext = null, string pkdfAlgorithmId = default, IPKDFParameters parameters = null, string encryptionAlgorithmId = default, SecureRandom secureRandom = null)
        {
            if (secureRandom == null)
            {
                secureRandom = new SecureRandom();
            }

            if (pkdfAlgorithmId == null)
            {
                if (parameters == null)
                {
                    pkdfAlgorithmId = CryptoConfig.PBECryptoDefaultKDFAlgorithmId;
                }
                else
                {
                    pkdfAlgorithmId = PKDFCrypto.GetAlgorithmByParameters(parameters);
                }
            }

            if (parameters == null)
            {
                parameters = PKDFCrypto.CreateParameters(pkdfAlgorithmId, secureRandom);
            }

            if (encryptionAlgorithmId == null)
            {
                encryptionAlgorithmId = CryptoConfig.PBECryptoDefaultEncryptionAlgorithmId;
            }

            var key = PKDFCrypto.DeriveKey(password, pkdfContext, pkdfAlgorithmId, parameters, secureRandom);
            var encryption = (Asn1Encodable)SymmetricCrypto.EncryptInteral(data, key, encryptionContext, encryptionAlgorithmId, secureRandom);

            try
            {
                var parameterEncoding = PKDFCrypto.EncodeParameters(pkdfAlgorithmId, parameters);
                var result = new DerSequence(new DerUtf8String(pkdfAlgorithmId), parameterEncoding, encryption);

                return result.GetEncoded(Asn1Encodable.Der);
            }
            catch (IOException e)
            {
                throw new CryptoException("Failed to encode encryption output.", e);
            }
        }

        public static byte[] Decrypt(byte[] data, byte[] password, byte[] pkdfContext = null, byte[] encryptionContext = null)
        {
            Asn1Sequence encode;
            IAsn1String pkdfAlgorithmId;
            byte[] key;

            try
            {
                encode = Asn1Object.FromByteArray(data) as Asn1Sequence;
            }
            catch (IOException e)
            {
                throw new CryptoException($"Failed to decrypt data: Invalid input data, expecting ASN1-encoded data.", e);
            }
            if (encode == null || encode.Count != 3 || (pkdfAlgorithmId = encode[0] as IAsn1String) == null)
            {
                throw new CryptoException($"Failed to decrypt data: Invalid input data, expecting ASN1-encoded sequence [pkdfAlgorithmId, pkdfParameters, encryptedData].");
            }

            key = PKDFCrypto.DeriveKey(password, pkdfAlgorithmId.GetString(), encode[1], pkdfContext);
            var result = SymmetricCrypto.DecryptInternal(encode[2] as Asn1Sequence, key, encryptionContext);
            ByteUtilsEx.Clear(key);

            return result;
        }
    }
}
