/*
 * Declares an exception type whose three constructors pass their arguments unchanged to the base
 * Exception.
 */
using System;

namespace NormeTo.Core
{
    public class UnexpectedDatabaseException : Exception
    {

        public UnexpectedDatabaseException() : base()
        {
        }

        public UnexpectedDatabaseException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying cause available through InnerException.
        /// </summary>
        public UnexpectedDatabaseException(string message, Exception innerException) : base(message, innerException)
        {
        }


    }
}
