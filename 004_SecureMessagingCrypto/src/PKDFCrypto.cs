/*
 * Dispatches password key derivation to one of three algorithm objects chosen by a string
 * identifier, and creates a new instance on each call. Callers create parameters and encode them
 * as ASN1 for storage. Later they derive a key either from the parameter object or from the stored
 * encoding, which the same algorithm decodes first. GetAlgorithmByParameters maps a parameter
 * object back to its identifier so that the identifier can be stored beside the encoding.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Password key derivation by algorithm identifier ("PBKDF2", "BCRYPT", "SCRYPT").
    /// </summary>
    internal static class PKDFCrypto
    {
        public const string PBKDF2 = "PBKDF2";
        public const string BCRYPT = "BCRYPT";
        public const string SCRYPT = "SCRYPT";

        /// <summary>
        /// Checks the runtime type of the parameters; any other type, null included, throws
        /// CryptoException.
        /// </summary>
        public static string GetAlgorithmByParameters(IPKDFParameters parameters)
        {
            if (parameters is PBKDF2Parameters)
            {
                return PBKDF2;
            }
            if (parameters is BCryptParameters)
            {
                return BCRYPT;
            }
            if (parameters is SCryptParameters)
            {
                return SCRYPT;
            }
            throw new CryptoException("Failed to select PKDF algorithm: Unknown parameters.");
        }

        public static IPKDFParameters CreateParameters(string algorithmId, SecureRandom secureRandom)
        {
            // A null generator is replaced by a fresh SecureRandom, so callers may omit one.
            return GetAlgorithm(algorithmId).CreateParameters(secureRandom ?? new SecureRandom());
        }

        public static Asn1Encodable EncodeParameters(string algorithmId, IPKDFParameters parameters)
        {
            return GetAlgorithm(algorithmId).EncodeParameters(parameters);
        }

        public static byte[] DeriveKey(byte[] password, byte[] context, string algorithmId, IPKDFParameters parameters, SecureRandom secureRandom)
        {
            return GetAlgorithm(algorithmId).Derive(password, context, parameters);
        }

        public static byte[] DeriveKey(byte[] password, string algorithmId, Asn1Encodable encodedParameters, byte[] context)
        {
            var algorithm = GetAlgorithm(algorithmId);
            // Decoding and deriving use the same algorithm instance, so the encoded parameters
            // must have been written by the algorithm that the identifier names.
            return algorithm.Derive(password, context, algorithm.DecodeParameters(encodedParameters));
        }

        private static IPKDFAlgorithm GetAlgorithm(string algorithmId)
        {
            switch (algorithmId)
            {
                case PBKDF2: return new PBKDF2Algorithm();
                case BCRYPT: return new BCryptAlgorithm();
                case SCRYPT: return new SCryptAlgorithm();
                default: throw new CryptoException($"Unknown PKDF algorithm '{algorithmId}'.");
            }
        }
    }
}
