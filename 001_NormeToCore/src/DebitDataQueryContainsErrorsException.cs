/*
 * Carries the result of a debit data query that reported errors: the items that were still valid,
 * and the status codes. Both constructors store the lists exactly as passed, without copying or
 * null checks. The private setters keep the values fixed after construction.
 */
using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
	/// <summary>
	/// This exception is thrown if the execution of a debit data query contains errors.
	/// </summary>
	public class DebitDataQueryContainsErrorsException: Exception
	{
        public IList<DebitData> ValidResultItems { get; private set; }

		public IList<int> StatusCodes { get; private set; }

	    public DebitDataQueryContainsErrorsException(IList<DebitData> validResultItems, IList<int> statusCodes, string message)
            : base (message)
		{
			ValidResultItems = validResultItems;
			StatusCodes = statusCodes;
		}

        public DebitDataQueryContainsErrorsException(IList<DebitData> validResultItems, IList<int> statusCodes, string message, Exception innerException)
            : base(message, innerException)
        {
            ValidResultItems = validResultItems;
			StatusCodes = statusCodes;
        }
	}
}
