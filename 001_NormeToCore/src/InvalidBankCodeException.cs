/*
 * Exception for an invalid bank code, with the usual constructors forwarding message and inner
 * exception.
 */
using System;

namespace NormeTo.Core
{
	public class InvalidBankCodeException : Exception
	{
		public InvalidBankCodeException()
		{
		
		}

		public InvalidBankCodeException(string message) : base(message)
		{

		}

		public InvalidBankCodeException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}
}
