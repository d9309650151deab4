using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Extension methods for <see cref="BACAccount"/> objects.
	/// </summary>
	public static class BACAccountExtensionMethods
	{
		#region Constants

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used for order - HICCSS
		/// </summary>
		public const string BPDSegmentOrder = "HICCSS";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used for scheduled order - HICSES
		/// </summary>
		public const string BPDSegmentDateOrder = "HICSES";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used for standing order - HICDES
		/// </summary>
		public const string BPDSegmentStandingOrder = "HICDES";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used to send transfer - HKCUM
		/// </summary>
		public const string BPDSegmentTransfer = "HKCUM";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used to retrieve documents - HKKAU
		/// </summary>
		public const string BPDSegmentDocuments = "HKKAU";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used to change primary address - HKADR
		/// </summary>
		public const string BPDSegmentAddress = "HKADR";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used to retrieve SEPA B2B Direct Debit Mandates - HKDSB
		/// </summary>
		public const string BPDSegmentQueryDebit = "HKDSB";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used to reject SEPA B2B Direct Debits - HKDSW
		/// </summary>
		public const string BPDSegmentRejectDebit = "HKDSW";

		/// <summary>
		/// The segment used in a BPD to determine if an account can be used to send instant payment - HKIPZ
		/// </summary>
		public const string BPDSegmentSubmitInstantPayment = "HKIPZ";

		#endregion

		/// <summary>
		/// Determines if the account can be used for sending orders to.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used for order; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedForOrder(this BACAccount bacAccount)
		{
			// Each public check maps to exactly one segment code from the constants above, so
			// changing a constant changes which operation the check reports on.
			return CanBeUsed(BPDSegmentOrder, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for scheduled order.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used for order; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedForDateOrder(this BACAccount bacAccount)
		{
			return CanBeUsed(BPDSegmentDateOrder, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for standing order.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used for order; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedForStandingOrder(this BACAccount bacAccount)
		{
			return CanBeUsed(BPDSegmentStandingOrder, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for sending transfers.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used for transfer; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedForTransfer(this BACAccount bacAccount)
		{
			return CanBeUsed(BPDSegmentTransfer, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for retrieving documents.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used to retrieve documents; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedToRetrieveDocuments(this BACAccount bacAccount)
		{
			return CanBeUsed(BPDSegmentDocuments, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for changing address.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used to change address documents; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedToChangeAddress(this BACAccount bacAccount)
		{
			return CanBeUsed(BPDSegmentAddress, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for rejecting debits.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used to reject debits; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedToRejectDebit(this BACAccount bacAccount)
		{
			// Rejecting a debit needs two segments: the mandate query (HKDSB) and the reject
			// (HKDSW). If the query segment is absent, the result is false without looking for the
			// reject segment.
			var canQueryDebit = CanBeUsed(BPDSegmentQueryDebit, bacAccount);
			if (!canQueryDebit)
			{
				return false;
			}

			// Reached only when the query segment exists, so true here means both segments are
			// present.
			return CanBeUsed(BPDSegmentRejectDebit, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used for sending instant payments.
		/// </summary>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account account can be used to send instant payments; ortherwise, <c>false</c>.</returns>
		public static bool CanBeUsedForInstantPayment(this BACAccount bacAccount)
		{
			return CanBeUsed(BPDSegmentSubmitInstantPayment, bacAccount);
		}

		/// <summary>
		/// Determines if the account can be used by the specified BPD segment.
		/// </summary>
		/// <param name="bpdSegment">Segment to check.</param>
		/// <param name="bacAccount">Account to check.</param>
		/// <returns><c>true</c> if account can be used by the given BPD segment; ortherwise, <c>false</c>.</returns>
		private static bool CanBeUsed(string bpdSegment, BACAccount bacAccount)
		{
			// A null account yields false instead of throwing, so every public check here can be
			// called on a null reference and simply reports the operation as unavailable.
			if (bacAccount == null)
			{
				return false;
			}

			// An account supports an operation only when its bank parameter data yields a segment
			// for the given code. A null result from FindOptimalBPDSegment means unsupported, and
			// no other property of the account is consulted.
			return (bacAccount.FindOptimalBPDSegment(bpdSegment) != null);
		}
	}
}
