/*
 * Implements scrypt derivation on BouncyCastle's SCrypt generator, with parameters that round-trip
 * through a five-element DER sequence. CreateParameters draws a fresh 32-byte salt and takes the
 * cost, block size, parallelization and output length from CryptoConfig. EncodeParameters writes
 * them in the order salt, cost, block size, parallelization, output length, and DecodeParameters
 * reads that same order back. Derive checks the salt length, appends the context to the data and
 * hashes the result.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    internal class SCryptAlgorithm : IPKDFAlgorithm
    {
        private const int SALT_LENGTH = 32;

        public byte[] Derive(byte[] data, byte[] context, IPKDFParameters parameters)
        {
            // The pattern match rejects other parameter types, null included, and binds scrypt for
            // the checks below.
            if (!(parameters is SCryptParameters scrypt))
            {
                throw new CryptoException($"Failed to hash data: Invalid algorithm parameters.");
            }
            if (scrypt.Salt == null || scrypt.Salt.Length != SALT_LENGTH)
            {
                throw new CryptoException($"Failed to hash data: Invalid salt length, must be {SALT_LENGTH} bytes.");
            }

            // The context follows the data, so the same password gives different keys under
            // different contexts, and a null data or context counts as empty; for example, 5 data
            // bytes and 3 context bytes make an 8-byte input.
            var input = ByteUtilsEx.SafeConcatenate(data, context);
            return SCrypt.Generate(input, scrypt.Salt, scrypt.CostFactor, scrypt.BlockSize, scrypt.ParallelizationFactor, scrypt.OutputLength);
        }

        public IPKDFParameters CreateParameters(SecureRandom secureRandom)
        {
            var salt = new byte[SALT_LENGTH];
            secureRandom.NextBytes(salt);

            return new SCryptParameters()
            {
                Salt = salt,
                CostFactor = CryptoConfig.PkdfSCryptCostFactor,
                BlockSize = CryptoConfig.PkdfSCryptBlockSize,
                ParallelizationFactor = CryptoConfig.PkdfSCryptParallelizationFactor,
                OutputLength = CryptoConfig.PkdfSCryptOutputLength
            };
        }

        public Asn1Encodable EncodeParameters(IPKDFParameters parameters)
        {
            if (!(parameters is SCryptParameters scrypt))
            {
                throw new CryptoException($"Failed to encode parameters: Invalid algorithm parameters.");
            }

            return new DerSequence(new DerOctetString(scrypt.Salt), new DerInteger(scrypt.CostFactor), new DerInteger(scrypt.BlockSize), new DerInteger(scrypt.ParallelizationFactor), new DerInteger(scrypt.OutputLength));
        }

        public IPKDFParameters DecodeParameters(Asn1Encodable parameters)
        {
            // The type of each element is checked before use; the salt length is not checked here,
            // but Derive rejects any salt that is not 32 bytes.
            if (!(parameters is Asn1Sequence sequence) || sequence.Count != 5 || !(sequence[0] is DerOctetString salt) || !(sequence[1] is DerInteger costFactor) || !(sequence[2] is DerInteger blockSize) || !(sequence[3] is DerInteger parallelizationFactor) || !(sequence[4] is DerInteger outputLength))
            {
                throw new CryptoException("Failed to decode parameters: Invalid input data, expecting ASN1-encoded sequence [salt, costFactor, blockSize, parallelizationFactor, outputLength].");
            }

            return new SCryptParameters()
            {
                Salt = salt.GetOctets(),
                CostFactor = costFactor.Value.IntValue,
                BlockSize = blockSize.Value.IntValue,
                ParallelizationFactor = parallelizationFactor.Value.IntValue,
                OutputLength = outputLength.Value.IntValue
            };
        }
    }

    public class SCryptParameters : IPKDFParameters
    {
        /// <summary>
        /// Must be exactly 32 bytes for Derive to accept it.
        /// </summary>
        public byte[] Salt { get; set; }
        public int CostFactor { get; set; }
        public int BlockSize { get; set; }
        public int ParallelizationFactor { get; set; }
        public int OutputLength { get; set; }
    }
}
