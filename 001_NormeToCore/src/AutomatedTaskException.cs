/*
 * Declares a plain Exception subclass whose three constructors pass an optional message and inner
 * exception straight to Exception.
 */
using System;

namespace NormeTo.Core
{
	public class AutomatedTaskException :
		Exception
	{
		#region Constructors

		public AutomatedTaskException ()
		{
		}

		public AutomatedTaskException (string message) : base (message)
		{
		}

		public AutomatedTaskException (string message, Exception innerException) : base (message, innerException)
		{
		}

		#endregion
	}
}
