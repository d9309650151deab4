/*
 * Refreshes account data through the backend batch job service and keeps two pieces of in-memory
 * state: a saved account for remittance suggestions and a list of accounts recently made visible.
 * Each public update method wraps UpdateAccountInformationWithCredentials in the base class's
 * ExecuteAsyncWithoutReturn. Its flags decide which batch job runs and which query start date each
 * account gets. The transfer and single-account variants then refresh statements per account in a
 * fixed order. Results, including valid results from a partly failed batch, are saved and the
 * accounts' waiting-for-response flags are updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;

namespace NormeTo.Core
{
	public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
	{
		#region Member Variables

		// Backend services
		private readonly IBatchJobBackendService batchJobBackendService;

		// Local data services
		private readonly IBankContactDataService bankContactDataService;
		private readonly IAccountDataService accountDataService;
		private readonly IBankContactViewConfigDataService bankContactViewConfigDataService;
		private readonly IAccountViewConfigDataService accountViewConfigDataService;
		private readonly IAccountMovementDataService accountMovementDataService;
		private readonly IPendingOrdersDataService pendingOrdersDataService;
		private readonly IRemittanceTemplatesDataService remittanceTemplateDataService;
		private readonly IHoldingsEntriesDataService holdingsEntriesDataService;
		private readonly IPostDocumentDataService postDocumentsDataService;
		private readonly IUnreadPostDocumentsDataService unreadPostDocumentsDataService;

		// Other Services
		private readonly IConfigurationService configurationService;
		private readonly IAsyncAlertService asyncAlertService;
		private readonly IMvxMessenger messenger;

		/// <summary>
		/// Holds the account saved for suggestions. Null means nothing is saved; the constructor
		/// sets it to null, and it is cleared explicitly or when an unusable account is offered.
		/// </summary>
		private Account accountForAccountSuggestion;
		/// <summary>
		/// Built lazily when an account is added, then handed over and reset to null on read. Null
		/// and empty both mean no accounts.
		/// </summary>
		private IList<Account> accountsRecentlySetVisible;

		#endregion

		#region Public Interface

		#region Constructors

		public AccountProcessService(
			IBatchJobBackendService batchJobBackendService,
			IBankContactDataService bankContactDataService,
			IAccountDataService accountDataService,
			IBankContactViewConfigDataService bankContactViewConfigDataService,
			IAccountViewConfigDataService accountViewConfigDataService,
			IAccountMovementDataService accountMovementDataService,
			IPendingOrdersDataService pendingOrdersDataService,
			IRemittanceTemplatesDataService remittanceTemplateDataService,
			IHoldingsEntriesDataService holdingsEntriesDataService,
			IPostDocumentDataService postDocumentsDataService,
			IUnreadPostDocumentsDataService unreadPostDocumentsDataService,
			IConfigurationService configurationService,
			IAsyncAlertService asyncAlertService,
			IMvxMessenger messenger,
			IReachabilityService reachabilityService)
			: base(reachabilityService)
		{
			this.batchJobBackendService = batchJobBackendService;
			this.bankContactDataService = bankContactDataService;
			this.accountDataService = accountDataService;
			this.bankContactViewConfigDataService = bankContactViewConfigDataService;
			this.accountViewConfigDataService = accountViewConfigDataService;
			this.accountMovementDataService = accountMovementDataService;
			this.pendingOrdersDataService = pendingOrdersDataService;
			this.remittanceTemplateDataService = remittanceTemplateDataService;
			this.holdingsEntriesDataService = holdingsEntriesDataService;
			this.postDocumentsDataService = postDocumentsDataService;
			this.unreadPostDocumentsDataService = unreadPostDocumentsDataService;
			this.configurationService = configurationService;
			this.asyncAlertService = asyncAlertService;
			this.messenger = messenger;

			accountForAccountSuggestion = null;
		}

		#endregion

		#region Update methods

		/// <summary>
		/// No account list is passed, so every account of the credential's bank contact is
		/// refreshed with statements requested. With useMaximalQueryInterval set, every start date
		/// stays null instead of being derived from the latest stored movement.
		/// </summary>
		public async Task UpdateAccountsAndStatementsWithCredentials(
			Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError = true,
			bool useMaximalQueryInterval = false,
			bool updateBPD = false)
		{
			await ExecuteAsyncWithoutReturn(
				async () =>
				{
					await UpdateAccountInformationWithCredentials(
						credentials,
						challengeResponseCallback,
						retryWithRdhSyncAfterError,
						updateIndividualAccountBalance: false,
						updateAccountStatements: true,
						useMaximalQueryInterval: useMaximalQueryInterval,
						updateBPD: updateBPD);
				});
		}

		/// <summary>
		/// First runs one balance, statements and orders batch job covering both accounts. Then it
		/// runs the per-account statement update for the remitter and then the remittee, each
		/// awaited before the next starts.
		/// </summary>
		public async Task UpdateAccountBalancesAndStatementsForTransfer(
			Account remitterAccount,
			Account remitteeAccount,
			Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError = true)
		{
			await base.ExecuteAsyncWithoutReturn(
				async () =>
				{
					await UpdateAccountInformationWithCredentials(
						credentials: credentials,
						challengeResponseCallback: challengeResponseCallback,
						retryWithRdhSyncAfterError: retryWithRdhSyncAfterError,
						updateIndividualAccountBalance: false,
						updateAccountStatements: false,
						accountsToUpdateBalanceFor: new List<Account> {remitterAccount, remitteeAccount});

					await UpdateAccountStatementsForAccount(remitterAccount, credentials, challengeResponseCallback, retryWithRdhSyncAfterError);
					await UpdateAccountStatementsForAccount(remitteeAccount, credentials, challengeResponseCallback, retryWithRdhSyncAfterError);
				});
		}

		/// <summary>
		/// Same two-step sequence as the transfer variant, for a single account: a batch job for
		/// this account, then its statement update.
		/// </summary>
		public async Task UpdateAccountBalanceAndStatementsForAccount(
			Account account,
			Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError = true)
		{
			await ExecuteAsyncWithoutReturn(
				async () =>
				{
					await UpdateAccountInformationWithCredentials(
						credentials: credentials,
						challengeResponseCallback: challengeResponseCallback,
						retryWithRdhSyncAfterError: retryWithRdhSyncAfterError,
						updateIndividualAccountBalance: false,
						updateAccountStatements: false,
						accountsToUpdateBalanceFor: new List<Account>{account});
					
					await UpdateAccountStatementsForAccount(account, credentials, challengeResponseCallback, retryWithRdhSyncAfterError);
				});
		}

		/// <summary>
		/// Runs only the balance, statements and orders batch job restricted to this account.
		/// Because statements are not requested, the account's start date is null, and no
		/// per-account statement update follows.
		/// </summary>
		public async Task UpdateOrdersForAccount(
			Account account,
			Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError = true)
		{
			await ExecuteAsyncWithoutReturn(
				async () =>
				{
					await UpdateAccountInformationWithCredentials(
						credentials: credentials,
						challengeResponseCallback: challengeResponseCallback,
						retryWithRdhSyncAfterError: retryWithRdhSyncAfterError,
						updateIndividualAccountBalance: false,
						updateAccountStatements: false,
						accountsToUpdateBalanceFor: new List<Account>{account});
				});
		}

		/// <summary>
		/// Accounts are loaded from the bank contact with null start dates. The template batch job
		/// is chosen because updateRemittanceTemplates is checked first.
		/// </summary>
		public async Task UpdateTemplates(
			Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError = true)
		{
			await base.ExecuteAsyncWithoutReturn(
				async () =>
				{
					await UpdateAccountInformationWithCredentials(
						credentials: credentials,
						challengeResponseCallback: challengeResponseCallback,
						retryWithRdhSyncAfterError: retryWithRdhSyncAfterError,
						updateRemittanceTemplates: true);
				});
		}

		#endregion

		#region Account Suggestion Methods

		public async Task<Account> GetSuggestedAccountForNewRemittance()
		{
			return await GetSuggestedAccountForNewRemittanceAsync();
		}

		public async Task<bool> DoesAccountExist(int accountId)
		{
			return await IsValid(accountId);
		}

		/// <summary>
		/// A null account, or one whose characteristics allow no order, clears the saved account
		/// rather than keeping an older one. The work is synchronous, so a completed task is
		/// returned.
		/// </summary>
		public Task SaveAccountForAccountSuggestion(Account account)
		{
			if (account == null || !account.Characteristics.CanBeUsedForAnyOrder)
				accountForAccountSuggestion = null;
			else
				accountForAccountSuggestion = account;

			return Task.FromResult(true);
		}

		public Task ClearSavedAccountForAccountSuggestion()
		{
			accountForAccountSuggestion = null;

			return Task.FromResult(true);
		}

		#endregion

		#region Show/Hide Logic

		public async Task<bool> SetAccountInvisibleWithConfirmationAlert(AccountViewConfig accountViewConfig, bool ommitConfirmationAlert = false)
		{
			return await HideAccount(accountViewConfig, ommitConfirmationAlert);
		}

		public async Task SetAccountVisible(Account account, AccountViewConfig accountViewConfig)
		{
			await ShowAccount(accountViewConfig, account);
		}

		#endregion

		#region List of Recently Set Visible Accounts

		/// <summary>
		/// Hands the list to the caller and resets the field, so each added account is returned by
		/// one call only. When nothing was added, a new empty list is returned.
		/// </summary>
		public Task<IList<Account>> GetAndClearListOfAccountsRecentlySetVisible()
		{
			if (accountsRecentlySetVisible == null)
				return Task.FromResult<IList<Account>>(new List<Account>());

			IList<Account> accounts = accountsRecentlySetVisible;
			accountsRecentlySetVisible = null;

			return Task.FromResult(accounts);
		}

		#endregion

		#region CreateAccountFilterSectionViewItems

		public async Task<IList<NMListSectionViewItem<AccountFilterViewItem, string>>> CreateAccountFilterSectionViewItems(
			int? currentlyFilteredAccountId,
			Func<BankContact, bool> contactFilter,
			Func<Account, bool> accountFilter)
		{
			return await GetSortedAccountFilterViewItems(currentlyFilteredAccountId, contactFilter, accountFilter);
		}

		#endregion

		#endregion

		#region Private Implementation

		/// <summary>
		/// PastAccountMovementsInDays is added to the current time, so the lower bound lies in the
		/// past when the setting is negative. For example, with -90 and a latest movement 200 days
		/// ago, the start becomes now minus 90 days. A future date becomes now, and dates inside
		/// the range pass through unchanged.
		/// </summary>
		private DateTime GetClampedQueryStartDate(DateTime defaultStartDateTime)
		{
			if (defaultStartDateTime > DateTime.UtcNow)
				return DateTime.UtcNow;

			if (defaultStartDateTime < DateTime.UtcNow.AddDays(configurationService.PastAccountMovementsInDays))
				return DateTime.UtcNow.AddDays(configurationService.PastAccountMovementsInDays);

			return defaultStartDateTime;
		}

		private async Task UpdateAccountInformationWithCredentials(
			Credentials credentials,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError,
			bool updateIndividualAccountBalance = false,
			bool updateAccountStatements = false,
			bool useMaximalQueryInterval = false,
			bool updateBPD = false,
			IList<Account> accountsToUpdateBalanceFor = null,
			bool updateRemittanceTemplates = false)
		{
			// Without an explicit list, all accounts of the bank contact are loaded. In that case
			// the bank contact's Id must have a value, or .Value throws InvalidOperationException.
			IList<Account> accounts = accountsToUpdateBalanceFor ?? await accountDataService.GetAccountsByBankContactId(credentials.BankContact.Id.Value).ConfigureAwait(false);
			// Stays null when there are no accounts, so the backend then receives null rather than
			// an empty dictionary.
			Dictionary<string, DateTime?> accountMovementDates = null;

			if (accounts.Count > 0)
			{
				accountMovementDates = new Dictionary<string, DateTime?>();

				foreach (Account account in accounts)
				{
					DateTime? startDate = null;

					// A start date is derived only when statements are requested without the
					// maximal interval. The stored latest movement date is marked as UTC without
					// any conversion, then clamped.
					if (updateAccountStatements && !useMaximalQueryInterval)
						startDate = GetClampedQueryStartDate(DateTime.SpecifyKind(await accountMovementDataService.GetLatestAccountMovementDateForAccount(account.Id.Value).ConfigureAwait(false), DateTimeKind.Utc));

					// Keyed by BackendId, so two accounts sharing a BackendId leave only the later
					// start date. Every account gets an entry, with null meaning no start date.
					accountMovementDates[account.BackendId] = startDate;
				}
			}

			try
			{
				IList<IBatchJobResultItem> resultItems;

				// Branch order matters: the template update wins over an explicit account list, an
				// explicit list selects the per-account job, and otherwise the full update runs
				// with updateBPD.
				if (updateRemittanceTemplates)
					resultItems = await batchJobBackendService.UpdateTemplates(credentials, challengeResponseCallback, accountMovementDates).ConfigureAwait(false);
				else if (accountsToUpdateBalanceFor != null)
					resultItems = await batchJobBackendService.UpdateBalanceStatementsAndOrdersForAccount(credentials, challengeResponseCallback, accountMovementDates).ConfigureAwait(false);
				else
					resultItems = await batchJobBackendService.UpdateAccountsStatementsAndOrdersWithCredentials(credentials, challengeResponseCallback, accountMovementDates, updateBPD).ConfigureAwait(false);

				// Saves the batch results for the bank contact and updates the
				// waiting-for-response flags of its accounts.
				await UpdateWaitingForResponseFlagOfAccountsAndSaveResults(resultItems, credentials.BankContact).ConfigureAwait(false);
			}
			catch (RdhBankContactOutOfSyncException ex)
			{
				// The retry delegate repeats the same call with all original arguments except
				// retryWithRdhSyncAfterError, which is passed as false. Whether the retry runs is
				// decided by the handler from the flag of this call.
				await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, retryWithRdhSyncAfterError, () => UpdateAccountInformationWithCredentials(credentials, challengeResponseCallback, false, updateIndividualAccountBalance, updateAccountStatements, useMaximalQueryInterval, updateBPD, accountsToUpdateBalanceFor, updateRemittanceTemplates)).ConfigureAwait(false);
			}
			catch (BatchJobResultsContainErrorsException ex)
			{
				// Results that came back valid are saved before the exception is rethrown. The
				// bare throw keeps the original stack trace for the caller.
				await UpdateWaitingForResponseFlagOfAccountsAndSaveResults(ex.ValidResultItems, credentials.BankContact).ConfigureAwait(false);

				throw;
			}
		}

		#endregion

		#region Recently Set Visible Accounts

		/// <summary>
		/// Creates the list on first use. The same account can be added more than once, because
		/// duplicates are not checked.
		/// </summary>
		private void AddAccountToListOfAccountsRecentlySetVisible(Account account)
		{
			if (accountsRecentlySetVisible == null)
				accountsRecentlySetVisible = new List<Account>();

			accountsRecentlySetVisible.Add(account);
		}

		#endregion
	}
}
