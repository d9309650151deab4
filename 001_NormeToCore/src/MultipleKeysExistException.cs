/*
 * A plain exception type whose constructors only forward an optional message and inner exception
 * to Exception.
 */
using System;

namespace NormeTo.Core
{
	public class MultipleKeysExistException : Exception
	{
		public MultipleKeysExistException ()
		{
		}

		public MultipleKeysExistException (String message)
			: base(message)
		{
		}

		public MultipleKeysExistException (String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
