/*
 * Credentials exception built on AbstractException; each constructor passes its message, inner
 * exception and external-cause flag (false by default) straight to the base.
 */
namespace NormeTo.Core
{
    public class InvalidCredentialsException : AbstractException
    {
        public InvalidCredentialsException(bool hasExternalCause = false)
            : base(hasExternalCause) {}

        public InvalidCredentialsException(string message, bool hasExternalCause = false)
            : base(message, hasExternalCause) {}

        public InvalidCredentialsException(string message, System.Exception innerException, bool hasExternalCause = false) 
            : base(message, innerException, hasExternalCause) {}
    }
}
