/*
 * A plain exception type whose constructors only forward an optional message and inner exception
 * to Exception.
 */
using System;

namespace NormeTo.Core
{
	public class KeyNotDecryptedException : Exception
	{
		public KeyNotDecryptedException ()
		{
		}

		public KeyNotDecryptedException (String message)
			: base(message)
		{
		}

		public KeyNotDecryptedException (String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
