/*
 * Exception type adding nothing to System.Exception; its constructors pass message and inner
 * exception along.
 */
using System;

namespace NormeTo.Core
{
    public class EncryptionException : Exception
    {
        public EncryptionException() {}

        public EncryptionException(string message) : base(message) {}

        public EncryptionException(string message, Exception innerException) : base(message, innerException) {}
    }
}
