/*
 * Signals a specific backend error for an Rdh bank contact being out of sync; each constructor
 * forwards its arguments unchanged to BackendErrorException, with hasExternalCause defaulting to
 * true.
 */
namespace NormeTo.Core
{
	public class RdhBankContactOutOfSyncException : BackendErrorException
	{
		public RdhBankContactOutOfSyncException(bool hasExternalCause = true) : base(hasExternalCause)
		{
		}

		public RdhBankContactOutOfSyncException(string message, bool hasExternalCause = true) : base(message, hasExternalCause)
		{
		}

		public RdhBankContactOutOfSyncException(string message, System.Exception innerException, bool hasExternalCause = true) : base(message, innerException, hasExternalCause)
		{
		}
	}
}
