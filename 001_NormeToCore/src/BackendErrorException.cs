using System;

namespace NormeTo.Core {
    /// <summary>
    /// Indicates a critical error during the communication with the backend
    /// Can be caused by an external or internal error or by a transient network problem
    /// e. g. connection lost, broken connection, etc.
    /// </summary>
	public class BackendErrorException : AbstractException {
	    /// <summary>
	    /// Every overload defaults hasExternalCause to true, so an internal error is only marked as
	    /// such when false is passed.
	    /// </summary>
	    public BackendErrorException(bool hasExternalCause = true) : base (hasExternalCause) { }
	    public BackendErrorException(string message, bool hasExternalCause = true) : base(message, hasExternalCause) { }
	    public BackendErrorException(string message, Exception innerException, bool hasExternalCause = true) : base(message, innerException, hasExternalCause) { }
	}
}
