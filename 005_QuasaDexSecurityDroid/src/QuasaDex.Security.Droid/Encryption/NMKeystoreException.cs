/*
 * Base exception for keystore failures; the key-not-valid exception derives from it.
 */
using System;

namespace QuasaDex.Security.Droid.Encryption
{
	public class NMKeystoreException : Exception
	{
		public NMKeystoreException(string message) : base(message)
		{
		}

		public NMKeystoreException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
