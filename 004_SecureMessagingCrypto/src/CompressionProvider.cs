namespace SecureMessaging.Crypto
{
    /// <summary>
    /// Main Class to provide de-/compression or the given data, see <see cref="CompressionMethod"/> for more details.
    /// </summary>
    public static class CompressionProvider
    {
        // Default compression method preference
        public const CompressionMethod DEFAULT_COMPRESSION_METHOD = CompressionMethod.ZLIB;

        /// <summary>
        /// Main method to compress data
        /// </summary>
        /// <param name="data">Input data to compress, must not be null. If compressionMethod is not given, <see cref="DEFAULT_COMPRESSION_METHOD"/> is used to compress input data</param>
        /// <param name="compressionMethod">Compression method. If null is given, <see cref="DEFAULT_COMPRESSION_METHOD"/> is used</param>
        /// <returns>A byte array with the compressed input data, NOT null</returns>
        public static byte[] Compress(byte[] data, CompressionMethod? compressionMethod)
        {
            // check input data
            if (data == null)
            {
                throw new CryptoException("Failed to compress data: Input data is null.");
            }

            // use default compression method if null is given
            if (compressionMethod == null)
            {
                // Both Compress and Decompress fall back to the same default, so data compressed
                // with null decompresses with null.
                compressionMethod = DEFAULT_COMPRESSION_METHOD;
            }

            // do nothing if NONE is selected
            if (compressionMethod == CompressionMethod.NONE)
            {
                // The same array instance is returned, not a copy, so changes to the result also
                // change the caller's input.
                return data;
            }

            // compressionMethod is never null here because of the defaulting above, and NONE has
            // already returned.
            return GetAlgorithmByMethod(compressionMethod.Value).Compress(data);
        }

        /// <summary>
        /// Main method to decompress the given data with the give method
        /// </summary>
        /// <param name="data">Input data to decompress must not be null. If compressionMethod is not given, <see cref="DEFAULT_COMPRESSION_METHOD"/> is used to decompress input data</param>
        /// <param name="compressionMethod">Compression method. If null is given, <see cref="DEFAULT_COMPRESSION_METHOD"/> is used</param>
        /// <returns>A byte array with the decompressed input data, NOT null</returns>
        public static byte[] Decompress(byte[] data, CompressionMethod? compressionMethod)
        {
            // check input data
            if (data == null)
            {
                throw new CryptoException("Failed to decompress data: Input data is null.");
            }

            // use default compression method if null is given
            if (compressionMethod == null)
            {
                compressionMethod = DEFAULT_COMPRESSION_METHOD;
            }

            // do nothing if NONE is selected
            if (compressionMethod == CompressionMethod.NONE)
            {
                // As in Compress, the input array itself is returned unchanged.
                return data;
            }

            return GetAlgorithmByMethod(compressionMethod.Value).Decompress(data);
        }

        /// <summary>
        /// Internal method to get the algorithm implementation for the given compression method
        /// </summary>
        /// <param name="compressionMethod">The compression method</param>
        /// <returns>The algorithm implementation for the given method</returns>
        private static ICompressionAlgorithm GetAlgorithmByMethod(CompressionMethod compressionMethod)
        {
            switch (compressionMethod)
            {
                // Any value other than ZLIB ends here, including integers cast to
                // CompressionMethod. NONE never reaches this switch from the public methods.
                default:
                    throw new CryptoException("Failed to de-/compress data: Unknown compression method.");
                case CompressionMethod.ZLIB:
                    // A new instance is created per call. CompressionAlgorithmZlib has no fields,
                    // so no state carries over between calls.
                    return new CompressionAlgorithmZlib();
            }
        }
    }
}
