/*
 * Defines an exception type derived from NMKeychainAccessException; its three constructors add no
 * state and pass their arguments unchanged to the base.
 */
using System;

using QuasaDex.Security.Core.Keychain;

namespace NormeTo.Core
{
	public class NMKeychainValueDecryptionNotPossibleException : NMKeychainAccessException
	{
		public NMKeychainValueDecryptionNotPossibleException () : base ()
		{
		}

		public NMKeychainValueDecryptionNotPossibleException(string message) : base(message)
		{
		}

		public NMKeychainValueDecryptionNotPossibleException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
