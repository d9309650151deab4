/*
 * Wraps the BouncyCastle X448 (RFC 7748) and Ed448 (RFC 8032) primitives as byte-array helpers for
 * key generation, public-key derivation, shape checks, key agreement and signing. An Ed448 key
 * starts as a 57-byte seed: ComputeEdPK and Ed448Sign take that seed directly, while ComputeEdSK
 * expands it into a pruned scalar. Edx448 lets an X448 secret agree with an Ed448 public key by
 * first mapping the Edwards point to its X448 u-coordinate. Signing and verifying share one empty
 * context.
 */
using System;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Math.EC.Rfc7748;
using Org.BouncyCastle.Math.EC.Rfc8032;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Ed448 and X448 operations.
    /// </summary>
    internal static class Curve448
    {
        // generate the scalar for X448
        public static byte[] GenerateXSK(SecureRandom secureRandom)
        {
            var result = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X448.ScalarSize];
            Org.BouncyCastle.Math.EC.Rfc7748.X448.GeneratePrivateKey(secureRandom, result);
            return result;
        }

        // Generate the seed for Ed448
        public static byte[] GenerateEdSd(SecureRandom secureRandom)
        {
            var result = new byte[Ed448.SecretKeySize];
            Ed448.GeneratePrivateKey(secureRandom, result);
            return result;
        }

        // Compute the scalar for Ed448
        public static byte[] ComputeEdSK(byte[] edsd)
        {
            var xof = new ShakeDigest(256);
            xof.BlockUpdate(edsd, 0, edsd.Length);

            // RFC 8032 hashes the Ed448 seed with SHAKE256 to 114 bytes, twice the 57-byte key
            // size; the scalar is pruned from the bytes starting at offset 0.
            byte[] tmp = new byte[114];
            xof.OutputFinal(tmp, 0, 114);

            var EdSk = new byte[57];
            Curve448Utils.PruneScalar(tmp, 0, EdSk);

            return EdSk;
        }

        // Compute the public key for X448
        public static byte[] ComputeXPK(byte[] xsk)
        {
            var result = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X448.PointSize];
            Org.BouncyCastle.Math.EC.Rfc7748.X448.ScalarMultBase(xsk, 0, result, 0);
            return result;
        }

        // Compute the public key for Ed448
        public static byte[] ComputeEdPK(byte[] edsd)
        {
            var result = new byte[Ed448.PublicKeySize];
            Ed448.GeneratePublicKey(edsd, 0, result, 0);
            return result;
        }

        public static bool IsXSK(byte[] xsk)
        {
            return xsk != null
                && xsk.Length == 56
                && ((xsk[0] & 0x03) == 0
                && (xsk[55] & 0x80) == 0x80);
        }

        public static bool IsXPK(byte[] xpk)
        {
            return xpk != null && xpk.Length == 56;
        }

        public static bool IsEdSK(byte[] edsk)
        {
            return edsk != null && edsk.Length == 57;
        }

        public static bool IsEdPK(byte[] edpk)
        {
            // In the Ed448 encoding, the top bit of the last byte carries the sign of x, and its
            // other seven bits must be zero.
            return edpk != null && edpk.Length == 57 && ((edpk[56] & 0x7F) == 0);
        }

        public static byte[] X448(byte[] xsk, byte[] xpk)
        {
            var result = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X448.PointSize];
            // CalculateAgreement returns false when the shared value is all zeros, as happens for
            // a low-order peer point, so that case throws rather than returning a key.
            if (!Org.BouncyCastle.Math.EC.Rfc7748.X448.CalculateAgreement(xsk, 0, xpk, 0, result, 0))
            {
                throw new CryptoException("X448 key agreement failed: Result is 0.");
            }
            return result;
        }

        public static byte[] Edx448(byte[] xsk, byte[] edpk)
        {
            var xpk = convertEdtoX(edpk);
            return X448(xsk, xpk);
        }

        public static byte[] Ed448Sign(byte[] edsd, byte[] data)
        {
            byte[] signature = new byte[Ed448.SignatureSize];
            // The same empty context is used in Ed448Verify, so signatures made here verify only
            // with a zero-length context.
            Ed448.Sign(edsd, 0, ED448_CONTEXT, data, 0, data.Length, signature, 0);
            return signature;
        }

        public static bool Ed448Verify(byte[] edpk, byte[] data, byte[] signature)
        {
            return Ed448.Verify(signature, 0, edpk, 0, ED448_CONTEXT, data, 0, data.Length);
        }

        /// <summary>
        ///  convert an Ed448 public key to its corresponding X448 key
        /// </summary>
        private static byte[] convertEdtoX(byte[] edpk)
        {
            var r = new Curve448Utils.PointExt();
            Curve448Utils.DecodePointVar(edpk, 0, false, r);
            uint[] y2 = X448Field.Create();
            // The u-coordinate is computed as u = y^2 / x^2, the RFC 7748 map from edwards448 to
            // curve448.
            X448Field.Mul(r.y, r.y, y2);
            uint[] xx = X448Field.Create();
            X448Field.Mul(r.x, r.x, xx);
            uint[] invxx = X448Field.Create();
            X448Field.Inv(xx, invxx);
            uint[] xb = X448Field.Create();
            X448Field.Mul(y2, invxx, xb);
            // Normalize reduces the field element to its canonical form before it is encoded into
            // 56 bytes.
            X448Field.Normalize(xb);
            var xpk = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X448.PointSize];
            X448Field.Encode(xb, xpk, 0);
            return xpk;
        }

        private static readonly byte[] ED448_CONTEXT = { };
    }

}
