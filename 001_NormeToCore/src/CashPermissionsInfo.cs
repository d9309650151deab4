using System.Collections.Generic;

namespace NormeTo.Core
{
	/// <summary>
	/// Encapsulates a list of ibans for which the customer has permission to pay into and out of, respectively.
	/// </summary>
    public class CashPermissionsInfo : IBatchJobResultItem
    {
		/// <summary>
		/// The lists are kept as passed in, not copied, so later changes by the caller show through
		/// here.
		/// </summary>
		public CashPermissionsInfo(List<string> payoutIbans, List<string> paymentIbans, int bankContactId)
		{
			BankContactId = bankContactId;
			PayoutIbans = payoutIbans;
			PaymentIbans = paymentIbans;
		}

		public int BankContactId { get; private set; }

		// ReSharper disable once InconsistentNaming
		public List<string> PayoutIbans { get; private set; }

		// ReSharper disable once InconsistentNaming
		public List<string> PaymentIbans { get; private set; }
    }
}
