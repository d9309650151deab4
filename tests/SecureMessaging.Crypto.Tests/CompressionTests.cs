/*
 * Checks the zlib compression helper. It round-trips its own output. Its output can be read by
 * .NET's ZLibStream, and ZLibStream's output can be read by it. The footer is the Adler-32 of the
 * data, a changed footer is refused, and NONE returns the input.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace SecureMessaging.Crypto.Tests
{
    public class CompressionTests
    {
        /// <summary>
        /// The 24-character phrase is repeated 50 times to make 1200 repetitive bytes, which is
        /// sure to compress smaller.
        /// </summary>
        private static readonly byte[] Text = Hex.Ascii(string.Concat(Enumerable.Repeat("NormeTo secure message. ", 50)));

        [Fact]
        public void ZlibRoundTripsAndInteroperatesWithZLibStream()
        {
            // A null method gives output that ZLibStream can read, so it is zlib.
            var compressed = CompressionProvider.Compress(Text, null);

            Assert.True(compressed.Length < Text.Length);
            Assert.Equal(Text, CompressionProvider.Decompress(compressed, CompressionMethod.ZLIB));

            using (var stream = new ZLibStream(new MemoryStream(compressed), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                stream.CopyTo(output);
                Assert.Equal(Text, output.ToArray());
            }

            var foreign = new MemoryStream();
            // Disposing the stream writes the final block and the checksum. leaveOpen keeps the
            // buffer usable afterwards.
            using (var stream = new ZLibStream(foreign, CompressionLevel.Optimal, true))
            {
                stream.Write(Text, 0, Text.Length);
            }
            Assert.Equal(Text, CompressionProvider.Decompress(foreign.ToArray(), null));
        }

        [Fact]
        public void ZlibFooterIsAdler32OfTheData()
        {
            // Adler-32 of "Wikipedia" is 0x11E60398
            var compressed = CompressionProvider.Compress(Hex.Ascii("Wikipedia"), CompressionMethod.ZLIB);

            // The last 4 bytes of a zlib stream hold the Adler-32 of the uncompressed data,
            // big-endian.
            Assert.Equal("11e60398", Hex.Of(compressed[^4..]));
        }

        [Fact]
        public void DecompressRefusesChangedChecksum()
        {
            var compressed = CompressionProvider.Compress(Text, CompressionMethod.ZLIB);
            // This flips the lowest bit of the checksum's last byte.
            compressed[^1] ^= 1;

            Assert.Throws<CryptoException>(() => CompressionProvider.Decompress(compressed, CompressionMethod.ZLIB));
        }

        [Fact]
        public void NoneReturnsTheInput()
        {
            // NONE hands back the same array, not a copy.
            Assert.Same(Text, CompressionProvider.Compress(Text, CompressionMethod.NONE));
        }
    }
}
