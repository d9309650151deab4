namespace SecureMessaging.Crypto
{
    /// <summary>
    /// The implementation of one <see cref="CompressionMethod"/>.
    /// </summary>
    internal interface ICompressionAlgorithm
    {
        /// <summary>
        /// Decompress has to turn the output of Compress back into the original bytes.
        /// </summary>
        byte[] Compress(byte[] data);

        byte[] Decompress(byte[] data);
    }
}
