using System;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Computes the Adler-32 sum as two 16-bit halves: a is 1 plus the byte sum, b is the sum of
    /// the running a values, both mod BASE.
    /// </summary>
    internal static class Adler32
    {
        private const int BASE = 65521; //the largest prime smaller than 65536  
        private const int NMAX = 5552;  //the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1

        /// <summary>
        /// Calculates the ADLER-32 checksum for given input data. This method
        /// is a copy of the method "Checksum.UpdateByteInternal" of Bouncy Castle
        /// see http://www.bouncycastle.org/viewcvs/viewcvs.cgi/java/org/bouncycastle/util/zip/Adler32.java for reference
        /// </summary>
        /// <param name="adler">Initialisation value for the checksum (previous sum). If new stream, adler must be 1</param>
        /// <param name="buf">Input data to build the checksum with. Must not be null</param>
        /// <param name="index">Index to start the processing at</param>
        /// <param name="len">Count of bytes to use for build the sum</param>
        /// <returns>The updated checksum</returns>
        internal static long Calc(long adler, byte[] buf, int index, int len)
        {
            // A null buffer returns the start value 1 and drops any previous sum passed in adler.
            if (buf == null)
                return 1L;

            // Split the previous sum so a stream can be fed in several calls: a in the low 16
            // bits, b in the high 16 bits.
            var a = adler & 0xFFFFL;
            var b = (adler >> 16) & 0xFFFFL;

            while (len > 0)
            {
                // Reduce at least every NMAX bytes so b stays within the 32-bit bound given for
                // NMAX.
                var k = len < NMAX ? len : NMAX;
                len -= k;
                while (k >= 16)
                {
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    a += (buf[index++] & 0xFF);
                    b += a;
                    k -= 16;
                }
                // Needed because the do-while decrements before testing; entered with k == 0 it
                // would keep reading past the chunk.
                if (k != 0)
                {
                    do
                    {
                        a += (buf[index++] & 0xFF);
                        b += a;
                    } while (--k != 0);
                }

                a %= BASE;
                b %= BASE;
            }
            // Example: the single byte 0x61 (97) from adler 1 gives a = 98 and b = 98, so
            // 0x00620062; an empty buffer returns 1.
            return ((b << 16) | a);
        }
    }
}
