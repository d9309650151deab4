/*
 * Coordinates account workflows above the data services: refreshing accounts, balances,
 * statements, orders and templates at the bank with credentials, choosing a suggested remitter
 * account, toggling account visibility and building account filter lists. Each refresh method
 * takes a callback that receives the contact, a contact info string and challenge data and returns
 * the secure response, and each accepts a retryWithRdhSyncAfterError flag that defaults to true.
 */
namespace NormeTo.Core
{
	using DDBAC.Net;
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface IAccountProcessService
	{
		// Exceptions: BackendConnectionException, TanChallengeNeededException,
		//             AccountDataNeedsRefreshException, NoChallengeResponseAvilableException
		Task UpdateAccountsAndStatementsWithCredentials(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true, bool useMaximalQueryInterval = false, bool updateBPD = false);
		/// <summary>
		/// Takes both accounts of a transfer, so one call refreshes both sides.
		/// </summary>
		Task UpdateAccountBalancesAndStatementsForTransfer(Account remitterAccount, Account remitteeAccount, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);
		Task UpdateAccountBalanceAndStatementsForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);
		Task UpdateOrdersForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);
		Task UpdateTemplates(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);

		Task<Account> GetSuggestedAccountForNewRemittance();
		Task<bool> DoesAccountExist(int accountId);

		Task SaveAccountForAccountSuggestion(Account account);
		Task ClearSavedAccountForAccountSuggestion();

		Task<bool> SetAccountInvisibleWithConfirmationAlert(AccountViewConfig accountViewConfig, bool ommitConfirmationAlert = false);
		Task SetAccountVisible(Account account, AccountViewConfig accountViewConfig);

		Task<IList<Account>> GetAndClearListOfAccountsRecentlySetVisible();

		/// <summary>
		/// Items are grouped in sections keyed by string; currentlyFilteredAccountId may be null,
		/// and the two predicates narrow which contacts and accounts appear.
		/// </summary>
		Task<IList<QuasaDex.Core.Core.NMListSectionViewItem<AccountFilterViewItem, string>>> CreateAccountFilterSectionViewItems(int? currentlyFilteredAccountId, Func<BankContact, bool> contactFilter, Func<Account, bool> accountFilter);
	}
}
