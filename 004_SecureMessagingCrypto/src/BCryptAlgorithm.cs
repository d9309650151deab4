/*
 * Derives key material from data and an optional context with bcrypt, and creates, encodes and
 * decodes the salt and cost factor it needs. Derive first fits data and context into at most 72
 * bytes through CreateHashInput. It then runs bcrypt with the salt and cost from a
 * BCryptParameters instance. EncodeParameters and DecodeParameters map that instance to and from
 * an ASN.1 sequence [salt, costFactor].
 */
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1;
using System;

namespace SecureMessaging.Crypto
{
    internal class BCryptAlgorithm : IPKDFAlgorithm
    {
        /// <summary>
        /// Bcrypt takes a 16-byte salt, so CreateParameters draws exactly this many random bytes.
        /// </summary>
        private const int SALT_LENGTH = 16;

        public byte[] Derive(byte[] data, byte[] context, IPKDFParameters parameters)
        {
            if (!(parameters is BCryptParameters dbcrypt))
            {
                throw new CryptoException("Failed to hash data: Invalid algorithm parameters.");
            }

            var input = CreateHashInput(data, context);
            var result = BCrypt.Generate(input, dbcrypt.Salt, dbcrypt.CostFactor);

            return result;
        }

        public IPKDFParameters CreateParameters(SecureRandom secureRandom)
        {
            var salt = new byte[SALT_LENGTH];
            secureRandom.NextBytes(salt);

            var dBCrypt = new BCryptParameters()
            {
                Salt = salt,
                CostFactor = CryptoConfig.PkdfBCryptCostFactor
            };

            return dBCrypt;
        }

        public Asn1Encodable EncodeParameters(IPKDFParameters parameters)
        {
            if (!(parameters is BCryptParameters bCryptParameters))
            {
                throw new CryptoException("Failed to encode parameters: Invalid algorithm parameters.");
            }

            var salt = new DerOctetString(bCryptParameters.Salt);
            var costFactor = new DerInteger(bCryptParameters.CostFactor);

            return new DerSequence(salt, costFactor);
        }

        public IPKDFParameters DecodeParameters(Asn1Encodable parameters)
        {
            // Accepts only a two-element sequence of an octet string followed by an integer; the
            // values themselves are not range-checked here.
            if (!(parameters is Asn1Sequence sequence) || sequence.Count != 2 || !(sequence[0] is DerOctetString salt) || !(sequence[1] is DerInteger costFactor))
            {
                throw new CryptoException("Failed to decode parameters: Invalid input data, expecting ASN1-encoded sequence [salt, costFactor].");
            }

            var parameterResult = new BCryptParameters()
            {
                Salt = salt.GetOctets(),
                CostFactor = costFactor.Value.IntValue
            };

            return parameterResult;
        }

        private byte[] CreateHashInput(byte[] data, byte[] context)
        {
            if (context == null)
            {
                context = new byte[0];
            }

            //If prehashing is not needed (since the input is too small), concatenate and return
            if (data.Length + context.Length <= 72)
            {
                return ByteUtilsEx.SafeConcatenate(data, context);
            }

            // Inputs longer than 72 bytes become a fixed 72-byte buffer: up to 40 leading bytes
            // are kept as they are, then the 32-byte SHA-256 of the rest is written at offset 40.
            var output = new byte[72];
            var digest = new Sha256Digest();
            var upperBound = Math.Min(data.Length, 40);

            //Copy part of input to result
            Array.Copy(data, 0, output, 0, upperBound);

            //Prehash or concactenate what is left.
            if (upperBound < 40)
            {
                // Data shorter than 40 bytes is topped up from the front of context, and the
                // remaining context is hashed. Example: 30 bytes of data and 50 of context copy 10
                // context bytes to offsets 30..39 and hash context bytes 10..49. Context is long
                // enough here, because a total above 72 with data under 40 leaves more than 40 -
                // data bytes of context.
                var upper = 40 - upperBound;
                Array.Copy(context, 0, output, upperBound, upper);
                digest.BlockUpdate(context, upper, context.Length - upper);
            }
            else
            {
                // With 40 or more data bytes, the data tail past 40 is hashed first and then all
                // of context, so the digest covers both in that order.
                digest.BlockUpdate(data, upperBound, data.Length - upperBound);
                digest.BlockUpdate(context, 0, context.Length);
            }

            digest.DoFinal(output, 40);

            return output;
        }
    }

    public class BCryptParameters : IPKDFParameters
    {
        public byte[] Salt { get; set; }
        public int CostFactor { get; set; }
    }
}
