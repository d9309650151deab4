/*
 * Exception type with no state of its own; its constructors pass an optional message and inner
 * exception to System.Exception.
 */
using System;

namespace NormeTo.Core
{
    public class DecryptionException : Exception
    {
        public DecryptionException()
        {
        }

        public DecryptionException(string message)
            : base(message)
        {
        }

        public DecryptionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
