/*
 * Exception for unexpected backend failures that can carry, besides the message and inner
 * exception, a backend log and a separate message for the user; these two properties are set only
 * by the constructors that take them and stay null otherwise.
 */
using System;

namespace NormeTo.Core
{
    public class UnexpectedBackendException : Exception
    {
        public UnexpectedBackendException() { }

        public UnexpectedBackendException(string message) : base(message) { }

        public UnexpectedBackendException(string message, Exception innerException) : base(message, innerException) { }

        public UnexpectedBackendException(string message, string backendLog, Exception innerException = null) : base(message, innerException)
        {
            BackendLog = backendLog;
        }

        public UnexpectedBackendException(string message, string messageForUser, string backendLog, Exception innerException = null) : base(message, innerException)
        {
            BackendLog = backendLog;
            MessageForUser = messageForUser;
        }

        public string BackendLog { get; private set; }
        public string MessageForUser { get; private set; }
    }
}
