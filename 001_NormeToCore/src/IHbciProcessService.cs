/*
 * Declares process steps that start a bank order with Credentials and a challenge-response
 * callback, and Continue methods that take a TanChallenge carrying the response. Each start method
 * has retryWithRdhSyncAfterError, which defaults to true. CreateCashPayout returns a Tuple of
 * CashSlip and TanChallenge, while CreateCashPayment returns only a CashSlip and has no matching
 * Continue method.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IHbciProcessService
	{
		Task<TanChallenge> ChangeAddressData(Credentials credentials, AddressData addressData, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);

		Task ContinueAddressDataTanChallenge(TanChallenge challengeWithResponse);

		Task<TanChallenge> RejectDebit(Credentials credentials, DebitData debitData, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);

		Task ContinueDebitDataTanChallenge(TanChallenge challengeWithResponse);

		Task<Tuple<CashSlip, TanChallenge>> CreateCashPayout(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);

		Task<CashSlip> CreateCashPayment(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);

		/// <summary>
		/// Unlike the other Continue methods, this one also needs the BankContact and returns a
		/// CashSlip.
		/// </summary>
		Task<CashSlip> ContinueCashPayoutTanChallenge(BankContact bankContact, TanChallenge challengeWithResponse);
	}
}
