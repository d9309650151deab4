/*
 * Calls the bank's cash service with credentials and a challenge callback: it lists and details
 * cash slips, creates payouts and payments, and finds cash branches inside a map rectangle. A
 * payout also returns a TanChallenge, which ContinueTanChallenge completes once it has a response.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using DDBAC.Net;
	using System;

	public interface ICashBackendService
	{
		/// <summary>
		/// createdFromDate and latestCreatedSlipsCount are both nullable, so either bound can be
		/// left out.
		/// </summary>
		Task<IList<CashSlip>> GetCashSlips(Credentials credentials, DateTime? createdFromDate, int? latestCreatedSlipsCount, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<CashSlip> GetCashSlipDetails(Credentials credentials, string slipId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<Tuple<CashSlip, TanChallenge>> CreatePayout(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<CashSlip> CreatePayment(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<List<PointOfInterest>> GetCashBranches(Credentials credentials, double topLeftLatitude, double topLeftLongitude, double bottomRightLatitude, double bottomRightLongitude, int maxNumberOfPois, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<BACMessage> ContinueTanChallenge(TanChallenge challengeWithResponse);
	}
}
