using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Core.Core.Exceptions;
using QuasaDex.Core.Core.Extensions;
using QuasaDex.Data.Core.Services;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Extensions;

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

		private Account accountForAccountSuggestion;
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
				}, 
				ALViewModel.CommunicationType.EBanking
				, true);
		}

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

					await Task.WhenAll(
						UpdateAccountStatementsForAccount(remitterAccount, credentials, challengeResponseCallback, retryWithRdhSyncAfterError),
						UpdateAccountStatementsForAccount(remitteeAccount, credentials, challengeResponseCallback, retryWithRdhSyncAfterError));
				}, 
				ALViewModel.CommunicationType.EBanking, 
				true);
		}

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
				}, 
				ALViewModel.CommunicationType.EBanking, 
				true);
		}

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
				}, 
				ALViewModel.CommunicationType.EBanking, 
				true);
		}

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
				}, 
				ALViewModel.CommunicationType.EBanking, 
				true);
		}

		#endregion

		#region Account Suggestion Methods

		public async Task<Account> GetSuggestedAccountForNewRemittance()
		{
			Account suggestedAccount = await accountDataService.GetFirstAccountWithCharacteristic(AccountCharacteristics.CanBeUsedForDebit);

			if (!suggestedAccount.IsValidObject())
				suggestedAccount = accountForAccountSuggestion;

			return suggestedAccount;
		}

		public async Task<bool> DoesAccountExist(int accountId)
		{
			return (await accountDataService.GetAccount(accountId)).IsValidObject();
		}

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
			if (!ommitConfirmationAlert)
			{
				bool? isOkayToHide = await asyncAlertService.ShowAsyncConfirmationAlert(
					title: Strings.AccountListOverviewViewModel_HideAccountConfirmationAlert_Title,
					message: string.Format(Strings.AccountListOverviewViewModel_HideAccountConfirmationAlert_Message, accountViewConfig.Name),
					cancelButtonText: Strings.AccountListOverviewViewModel_HideAccountConfirmationAlert_CancelButton);
	
				if (isOkayToHide == null || !isOkayToHide.Value)
					return true;
			}

			accountViewConfig.IsHidden = true;
			await accountViewConfigDataService.Save(accountViewConfig);

			return true;
		}

		public async Task SetAccountVisible(Account account, AccountViewConfig accountViewConfig)
		{
			accountViewConfig.IsHidden = false;
			await accountViewConfigDataService.Save(accountViewConfig);
		}

		#endregion

		#region List of Recently Set Visible Accounts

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
			IList<BankContact> bankContacts = await bankContactDataService.GetAllNotHiddenBankContacts();

			TimeSpan oldestMovementGoAgo = TimeSpan.FromDays(30);

			if (configurationService.FromDateForAccountMovementLookupDate == ConfigurationService.FromDateForAccountMovementLookup.BPD)
				oldestMovementGoAgo = TimeSpan.FromDays(60);

			var endDate = DateTime.UtcNow.AddHours(1);
			var startDate = endDate - oldestMovementGoAgo;

			var accounts = await accountDataService.GetAllNotHiddenAccounts(
				startDate: startDate, 
				endDate: endDate, 
				shouldIncludeDataFromBPD: configurationService.FromDateForAccountMovementLookupDate == ConfigurationService.FromDateForAccountMovementLookup.BPD);

			List<AccountFilterItem> accountFilterItems = new List<AccountFilterItem>();

			//Make sure to Create AccountFilterItem for all accounts
			foreach (var account in accounts)
			{
				var accountConfig = await accountViewConfigDataService.GetAccountViewConfig(account);

				accountFilterItems.Add(new AccountFilterItem(account, string.Empty, accountConfig.IsHidden));
			}

			if(contactFilter != null)
				bankContacts = bankContacts.Where(contactFilter).ToList();

			if (accountFilter != null && configurationService.AccountListDisplayedAccountsOnly)
				accountFilterItems = accountFilterItems.Where(au => accountFilter(au.Account)).ToList();

			List<NMListSectionViewItem<AccountFilterViewItem, string>> bankContactViewItems = new List<NMListSectionViewItem<AccountFilterViewItem, string>>();
			bankContactViewItems.Add(new NMListSectionViewItem<AccountFilterViewItem, string>
			{
				IndexTableKey = Strings.FilterAccounts_AllBankContacts,
				Text = Strings.FilterAccounts_AllAccountsAcrossAllBankContacts,
				ViewItem = new AccountFilterViewItem
				{
					IsSelected = currentlyFilteredAccountId == null
				}
			});

			foreach (BankContact bankContact in bankContacts)
			{
				NMListSectionViewItem<AccountFilterViewItem, string> sectionItem = new NMListSectionViewItem<AccountFilterViewItem, string>
				{
					IndexTableKey = bankContact.MaskedDisplayName,
					Text = string.Empty,
					List = new List<NMListSectionViewItem<AccountFilterViewItem, string>>
					{
						new NMListSectionViewItem<AccountFilterViewItem, string>
						{
							ViewItem = new AccountFilterViewItem
							{
								IsSelected = false,
								BackendId = bankContact.BackendId,
								BankContact = bankContact
							},
							Text = Strings.FilterAccounts_AllAccountsOfThisBankContact
						}
					}
				};

				IList<Account> accountsForBankContact = accounts.Where(a => a.BackendId == bankContact.BackendId).OrderByDescending(x=>x.IconOrder).ToList();

				foreach (Account account in accountsForBankContact)
				{
					AccountFilterItem accountfilterItem = accountFilterItems.FirstOrDefault(afi => afi.Account.Description == account.Description);

					if (accountfilterItem == null)
						continue;

					NMListSectionViewItem<AccountFilterViewItem, string> entry = new NMListSectionViewItem<AccountFilterViewItem, string>
					{
						ViewItem = new AccountFilterViewItem
						{
							IsSelected = account.UniqueId == currentlyFilteredAccountId,
							BackendId = account.BackendId,
							UniqueId = account.UniqueId,
							BankContact = bankContact,
							Account = account,
						},
						Text = accountfilterItem.Text,
						AdditionalPayload = accountfilterItem.IsHidden
					};

					sectionItem.List.Add(entry);
				}

				bankContactViewItems.Add(sectionItem);
			}

			return bankContactViewItems;
		}

		#endregion

		#endregion

		#region Private Implementation

		private DateTime GetClampedQueryStartDate(DateTime defaultStartDateTime)
		{
			if (defaultStartDateTime > DateTime.UtcNow)
				return DateTime.UtcNow;

			if (defaultStartDateTime < DateTime.UtcNow.AddDays(configurationService.PastAccountMovementsInDays))
				return DateTime.UtcNow.AddDays(configurationService.PastAccountMovementsInDays);

			return defaultStartDateTime;
		}

		private async Task UpdateRemittanceTemplates(
			BankContact bankContact,
			IList<IBatchJobResultItem> batchJobResults)
		{
			foreach (var batchJobResult in batchJobResults)
			{
				await ProcessRemittanceTemplates(
					bankContact: bankContact,
					credentials: batchJobResult.Credentials,
					remittanceTemplates: batchJobResult.RemittanceTemplatesLoadOperationResult?.RemittanceTemplates);
			}
		}

		private async Task UpdateAccounts(
			BankContact bankContact,
			IList<IBatchJobResultItem> batchJobResults,
			IList<Account> accountsToUpdateBalanceFor)
		{
			IList<Account> accounts = null;

			foreach (var batchJobResult in batchJobResults)
			{
				accounts = await ProcessAccountInformation(
					bankContact: bankContact,
					credentials: batchJobResult.Credentials,
					accountInformationResult: batchJobResult.AccountInformationLoadOperationResult?.AccountInformationResult,
					accountsToUpdateBalanceFor: accountsToUpdateBalanceFor,
					shouldSaveAccounts: batchJobResult.Equals(batchJobResults.Last()));

				if(batchJobResult.AccountInformationLoadOperationResult?.HoldingsEntries != null && batchJobResult.AccountInformationLoadOperationResult?.HoldingsEntries.Count > 0)
				{
					await UpdateHoldingsEntriesForBankContact(bankContact,
															   batchJobResult.Credentials,
															   batchJobResult.AccountInformationLoadOperationResult?.HoldingsEntries,
															   batchJobResult.Equals(batchJobResults.Last()));
				}
			}
		}

		private async Task UpdatePostDocuments(IList<IBatchJobResultItem> batchJobResults)
		{
			IList<PostDocument> allPostDocuments = new List<PostDocument>();

			foreach (var batchJobResultItem in batchJobResults)
			{
				BankContactDataServiceFilter filter = new BankContactDataServiceFilter(
					batchJobResultItem.Credentials.BankingServerURL,
					batchJobResultItem.Credentials.UserId,
					batchJobResultItem.Credentials.BankId);

				IList<BankContact> bankContacts = await bankContactDataService.GetBankContactsWithFilter(filter);

				foreach (var bankContact in bankContacts)
				{
					if(batchJobResultItem.PostDocumentsLoadOperationResult?.PostDocuments == null
						&& batchJobResultItem.PostDocumentsLoadOperationResult.Status.Equals(LoadOperationStatus.Successful))
						continue;

					await bankContactDataService.SaveBankContactCredentials(bankContact, batchJobResultItem.Credentials);

					allPostDocuments.AddRange(batchJobResultItem.PostDocumentsLoadOperationResult?.PostDocuments);
				}
			}

			if (allPostDocuments.Any())
				await postDocumentsDataService.SaveMultiplePostDocuments(allPostDocuments);

			IList<UnreadPostDocumentsCount> loadAllResult = batchJobResults.Where(result => result.UnreadPostDocumentsLoadOperationResult != null)
				.Select(result => result.UnreadPostDocumentsLoadOperationResult.UnreadPostDocumentsCount)
				.ToList();

			loadAllResult = loadAllResult.Where(result=> result != null).ToList();

			await unreadPostDocumentsDataService.SaveMultipleUnreadPostDocuments(loadAllResult);

			var count = await unreadPostDocumentsDataService.GetTotalCountOfAllUnreadPostDocuments();

			messenger.Publish(new PostDocumentsBotBarMessage(this, count));
		}

		private async Task UpdateOrdersForAccount(
			BankContact bankContact,
			IList<IBatchJobResultItem> batchJobResults)
		{
			foreach (var batchJobResult in batchJobResults)
			{
				await ProcessOrders(
					remittanceResult: batchJobResult.RemittanceResultLoadOperationResult?.RemittanceResult,
					credentials: batchJobResult.Credentials,
					bankContact: bankContact);
			}
		}

		private async Task<List<Account>> SaveAccounts(IList<Account> accounts)
		{
			_ = await accountDataService.SaveMultipleAccounts(accounts: accounts);

			return accounts.ToList();
		}

		#endregion

		#region Recently Set Visible Accounts

		private void AddAccountToListOfAccountsRecentlySetVisible(Account account)
		{
			if (accountsRecentlySetVisible == null)
				accountsRecentlySetVisible = new List<Account>();

			accountsRecentlySetVisible.Add(account);
		}

		#endregion
	}
}
