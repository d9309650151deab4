using System;

namespace NormeTo.Core
{
	/// <summary>
	/// Thrown when more than one automated task attempts to use the same Bank Contact.
	/// </summary>
	public class ParallelUseOfBankContactException :
		Exception
	{
		#region Constructors

		/// <summary>
		/// Constructors only forward to Exception; no contact id or other data is stored.
		/// </summary>
		public ParallelUseOfBankContactException ()
		{
		}

		public ParallelUseOfBankContactException (string message) : base (message)
		{
		}

		public ParallelUseOfBankContactException (string message, Exception innerException) : base (message, innerException)
		{
		}

		#endregion
	}
}
