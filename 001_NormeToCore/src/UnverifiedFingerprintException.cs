/*
 * Carries the fingerprint that failed verification alongside the usual message and inner
 * exception, so a handler that catches it can read the offending value; every constructor requires
 * that fingerprint.
 */
using System;

namespace NormeTo.Core {
	// This exception is thrown when the backend's fingerprint could not be verified
	public class UnverifiedFingerprintException : Exception {
        string _fingerprint;

        public UnverifiedFingerprintException(string fingerprint) {
            Fingerprint = fingerprint;
        }

        public UnverifiedFingerprintException(string fingerprint, string message) : base(message) {
            Fingerprint = fingerprint;
        }

        public UnverifiedFingerprintException(string fingerprint, string message, Exception innerException) : base(message, innerException) {
            Fingerprint = fingerprint;
        }

        public string Fingerprint {
            get { return _fingerprint; }
            // The private setter means only the constructors assign the fingerprint, so it cannot
            // change after the exception is created.
            private set { _fingerprint = value; }
        }
    }
}
