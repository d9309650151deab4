using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Contains the ZLIB/deflate implementation of the compression algorithm
    /// </summary>
    internal class CompressionAlgorithmZlib : ICompressionAlgorithm
    {
        /// <summary>
        /// Compress input data with deflate method and add a ZLIB header and footer with an Adler32 checksum as defined in RFC 1950
        /// </summary>
        /// <param name="data">Input data to compress; MUST not be null</param>
        /// <returns>A byte array with the compressed data and 2 bytes header and 4 bytes footer</returns>
        public byte[] Compress(byte[] data)
        {
            // See https://tools.ietf.org/html/rfc1950 for structure of a ZLIB stream

            MemoryStream targetStream = new MemoryStream();

            // Zlib Compression Method (CM) = 8, Compression Info (CINFO) = 7 => CMF = 0x78
            targetStream.WriteByte(0x78);
            // ZLIB FLags (FLG) = 0xda [maximum compression, no preset dictionary, FCHECK value]
            targetStream.WriteByte(0xda);

            // write the deflated input data to output stream
            using (var deflateStream = new DeflateStream(targetStream, CompressionLevel.Optimal, true))
            {
                // The deflate stream must be disposed before the footer is written, so that its
                // last block lands ahead of the checksum. leaveOpen keeps targetStream usable
                // afterwards.
                deflateStream.Write(data, 0, data.Length);
            }

            // calculate the adler checksum, convert result to big endian and write to output
            byte[] checksum = ByteUtilsEx.ToBytesBE(Adler32.Calc(1, data, 0, data.Length));
            // In the big-endian form of the long checksum, bytes 4 to 7 hold its low 32 bits,
            // which RFC 1950 stores as the 4-byte footer.
            targetStream.Write(checksum, 4, 4);

            return targetStream.ToArray();
        }

        /// <summary>
        /// De-Compress input data that was compressed with deflate method including the ZLIB header and footer with an Adler32 checksum as defined in RFC 1950
        /// </summary>
        /// <param name="data">Input data to de-compress; MUST not be null</param>
        /// <returns>A byte array with the decompressed data without the 2 bytes header and 4 bytes footer</returns>
        public byte[] Decompress(byte[] data)
        {
            // See https://tools.ietf.org/html/rfc1950 for structure of a ZLIB stream

            // check data length, we need at least 6 bytes ( 2 -> header, 4 -> checksum/footer, >0 -> data)
            if (data.Length < 6)
            {
                throw new CryptoException("Failed to decompress data: Invalid FCHECK.");
            }

            // check FCHECK
            if ((((data[0] << 8) | data[1]) % 31) != 0)
            {
                // The header, read as a big-endian 16-bit value, must divide by 31. The 0x78 0xDA
                // written by Compress gives 30938 = 31 × 998.
                throw new CryptoException("Failed to decompress data: Invalid FCHECK.");
            }

            // check compression method: bits 0-3 of first byte must be 8 to indicate deflate compression
            if ((data[0] & 0xf) != 8)
            {
                throw new CryptoException("Failed to decompress data: This implementation only supports the 'deflate' compression method.");
            }

            // check preset dictionary: bit 5 of second byte is FDICT and defines the use of a preset dictionary
            if ((data[1] & 0x20) != 0)
            {
                throw new CryptoException("Failed to decompress data: This implementation does not support preset dictionaries.");
            }

            // wrap input data in a stream adjusting the offset to skip header
            var ms = new MemoryStream(data, 2, data.Length - 6);

            // de-compress input stream
            var ds = new MemoryStream();
            // The stream given to DeflateStream skips the 2-byte header and leaves out the 4-byte
            // footer, so it sees only raw deflate data.
            using (DeflateStream decompressionStream = new DeflateStream(ms, CompressionMode.Decompress))
            {
                decompressionStream.CopyTo(ds);
            }
            // The footer sums the uncompressed bytes, so it can only be checked after the whole
            // input is inflated.
            byte[] decompressedData = ds.ToArray();

            // verify checksum, 4 bytes footer
            if (Adler32.Calc(1, decompressedData, 0, decompressedData.Length) !=
                ByteUtilsEx.UIntFromBytesBE(data, data.Length - 4))
            {
                // Compress and Decompress both start the sum at 1, as RFC 1950 requires, so the
                // footers match for the same data.
                throw new CryptoException("Failed to decompress data: Invalid checksum.");
            }

            return decompressedData;
        }
    }
}
