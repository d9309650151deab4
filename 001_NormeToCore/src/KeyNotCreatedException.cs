/*
 * A plain exception type whose constructors only pass an optional message and inner exception to
 * Exception.
 */
using System;

namespace NormeTo.Core
{
	public class KeyNotCreatedException : Exception
	{
		public KeyNotCreatedException ()
		{
		}

		public KeyNotCreatedException (String message)
			: base(message)
		{
		}

		public KeyNotCreatedException (String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
