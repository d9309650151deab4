namespace SecureMessaging.Crypto
{
    /// <summary>
    /// The configuration parameters for implementations of cryptographic algorithms
    /// </summary>
    public static class CryptoConfig
    {
        /// <summary>
        /// The number of iterations for the Argon2i KDF. 
        /// The default value of 10 provides a slow function with respect to self-protection
        /// against hash dictionary attacks.
        /// For fast computers we use 3. 
        /// </summary>
        public static int PkdfArgon2iIterations { get; set; } = 10;

        /// <summary>
        /// The memory factor parameter for Argon2i. The actual memory size is 2^(this value) bytes.
        /// It it incremented by 1, the memory consumption is effectively doubled.
        /// The default value of 14 provides a slow function with respect to self-protection
        /// against hash dictionary attacks but requires quite much memory (16 MiB).
        /// For fast computers that require less memory use 10.
        /// </summary>
        public static int PkdfArgon2iMemoryFactor { get; set; } = 14;

        /// <summary>
        /// The parallelization factor for Argon2i. 
        /// The default value of 1 is fine for single-threaded implementations.
        /// </summary>
        public static int PkdfArgon2iParallelizationFactor { get; set; } = 1;

        /// <summary>
        /// The cost factor for the BCrypt password key derivation function.
        /// The default value of 12 provides a slow function with respect to self-protection
        /// against hash dictionary attacks.
        /// For faster computers use 10.
        /// </summary>
        public static int PkdfBCryptCostFactor { get; set; } = 12;

        /// <summary>
        /// The number if iterations for the default PKDF which is PBKDF2.
        /// The default value of 250,000 provides a slow function with respect to self-protection
        /// against hash dictionary attacks for normal computers. For faster computers use double that value.
        /// </summary>
        public static int PkdfPBKDF2Iterations { get; set; } = 250000;

        /// <summary>
        /// The cost factor for the SCrypt password key derivation function.
        /// The default value of 2^16 provides a slow function with respect to self-protection
        /// against hash dictionary attacks.
        /// For faster computers with less memory you can use 2^12.
        /// </summary>
        public static int PkdfSCryptCostFactor { get; set; } = 0x10000;

        /// <summary>
        /// The block size for the SCrypt password key derivation function.
        /// The default value of 8 is fine for single-threaded implementations.
        /// </summary>
        public static int PkdfSCryptBlockSize { get; set; } = 8;

        /// <summary>
        /// The parallelization factor for the SCrypt password key derivation function.
        /// The default value of 1 is fine for single-threaded implementations.
        /// </summary>
        public static int PkdfSCryptParallelizationFactor { get; set; } = 1;

        /// <summary>
        /// The output length of the key for the SCrypt password key derivation function.
        /// The default value of 32 bytes is fine for symmetric block ciphers.
        /// </summary>
        public static int PkdfSCryptOutputLength { get; set; } = 32;

        /// <summary>
        /// The default identifier for the algorithm to use for password key derivation.
        /// The default value is "SCRYPT".
        /// </summary>
        public static string PKDFCryptoDefaultAlgorithmId = "SCRYPT";

        /// <summary>
        /// The default identifier for the algorithm to use for symmetric encryption.
        /// The default value is "AESGCM".
        /// </summary>
        public static string SymmetricCryptoDefaultAlgorithmId = "AESGCM";

        /// <summary>
        /// The default identifier for the key derivation function to use for password based encryption.
        /// The default value is "SCRYPT".
        /// </summary>
        public static string PBECryptoDefaultKDFAlgorithmId = "SCRYPT";

        /// <summary>
        /// The default identifier for the encryption function to use for password based encryption.
        /// The default value is "AESGCM".
        /// </summary>
        public static string PBECryptoDefaultEncryptionAlgorithmId = "AESGCM";

        /// <summary>
        /// The default key length in bits for any symmetric algorithm used for password based security.
        /// The default value is 256.
        /// </summary>
        public static int PBECryptoDefaultKeyLength = 256;
    }
}
