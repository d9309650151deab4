/*
 * Declares a simple Exception subclass with the three usual constructors, each forwarding its
 * message and inner exception unchanged to Exception.
 */
using System;

namespace NormeTo.Core
{
	public class InternetConnectionNotAvailableException :
		Exception
	{
		#region Constructors

		public InternetConnectionNotAvailableException ()
		{
		}

		public InternetConnectionNotAvailableException (string message) : base (message)
		{
		}

		public InternetConnectionNotAvailableException (string message, Exception innerException) : base (message, innerException)
		{
		}

		#endregion
	}
}
