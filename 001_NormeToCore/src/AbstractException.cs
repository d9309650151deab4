/*
 * Abstract base exception that adds a HasExternalCause flag to System.Exception. Each constructor
 * passes its message and inner exception to the matching base constructor and stores the flag,
 * which defaults to false.
 */
namespace NormeTo.Core
{
    public abstract class AbstractException : System.Exception
    {
        private bool hasExternalCause;

        public AbstractException(bool hasExternalCause = false)
        {
            HasExternalCause = hasExternalCause;
        }

        public AbstractException(string message, bool hasExternalCause = false)
            : base(message)
        {
            HasExternalCause = hasExternalCause;
        }

        public AbstractException(string message, System.Exception innerException, bool hasExternalCause = false)
            : base(message, innerException)
        {
            HasExternalCause = hasExternalCause;
        }

        /// <summary>
        /// Anyone can read the flag, but the protected setter means only derived types can change
        /// it after construction.
        /// </summary>
        public bool HasExternalCause
        {
            get { return hasExternalCause; }
            protected set { hasExternalCause = value; }
        }
    }
}
