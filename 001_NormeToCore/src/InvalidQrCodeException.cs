/*
 * Plain exception type for invalid QR codes; its three constructors pass an optional message and
 * inner exception straight to Exception with nothing added.
 */
using System;

namespace NormeTo.Core {
    public class InvalidQrCodeException : Exception {
        public InvalidQrCodeException() {
        }

        public InvalidQrCodeException(string message) : base(message) {
        }

        public InvalidQrCodeException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}
