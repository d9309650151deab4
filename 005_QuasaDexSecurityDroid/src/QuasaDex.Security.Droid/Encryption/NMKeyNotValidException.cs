using System;

namespace QuasaDex.Security.Droid.Encryption
{
	/// <summary>
	/// Thrown when the keystore key is missing or has been invalidated, so that it has to be created anew.
	/// </summary>
	public class NMKeyNotValidException : NMKeystoreException
	{
		public NMKeyNotValidException(string message) : base(message)
		{
		}

		public NMKeyNotValidException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
