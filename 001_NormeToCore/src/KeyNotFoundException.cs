/*
 * A plain exception type; inside NormeTo.Core this name is found ahead of
 * System.Collections.Generic.KeyNotFoundException.
 */
using System;

namespace NormeTo.Core
{
	public class KeyNotFoundException : Exception
	{
		public KeyNotFoundException ()
		{
		}

		public KeyNotFoundException (String message)
			: base(message)
		{
		}

		public KeyNotFoundException (String message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
