/*
 * Exception type with the three usual constructors, each passing its arguments straight to
 * System.Exception, so it adds no fields or behaviour of its own.
 */
using System;

namespace NormeTo.Core
{
    public class TelephoneBankingInitialisationFailedException : Exception
    {
        public TelephoneBankingInitialisationFailedException() : base()
        {
        }

        public TelephoneBankingInitialisationFailedException(string message)
            : base(message)
        {
        }

        public TelephoneBankingInitialisationFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
