using Org.BouncyCastle.Math.EC.Rfc7748;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Edwards448 helpers for <see cref="Curve448"/>: scalar pruning and point decoding (RFC 8032).
    /// </summary>
    internal static class Curve448Utils
    {
        /// <summary>
        /// Edwards448 has d = -39081, so this constant is -d and is used as a small multiplier.
        /// </summary>
        private const uint MINUS_D = 39081;

        /// <summary>
        /// An Edwards448 point in affine coordinates (field elements of <see cref="X448Field"/>).
        /// </summary>
        internal class PointExt
        {
            internal uint[] x = X448Field.Create();
            internal uint[] y = X448Field.Create();
        }

        /// <summary>
        /// Prunes the first 57 bytes of the hash into the Ed448 secret scalar (RFC 8032, 5.2.5).
        /// </summary>
        public static void PruneScalar(byte[] n, int nOff, byte[] r)
        {
            System.Array.Copy(n, nOff, r, 0, 56);
            r[0] &= 0xFC;
            // Clears the low two bits, sets bit 447 and zeroes the 57th byte.
            r[55] |= 0x80;
            r[56] = 0;
        }

        /// <summary>
        /// Decodes an encoded Ed448 point (RFC 8032, 5.2.3); false if it is not on the curve.
        /// </summary>
        public static bool DecodePointVar(byte[] p, int pOff, bool negate, PointExt r)
        {
            var x0 = (p[pOff + 56] & 0x80) >> 7;
            X448Field.Decode(p, pOff, r.y);

            var u = X448Field.Create();
            var v = X448Field.Create();
            X448Field.Sqr(r.y, u);
            // u = 1 - y^2 and v = 1 + 39081·y^2 = 1 - d·y^2, so x^2 = u / v by the curve equation.
            X448Field.Mul(u, MINUS_D, v);
            X448Field.Negate(u, u);
            X448Field.AddOne(u);
            X448Field.AddOne(v);
            if (!X448Field.SqrtRatioVar(u, v, r.x))
            {
                return false;
            }

            X448Field.Normalize(r.x);
            // x = 0 has no negative, so a set sign bit with x = 0 is rejected.
            if (x0 == 1 && X448Field.IsZeroVar(r.x))
            {
                return false;
            }
            // Negate when the requested sign differs from x's low bit; negate = true inverts that
            // choice.
            if (negate ^ (x0 != (r.x[0] & 1)))
            {
                X448Field.Negate(r.x, r.x);
            }
            return true;
        }
    }
}
