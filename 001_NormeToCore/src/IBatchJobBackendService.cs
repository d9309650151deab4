/*
 * Runs batch jobs at the bank for one set of credentials, updating accounts, statements, orders,
 * balances and templates. Each method takes the challenge callback and a dictionary that maps
 * account strings to optional dates, and returns a list of IBatchJobResultItem for the caller to
 * process, so one round trip can cover several accounts.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using DDBAC.Net;

	public interface IBatchJobBackendService
	{
		// Exceptions: BackendConnectionException, TanChallengeNeededException, NoChallengeResponseAvilableException
		Task<IList<IBatchJobResultItem>> UpdateAccountsStatementsAndOrdersWithCredentials(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts, bool updateBPD = false);
		/// <summary>
		/// Unlike the first method, these take no updateBPD flag; only the full account update can
		/// request it.
		/// </summary>
		Task<IList<IBatchJobResultItem>> UpdateTemplates(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts);
		Task<IList<IBatchJobResultItem>> UpdateOrdersForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts);
		Task<IList<IBatchJobResultItem>> UpdateBalanceStatementsAndOrdersForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts);
		Task<IList<IBatchJobResultItem>> UpdateBalanceAndStatementsForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts);
		Task<IList<IBatchJobResultItem>> UpdateBalancesAndStatementsForTransfer(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts);
	}
}
