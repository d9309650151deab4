/*
 * Cash workflows over stored bank contacts: account availability checks, a single slip lookup, and
 * a slip list that comes back paired with an Exception slot.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using DDBAC.Net;

	public interface ICashProcessingService
	{
		Task<bool> HasCashAccount();

		Task<Tuple<bool, bool>> HasCashPayoutAndPaymentAccount(bool allowCached);

		Task<CashSlip> GetCashSlip(int bankContactId, string slipId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<Tuple<List<CashSlip>, Exception>> GetCashSlips(bool force, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);
	}
}
