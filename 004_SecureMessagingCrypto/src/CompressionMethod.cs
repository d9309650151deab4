namespace SecureMessaging.Crypto
{
    /// <summary>
    /// The compression methods of <see cref="CompressionProvider"/>.
    /// </summary>
    public enum CompressionMethod
    {
        /// <summary>No compression, the data is passed through.</summary>
        NONE,

        /// <summary>Deflate with ZLIB header and Adler32 footer (RFC 1950).</summary>
        ZLIB
    }
}
