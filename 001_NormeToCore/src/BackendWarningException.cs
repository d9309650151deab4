/*
 * Exception type for backend warnings; each constructor forwards its message, inner exception and
 * hasExternalCause flag, which defaults to true, to AbstractException, matching
 * BackendErrorException's constructors.
 */
using System;

namespace NormeTo.Core {
	public class BackendWarningException : AbstractException {
	    public BackendWarningException(bool hasExternalCause = true) : base(hasExternalCause) {}
	    public BackendWarningException(string message, bool hasExternalCause = true) : base(message, hasExternalCause) { }
	    public BackendWarningException(string message, Exception innerException, bool hasExternalCause = true)
	        : base(message, innerException, hasExternalCause) { }
	}
}
