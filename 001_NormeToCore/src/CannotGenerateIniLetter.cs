using System;

namespace NormeTo.Core {
    // This exception is thrown when the ini-letter cannot be generated due to an invalid RSA key size.
    public class CannotGenerateIniLetterException : Exception {
        /// <summary>
        /// This derives from Exception, not AbstractException, so it carries no hasExternalCause
        /// flag.
        /// </summary>
        public CannotGenerateIniLetterException() { }
        public CannotGenerateIniLetterException(string message) : base(message) { }
        public CannotGenerateIniLetterException(string message, Exception innerException) : base(message, innerException) { }
    }
}
