/*
 * Provides X25519 key agreement, Ed25519 signing and XEdDSA signing with X25519 keys over
 * Curve25519. Key generation, X25519 and plain Ed25519 go to BouncyCastle. XEdDSA and the
 * conversions between Montgomery u and Edwards y use BigInteger arithmetic modulo P on affine
 * Edwards points. The constants D, SQRT_M1 and BASE are derived once when the class loads. Scalars
 * and coordinates move in and out as 32-byte little-endian arrays through FromLE and ToLE, and
 * XEd25519Verify turns the X25519 key into an Ed25519 key so that BouncyCastle checks the
 * signature.
 */
using System;
using System.Numerics;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Math.EC.Rfc8032;
using Org.BouncyCastle.Security;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Ed25519, X25519 and XEd25519 (XEdDSA signatures with X25519 keys) operations.
    /// </summary>
    internal static class Curve25519
    {
        /// <summary>
        /// The field prime 2^255 - 19; every coordinate is reduced modulo it.
        /// </summary>
        private static readonly BigInteger P = BigInteger.Pow(2, 255) - 19;
        /// <summary>
        /// The order of the prime-order subgroup; the XEdDSA scalars a, r, h and s are reduced
        /// modulo Q.
        /// </summary>
        private static readonly BigInteger Q = BigInteger.Pow(2, 252) + BigInteger.Parse("27742317777372353535851937790883648493");
        /// <summary>
        /// The twisted Edwards constant d = -121665/121666 mod P.
        /// </summary>
        private static readonly BigInteger D = Mod(-121665 * Inv(121666));
        /// <summary>
        /// A square root of -1 mod P, which exists because P ≡ 5 mod 8; RecoverPoint uses it when
        /// its first candidate squares to -xx.
        /// </summary>
        private static readonly BigInteger SQRT_M1 = BigInteger.ModPow(2, (P - 1) / 4, P);
        /// <summary>
        /// The base point with y = 4/5 and even x; static initialisers run in textual order, so
        /// BASE must stay after D and SQRT_M1, which RecoverPoint reads.
        /// </summary>
        private static readonly BigInteger[] BASE = RecoverPoint(Mod(4 * Inv(5)), 0);

        // generate the scalar for X25519
        public static byte[] GenerateXSK(SecureRandom secureRandom)
        {
            var result = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X25519.ScalarSize];
            Org.BouncyCastle.Math.EC.Rfc7748.X25519.GeneratePrivateKey(secureRandom, result);
            return result;
        }

        // Generate the seed for Ed25519
        public static byte[] GenerateEdSd(SecureRandom secureRandom)
        {
            var result = new byte[Ed25519.SecretKeySize];
            Ed25519.GeneratePrivateKey(secureRandom, result);
            return result;
        }

        // Compute the scalar for Ed25519
        public static byte[] ComputeEdSK(byte[] edsd)
        {
            var hash = Sha512(edsd);
            // The first 32 bytes of the 64-byte SHA-512 hash of the seed form the scalar, which is
            // then clamped.
            var result = new byte[32];
            Array.Copy(hash, result, 32);
            Clamp(result);
            return result;
        }

        // Compute the public key for X25519
        public static byte[] ComputeXPK(byte[] xsk)
        {
            var result = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X25519.PointSize];
            Org.BouncyCastle.Math.EC.Rfc7748.X25519.ScalarMultBase(xsk, 0, result, 0);
            return result;
        }

        // Compute the public key for Ed25519
        public static byte[] ComputeEdPK(byte[] edsd)
        {
            var result = new byte[Ed25519.PublicKeySize];
            Ed25519.GeneratePublicKey(edsd, 0, result, 0);
            return result;
        }

        public static bool IsXSK(byte[] xsk)
        {
            // Checks the bits that Clamp sets: the low three bits are clear, bit 255 is clear and
            // bit 254 is set. For example, a first byte of 0x48 passes and 0x49 fails.
            return xsk != null && xsk.Length == 32 && (xsk[0] & 0x07) == 0 && (xsk[31] & 0xC0) == 0x40;
        }

        public static bool IsXPK(byte[] xpk)
        {
            // Only null and a 32-byte length are checked; the bytes themselves are not validated
            // here.
            return xpk != null && xpk.Length == 32;
        }

        public static bool IsEdSK(byte[] edsk)
        {
            return edsk != null && edsk.Length == 32;
        }

        public static bool IsEdPK(byte[] edpk)
        {
            return edpk != null && edpk.Length == 32;
        }

        public static byte[] X25519(byte[] xsk, byte[] xpk)
        {
            var result = new byte[Org.BouncyCastle.Math.EC.Rfc7748.X25519.PointSize];
            // BouncyCastle reports false when the shared secret is all zero, as with a low-order
            // public key; that case throws instead of returning the zero secret.
            if (!Org.BouncyCastle.Math.EC.Rfc7748.X25519.CalculateAgreement(xsk, 0, xpk, 0, result, 0))
            {
                throw new CryptoException("X25519 key agreement failed: Result is 0.");
            }
            return result;
        }

        public static byte[] EdX25519(byte[] xsk, byte[] edpk)
        {
            // u = (1 + y) / (1 - y)
            var y = FromLE(edpk, true);
            // FromLE drops the x sign bit first. For y = 1, Inv(0) yields 0, so u = 0 and X25519
            // throws because the result is zero.
            return X25519(xsk, ToLE(Mod((1 + y) * Inv(1 - y))));
        }

        public static byte[] Ed25519Sign(byte[] edsd, byte[] data)
        {
            var signature = new byte[Ed25519.SignatureSize];
            // The whole data array is signed, with its length taken from the array.
            Ed25519.Sign(edsd, 0, data, 0, data.Length, signature, 0);
            return signature;
        }

        public static bool Ed25519Verify(byte[] edpk, byte[] data, byte[] signature)
        {
            // A null signature or one of the wrong length returns false before BouncyCastle is
            // called.
            return signature != null && signature.Length == Ed25519.SignatureSize && Ed25519.Verify(signature, 0, edpk, 0, data, 0, data.Length);
        }

        /// <summary>
        /// XEdDSA signature (Signal specification) with an X25519 secret key.
        /// </summary>
        public static byte[] XEd25519Sign(byte[] xsk, byte[] data, SecureRandom secureRandom)
        {
            // Clamping works on a copy, so the caller's key bytes stay as given.
            var k = (byte[])xsk.Clone();
            Clamp(k);
            var kScalar = FromLE(k, false);

            // calculate_key_pair: A with sign bit 0, a negated when needed
            var e = Multiply(BASE, kScalar);
            var publicKey = Encode(e);
            var a = (e[0] & 1) == 1 ? Mod(-kScalar, Q) : Mod(kScalar, Q);
            publicKey[31] &= 0x7F;

            // 64 fresh random bytes Z make the nonce r differ for every signature, even with the
            // same key and message.
            var z = new byte[64];
            secureRandom.NextBytes(z);
            // The bytes 0xFE followed by 31 × 0xFF are 2^256 - 2 in little-endian, which XEdDSA
            // prepends for hash1.
            var prefix = new byte[32];
            prefix[0] = 0xFE;
            for (int i = 1; i < 32; ++i)
            {
                prefix[i] = 0xFF;
            }

            // r = SHA-512(prefix || a || M || Z) mod Q, with a written as 32 little-endian bytes.
            var r = Mod(FromLE(Sha512(prefix, ToLE(a), data, z), false), Q);
            var rEncoded = Encode(Multiply(BASE, r));
            // h = SHA-512(R || A || M) mod Q is the challenge that Ed25519 verification
            // recomputes, so the result checks as an ordinary Ed25519 signature under the sign-0
            // key.
            var h = Mod(FromLE(Sha512(rEncoded, publicKey, data), false), Q);
            // s = r + h·a mod Q; the signature is R followed by s, 32 bytes each.
            var s = Mod(r + h * a, Q);

            var signature = new byte[64];
            Array.Copy(rEncoded, 0, signature, 0, 32);
            Array.Copy(ToLE(s), 0, signature, 32, 32);
            return signature;
        }

        /// <summary>
        /// Verifies an XEdDSA signature with an X25519 public key.
        /// </summary>
        public static bool XEd25519Verify(byte[] xpk, byte[] data, byte[] signature)
        {
            // y = (u - 1) / (u + 1), sign bit 0
            var u = Mod(FromLE(xpk, true));
            // u = P - 1 makes u + 1 zero mod P, so no Edwards y exists and the signature is
            // rejected.
            if (u == P - 1)
            {
                return false;
            }
            // y = (u - 1)/(u + 1) is encoded with sign bit 0, as XEd25519Sign produces it; for
            // example, u = 9 gives y = 8/10 = 4/5, the base point.
            var edpk = ToLE(Mod((u - 1) * Inv(u + 1)));
            return Ed25519Verify(edpk, data, signature);
        }

        private static void Clamp(byte[] scalar)
        {
            // Clearing the low three bits makes the scalar a multiple of the cofactor 8; bit 255
            // is then cleared and bit 254 set.
            scalar[0] &= 0xF8;
            scalar[31] &= 0x7F;
            scalar[31] |= 0x40;
        }

        /// <summary>
        /// The parts are hashed in order as one concatenated input, and a null part throws on its
        /// Length.
        /// </summary>
        private static byte[] Sha512(params byte[][] parts)
        {
            var digest = new Sha512Digest();
            foreach (var part in parts)
            {
                digest.BlockUpdate(part, 0, part.Length);
            }
            var result = new byte[digest.GetDigestSize()];
            digest.DoFinal(result, 0);
            return result;
        }

        private static BigInteger Mod(BigInteger value, BigInteger modulus)
        {
            // BigInteger % keeps the sign of the dividend, so a negative remainder is moved up
            // into [0, modulus); for example, -3 mod 19 gives -3, then 16.
            var result = value % modulus;
            return result.Sign < 0 ? result + modulus : result;
        }

        private static BigInteger Mod(BigInteger value)
        {
            return Mod(value, P);
        }

        private static BigInteger Inv(BigInteger value)
        {
            // Fermat inverse, value^(P-2) mod P; zero yields 0.
            return BigInteger.ModPow(Mod(value), P - 2, P);
        }

        private static BigInteger FromLE(byte[] data, bool clearTopBit)
        {
            // Works on a copy, so clearing the top bit leaves the caller's array as given; the
            // bytes are read as unsigned little-endian.
            var copy = (byte[])data.Clone();
            if (clearTopBit)
            {
                copy[copy.Length - 1] &= 0x7F;
            }
            return new BigInteger(copy, true, false);
        }

        private static byte[] ToLE(BigInteger value)
        {
            var result = new byte[32];
            // Unsigned little-endian bytes are padded with zeros to 32; values reduced below P or
            // Q fit within that length.
            var bytes = value.ToByteArray(true, false);
            Array.Copy(bytes, result, Math.Min(bytes.Length, 32));
            return result;
        }

        // x from y and the sign of x: x^2 = (y^2 - 1) / (d y^2 + 1)
        private static BigInteger[] RecoverPoint(BigInteger y, int sign)
        {
            var xx = Mod((y * y - 1) * Inv(D * y * y + 1));
            // The candidate root is xx^((P+3)/8); if its square is not xx, it is off by a factor
            // of sqrt(-1).
            var x = BigInteger.ModPow(xx, (P + 3) / 8, P);
            if (Mod(x * x - xx) != 0)
            {
                x = Mod(x * SQRT_M1);
            }
            // Chooses between x and P - x by parity, since for nonzero x the two have different
            // low bits.
            if ((int)(x & 1) != sign)
            {
                x = P - x;
            }
            return new[] { x, y };
        }

        private static BigInteger[] Add(BigInteger[] p1, BigInteger[] p2)
        {
            // Affine twisted Edwards addition with a = -1 and t = d·x1·x2·y1·y2; the same formula
            // also serves for doubling.
            var t = Mod(D * p1[0] * p2[0] * p1[1] * p2[1]);
            var x = Mod((p1[0] * p2[1] + p1[1] * p2[0]) * Inv(1 + t));
            var y = Mod((p1[1] * p2[1] + p1[0] * p2[0]) * Inv(1 - t));
            return new[] { x, y };
        }

        private static BigInteger[] Multiply(BigInteger[] point, BigInteger scalar)
        {
            // Starts from the neutral point (0, 1) and doubles for each bit from the top, adding
            // the point on each set bit; scalar 5 (101b) gives P, then 2P, then 4P + P = 5P, and
            // scalar 0 returns the neutral point.
            var result = new[] { BigInteger.Zero, BigInteger.One };
            for (int i = (int)scalar.GetBitLength() - 1; i >= 0; --i)
            {
                result = Add(result, result);
                if (!(scalar >> i).IsEven)
                {
                    result = Add(result, point);
                }
            }
            return result;
        }

        private static byte[] Encode(BigInteger[] point)
        {
            // The encoding is y in little-endian, with bit 255 holding the low bit of x.
            var result = ToLE(point[1]);
            result[31] |= (byte)((int)(point[0] & 1) << 7);
            return result;
        }
    }
}
