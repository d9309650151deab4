using System;
using System.Linq;
using System.Collections.Generic;
using DDBAC.Net;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// The Create methods each build one BACSegment order for a single XKOLB request, and the Get
	/// methods decode transactions after they were executed. Several Get methods read only the
	/// first entry of the passed BACTransactions and throw NMDecodingError if that entry cannot be
	/// decoded. GetCashSlipDetails decodes a single BACTransaction instead.
	/// CreateXKOLBGetCashSlipsListOrder takes a nullable date and a nullable count, so either
	/// filter can be left out. The cash payout and cash payment orders take the amount as decimal,
	/// with the currency as a separate string. The branch query describes a box by its top-left and
	/// bottom-right corners, each as a latitude and longitude pair. GetCashBranches returns a List,
	/// not an IList, capped by maxNumberOfPois. AddXKOLBOrderToBatchJob adds to the passed batch
	/// job and returns no result.
	/// </summary>
	public interface IDDBACXKOLBService
	{
		/// <summary>
		/// Creates an XKOLBMobile order.
		/// </summary>
		/// <returns>An XKOLBMobile order.</returns>
		Task<BACSegment> CreateXKOLBMobileOrder();

		/// <summary>
		/// Creates an ClientData XKOLB order.
		/// </summary>
		/// <returns>An ClientData XKOLB order.</returns>
		Task<BACSegment> CreateXKOLBClientDataOrder();

		/// <summary>
		/// Creates an XKOLB order for getting the costs for instant payments.
		/// </summary>
		/// <returns>An XKOLB order for getting the costs for instant payments.</returns>
		Task<BACSegment> CreateXKOLBGetInstantPaymentCostOrder();

		/// <summary>
		/// Creates an XKOLB order for getting the list of cash slips.
		/// </summary>
		/// <returns>An XKOLB order for getting the list of cash slips.</returns>
		Task<BACSegment> CreateXKOLBGetCashSlipsListOrder(DateTime? createdFromDate, int? latestCreatedSlipsCount);

		/// <summary>
		/// Creates an XKOLB order for getting the details of a cash slip.
		/// </summary>
		/// <returns>An XKOLB order for getting the details of a cash slip.</returns>
		Task<BACSegment> CreateXKOLBGetCashSlipDetailsOrder(string slipId);

		/// <summary>
		/// Creates an XKOLB order for creating a cash payout.
		/// </summary>
		/// <returns>An XKOLB order for creating a cash payout.</returns>
		Task<BACSegment> CreateXKOLTCreateCashPayoutOrder(string iban, decimal amount, string currency);

		/// <summary>
		/// Creates an XKOLB order for creating a cash payment.
		/// </summary>
		/// <returns>An XKOLB order for creating a cash payment.</returns>
		Task<BACSegment> CreateXKOLBCreateCashPaymentOrder(string iban, decimal amount, string currency);

		/// <summary>
		/// Creates an XKOLB order for getting cash branches within given bounds.
		/// </summary>
		/// <param name="topLeftLatitude">Top left latitude.</param>
		/// <param name="topLeftLongitude">Top left longitude.</param>
		/// <param name="bottomRightLatitude">Bottom right latitude.</param>
		/// <param name="bottomRightLongitude">Bottom right longitude.</param>
		Task<BACSegment> CreateXKOLBGetCashBranchesWithinBoundsOrder(double topLeftLatitude, double topLeftLongitude, double bottomRightLatitude, double bottomRightLongitude);

		/// <summary>
		/// Creates an XKOLB order for getting the telephone banking status.
		/// </summary>
		/// <param name="deviceId">Contains the device identifier.</param>
		Task<BACSegment> CreateXKOLBTelephoneBankingStatusOrder(string deviceId);

		/// <summary>
		/// Creates an XKOLB order for getting the cards with balances.
		/// </summary>
		Task<BACSegment> CreateXKOLBCardsOrder();

		/// <summary>
		/// Creates an XKOLB order for getting the one time password for telephone banking.
		/// </summary>
		/// <returns>The xkol bt elephone banking one time password.</returns>
		Task<BACSegment> CreateXKOLBTelephoneBankingOneTimePasswordParametersOrder(string deviceId);

		/// <summary>
		/// Adds the given XKOLBMobile order to the BatchJob.
		/// </summary>
		/// <param name="batchJob">Batch job.</param>
		/// <param name="deviceId">Device identifier.</param>
		/// <param name="bankContactId">The id of the BankContact that is used.</param>
		Task AddXKOLBOrderToBatchJob(BACBatchJob batchJob, string deviceId, int bankContactId);

		/// <summary>
		/// Returns the corresponding XKOLBMobileResult after executing the given XKOLBMobile BatchTransaction.
		/// </summary>
		/// <returns>The xkolb mobile result.</returns>
		/// <param name="xkolbTransaction">Xkolb transaction.</param>
		Task<XKOLBMobileResult> GetXKOLBMobileResult(BACBatchTransaction xkolbTransaction);

		/// <summary>
		/// Gets the address data from an executed transaction.
		/// </summary>
		/// <returns>The address data from an executed transaction.</returns>
		/// <param name="bankContact">Bank contact.</param>
		/// <param name="transactions">Transactions.</param>
		/// <exception cref="NMDecodingError">If the first transaction could not be decoded.</exception>
		Task<IList<AddressData>> GetAddressData(BankContact bankContact, BACTransactions transactions);

		/// <summary>
		/// Gets the instant payment cost from the XKOLB transaction.
		/// </summary>
		/// <returns>The instant payment cost.</returns>
		/// <param name="bankContactId">The id of the BankContact that is used.</param>
		/// <param name="xkolbTransaction">Xkolb transaction.</param>
		/// <exception cref="NMDecodingError">If the first transaction could not be decoded.</exception>
		Task<IList<InstantPaymentCostInfo>> GetInstantPaymentCost(int bankContactId, BACBatchTransaction xkolbTransaction);

		/// <summary>
		/// Gets the cash slips from an executed transaction.
		/// </summary>
		/// <returns>The cash slips from an executed transaction.</returns>
		/// <param name="bankContact">Bank contact.</param>
		/// <param name="transactions">Transactions.</param>
		/// <exception cref="NMDecodingError">If the first transaction could not be decoded.</exception>
		Task<IList<CashSlip>> GetCashSlips(BankContact bankContact, BACTransactions transactions);

		/// <summary>
		/// Gets the cash slip details from an executed transaction.
		/// </summary>
		/// <returns>The cash slip details from an executed transaction.</returns>
		/// <param name="bankContact">Bank contact.</param>
		/// <param name="transaction">Transaction.</param>
		/// <exception cref="NMDecodingError">If the transaction could not be decoded.</exception>
		Task<CashSlip> GetCashSlipDetails(BankContact bankContact, BACTransaction transaction);

		/// <summary>
		/// Gets the cash branches from an executed transaction.
		/// </summary>
		/// <returns>The cash branches from an executed transaction, maxNumberOfPois are returned</returns>
		/// <param name="transactions">Transactions.</param>
		/// <exception cref="NMDecodingError">If the first transaction could not be decoded.</exception>
		Task<List<PointOfInterest>> GetCashBranches(BACTransactions transactions, int maxNumberOfPois);

		/// <summary>
		/// Gets the telephone banking status from the given transactions.
		/// </summary>
		/// <returns>The telephone banking status.</returns>
		/// <param name="transactions">Transactions.</param>
		/// <exception cref="NMDecodingError">If the first transaction could not be decoded.</exception>
		Task<TelephoneBankingStatus> GetTelephoneBankingStatus(BACTransactions transactions);

		/// <summary>
		/// Gets the cards from the given transactions.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="transactions">Transactions.</param>
		Task<List<Card>> GetCards(BACTransactions transactions);

		/// <summary>
		/// Overload for a single BACBatchTransaction, next to the BACTransactions version above.
		/// </summary>
		Task<List<Card>> GetCards(BACBatchTransaction transaction);

		/// <summary>
		/// Overload for a single BACBatchTransaction, next to the BACTransactions version above.
		/// </summary>
		Task<TelephoneBankingStatus> GetTelephoneBankingStatus(BACBatchTransaction transactions);

		/// <summary>
		/// Gets the telephone banking one time password parameters.
		/// </summary>
		/// <returns>The telephone banking one time password parameters.</returns>
		/// <param name="transactions">Transactions.</param>
		/// <exception cref="NMDecodingError">If the transaction could not be decoded.</exception>
		Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingOneTimePasswordParameters(BACTransactions transactions);
	}
}
