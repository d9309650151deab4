/*
 * A plain exception type whose constructors only forward an optional message and inner exception
 * to Exception.
 */
using System;

namespace NormeTo.Core
{
	public class KeyAlreadyExistsException : Exception
	{
		public KeyAlreadyExistsException ()
		{
		}

		public KeyAlreadyExistsException (String message)
			: base(message)
		{
		}

		public KeyAlreadyExistsException (String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
