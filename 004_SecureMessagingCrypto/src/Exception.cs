/*
 * CryptoException carries a message and an optional inner exception;
 * InvalidKeyOrCipherTextException derives from it, so catching CryptoException catches both.
 */
using System;

namespace SecureMessaging.Crypto
{
    public class CryptoException : Exception
    {
        public CryptoException(string message) : base(message) { }
        public CryptoException(string message, Exception exception) : base(message, exception) { }
    }

    public class InvalidKeyOrCipherTextException : CryptoException
    {
        public InvalidKeyOrCipherTextException(string message) : base(message) { }
        public InvalidKeyOrCipherTextException(string message, Exception exception) : base(message, exception) { }
    }
}
