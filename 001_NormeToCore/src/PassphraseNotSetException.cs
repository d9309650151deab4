using System;

namespace NormeTo.Core {
    // This exception is thrown when passphrase was required
    // but is not available yet.
    public class PassphraseNotSetException : Exception {
        /// <summary>
        /// A handler catching AbstractException will not catch this, because it derives only from
        /// Exception.
        /// </summary>
        public PassphraseNotSetException() { }
        public PassphraseNotSetException(string message) : base(message) { }
        public PassphraseNotSetException(string message, Exception innerException) : base(message, innerException) { }
    }
}
