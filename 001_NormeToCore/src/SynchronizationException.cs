/*
 * Exception for synchronization failures that carries a list of underlying errors alongside the
 * usual single inner exception; each constructor fills that list.
 */
namespace NormeTo.Core
{
    using System;
    using System.Collections.Generic;

    public class SynchronizationException : Exception
    {
        public SynchronizationException()
        {
            // Empty list, so InnerExceptions is not null here.
            this.InnerExceptions = new List<Exception>();
        }

        public SynchronizationException(String message)
            : base(message)
        {
            this.InnerExceptions = new List<Exception>();
        }

        public SynchronizationException(String message, Exception innerException)
            : base(message, innerException)
        {
            // Wraps the single cause in a one-item list; a null innerException still yields a list
            // holding null.
            var exceptions = new List<Exception>();
            exceptions.Add(innerException);
            this.InnerExceptions = exceptions;
        }

        public SynchronizationException(String message, IList<Exception> innerExceptions)
            : base(message)
        {
            // Stores the caller's list as given, without copying; null stays null.
            this.InnerExceptions = innerExceptions;
        }

        private IList<Exception> innerExceptions;
        public IList<Exception> InnerExceptions
        {
            get
            {
                return this.innerExceptions;
            }

            private set
            {
                this.innerExceptions = value;
            }
        }
    }
}
