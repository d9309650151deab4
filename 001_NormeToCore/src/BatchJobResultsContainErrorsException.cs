/*
 * Carries the result of a batch job whose results include errors, so a caller that catches it can
 * still reach the items judged valid along with a list of integer status codes. The three
 * constructors store both lists the same way and differ only in the message and inner exception
 * passed to Exception.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;

	public class BatchJobResultsContainErrorsException : Exception
	{
		public BatchJobResultsContainErrorsException(IList<IBatchJobResultItem> validResultItems, IList<int> statusCodes)
		{
			this.ValidResultItems = validResultItems;
			this.StatusCodes = statusCodes;
		}

		public BatchJobResultsContainErrorsException(IList<IBatchJobResultItem> validResultItems, IList<int> statusCodes, string message) : base(message)
		{
			this.ValidResultItems = validResultItems;
			this.StatusCodes = statusCodes;
		}

		public BatchJobResultsContainErrorsException(IList<IBatchJobResultItem> validResultItems, IList<int> statusCodes, string message, Exception innerException) : base(message, innerException)
		{
			this.ValidResultItems = validResultItems;
			this.StatusCodes = statusCodes;
		}

		/// <summary>
		/// Set only by the constructors to the list passed in, with no null check or copy made
		/// here.
		/// </summary>
		public IList<IBatchJobResultItem> ValidResultItems { get; private set; }

		public IList<int> StatusCodes { get; private set; }
	}
}
