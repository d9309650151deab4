/*
 * Derives a 32-byte key from data plus context with PBKDF2 over HMAC-SHA256, and creates, encodes
 * and decodes the salt, iteration count and output length it takes. CreateParameters fills a
 * PBKDF2Parameters with a fresh random salt. EncodeParameters and DecodeParameters turn it into
 * and out of an ASN.1 sequence [salt, iterations, outputLength]. Derive checks these values before
 * use, since decoding does not.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    internal class PBKDF2Algorithm : IPKDFAlgorithm
    {
        /// <summary>
        /// Serves both as the required salt length and as the only accepted output length, 32 bytes
        /// each.
        /// </summary>
        private const int OUTPUT_LENGTH = 32;

        public byte[] Derive(byte[] data, byte[] context, IPKDFParameters parameters)
        {
            if (!(parameters is PBKDF2Parameters pbkdf2))
            {
                throw new CryptoException($"Failed to hash data: Invalid algorithm parameters.");
            }

            var salt = pbkdf2.Salt;
            var iterations = pbkdf2.Iterations;
            var outputLength = pbkdf2.OutputLength;
            // A decoded salt of any other length, for example 16 bytes, is rejected here rather
            // than when it is decoded.
            if (salt == null || salt.Length != OUTPUT_LENGTH)
            {
                throw new CryptoException($"Failed to hash data: Invalid salt length, must be {OUTPUT_LENGTH} bytes.");
            }
            if (iterations <= 0)
            {
                throw new CryptoException($"Failed to hash data: Iterations must be > 0.");
            }
            // Output length is only a stored field: the generator below always yields 256 bits, so
            // any value other than 32 is refused instead of honoured.
            if (outputLength != OUTPUT_LENGTH)
            {
                throw new CryptoException($"Failed to hash data: Invalid output length.");
            }

            var pkcs5 = new Pkcs5S2ParametersGenerator(new Sha256Digest());
            // Data and context are joined into one password, so the same data with a different
            // context yields a different key.
            var input = ByteUtilsEx.SafeConcatenate(data, context);
            pkcs5.Init(input, salt, iterations);
            // The "AES" name and the 256-bit size make the generator return a KeyParameter holding
            // 32 derived bytes.
            var key = ((KeyParameter)pkcs5.GenerateDerivedParameters("AES", 256 /*in bits*/)).GetKey();

            return key;
        }

        public IPKDFParameters CreateParameters(SecureRandom secureRandom)
        {
            var salt = new byte[OUTPUT_LENGTH];
            secureRandom.NextBytes(salt);

            var parameters = new PBKDF2Parameters()
            {
                Salt = salt,
                Iterations = CryptoConfig.PkdfPBKDF2Iterations,
                OutputLength = OUTPUT_LENGTH
            };

            return parameters;
        }

        public Asn1Encodable EncodeParameters(IPKDFParameters parameters)
        {
            if (!(parameters is PBKDF2Parameters pbkdf2Parameters))
            {
                throw new CryptoException($"Failed to encode parameters: Invalid algorithm parameters.");
            }

            var salt = new DerOctetString(pbkdf2Parameters.Salt);
            var iterations = new DerInteger(pbkdf2Parameters.Iterations);
            var outputLength = new DerInteger(pbkdf2Parameters.OutputLength);

            return new DerSequence(salt, iterations, outputLength);
        }

        public IPKDFParameters DecodeParameters(Asn1Encodable parameters)
        {
            // Requires exactly three elements in the order octet string, integer, integer.
            if (!(parameters is Asn1Sequence sequence) || sequence.Count != 3 || !(sequence[0] is DerOctetString salt) || !(sequence[1] is DerInteger iterations) || !(sequence[2] is DerInteger outputLength))
            {
                throw new CryptoException("Failed to decode parameters: Invalid input data, expecting ASN1-encoded sequence [salt, iterations, outputLength].");
            }
            
            var parameterResult = new PBKDF2Parameters()
            {
                Salt = salt.GetOctets(),
                Iterations = iterations.Value.IntValue,
                OutputLength = outputLength.Value.IntValue
            };

            return parameterResult;
        }
    }

    public class PBKDF2Parameters : IPKDFParameters
    {
        public byte[] Salt { get; set; }
        public int Iterations { get; set; }
        public int OutputLength { get; set; }
    }
}
