/*
 * Shows a filterable list of direct debits gathered from every credential that belongs to a bank
 * contact passing IsDravavanBankContact. Init and the refresh command both run GetDebitData, which
 * loads contacts, then credentials, then debit data per credential, and stores the raw results in
 * debitData. UpdateItems then rebuilds Items from debitData through MatchesFilter, and the
 * FilterOption and FilterString setters call it again so the visible list follows each filter
 * change. Each time the view appears, a pending filter choice and a refresh flag are read from the
 * data container service. On iOS tablets, filter changes also arrive through the messenger while
 * the view is visible.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;

#endregion

namespace NormeTo.Core
{
	public class DebitListViewModel : BaseTanChallengeViewModel
	{
		#region -> Constants <-

		/// <summary>
		/// This key is passed to AccountFilterViewModel in ShowDebitFilter and read back in
		/// OnViewModelWillAppear, so both places rely on the same string.
		/// </summary>
		private const string AccountFilterDataContainerKey = "DebitAccountFilterDataContainerKey";
		private const string RefreshDataContainerKey = "DebitRefreshDataContainerKey";

		#endregion

		#region -> Constructors <-

		public DebitListViewModel(IDebitDataBackendService debitDataBackendService,
			IBankContactDataService bankContactDataService,
			ICredentialsService credentialsService,
			IExceptionReportingService exceptionReportingService,
			INMAlertService alertService,
			INMDeviceInfoService deviceInfoService,
			IDataContainerService dataContainerService,
			IMvxMessenger messenger,
			IChallengeProcessService challengeProcessService) : base(challengeProcessService)
		{
			this.debitDataBackendService = debitDataBackendService;
			this.bankContactDataService = bankContactDataService;
			this.credentialsService = credentialsService;
			this.exceptionReportingService = exceptionReportingService;
			this.alertService = alertService;
			this.deviceInfoService = deviceInfoService;
			this.dataContainerService = dataContainerService;
			this.messenger = messenger;

			// Starting with empty lists lets UpdateItems and the HasNoData properties run before
			// the first load finishes.
			this.debitData = new List<DebitData>();

			this.Items = new List<DebitListItem>();

			// A default filter keeps MatchesFilter from dereferencing a null FilterOption before
			// the user has chosen one.
			this.filterOption = new AccountFilterOption();
		}

		private readonly IDebitDataBackendService debitDataBackendService;
		private readonly IBankContactDataService bankContactDataService;
		private readonly ICredentialsService credentialsService;
		private readonly IExceptionReportingService exceptionReportingService;
		private readonly INMAlertService alertService;
		private readonly INMDeviceInfoService deviceInfoService;
		private readonly IDataContainerService dataContainerService;
		private readonly IMvxMessenger messenger;

		/// <summary>
		/// Set only on iOS tablets, while the view is visible.
		/// </summary>
		private MvxSubscriptionToken subscriptionToken;
		private IList<DebitData> debitData;
		private IList<DebitListItem> items;
		private bool isProcessing;
		private bool hasNoDravavanContact;
		private FinancesViewBankContactUpdateState hasBankContacts;
		private AccountFilterOption filterOption;
		private string filterString;
		private float popoverYPosition;

		#endregion

		#region -> Initialization <-

		public async void Init()
		{
			// GetDebitData catches its own exceptions, so this async void method has nothing to
			// propagate.
			await this.GetDebitData();
		}

		#endregion

		#region -> ViewModel Lifecycle <-

		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			if ((this.deviceInfoService.Platform == NMPlatform.iOS) && (this.deviceInfoService.FormFactor == NMFormFactor.Tablet))
			{
				this.subscriptionToken = this.messenger.Subscribe<UpdateAccountFilterOptionMessage>(this.OnUpdateAccountFilterOption);
			}

			AccountFilterOption container;

			// Assigning through the property, not the field, makes the stored choice re-filter
			// Items at once.
			if (this.dataContainerService.TryGetData(AccountFilterDataContainerKey, true, out container))
			{
				this.FilterOption = container;
			}

			// A reload happens only when the flag exists and is true; a stored false leaves the
			// current data in place.
			if (this.dataContainerService.TryGetData(RefreshDataContainerKey, true, out bool needsRefresh) && needsRefresh)
			{
				await this.GetDebitData();
			}
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			if (this.subscriptionToken != null)
			{
				this.messenger.Unsubscribe<UpdateAccountFilterOptionMessage>(this.subscriptionToken);
			}
		}

		#endregion

		#region -> User Interface Code <-

		public IList<DebitListItem> Items
		{
			get
			{
				return this.items;
			}
			set
			{
				this.items = value;

				// HasNoData, HasNoDataForAccount and HasNoDataText are computed from items, so
				// bindings must be told they may have changed.
				this.RaisePropertyChanged("Items");
				this.RaisePropertyChanged(() => this.HasNoData);
				this.RaisePropertyChanged(() => this.HasNoDataForAccount);
				this.RaisePropertyChanged(() => this.HasNoDataText);
			}
		}

		public bool IsProcessing
		{
			get
			{
				return this.isProcessing;
			}
			set
			{
				this.isProcessing = value;

				this.RaisePropertyChanged("IsProcessing");
				this.RaisePropertyChanged(() => this.HasNoData);
				this.RaisePropertyChanged(() => this.HasNoDataForAccount);
				this.RaisePropertyChanged(() => this.HasNoDataText);
			}
		}

		public bool HasNoData
		{
			get
			{
				// A null list gives a null Count, and null > 0 is false, so a null list counts as
				// empty; the check holds off while a load is running.
				return (!this.isProcessing && !(this.items?.Count > 0));
			}
		}

		public bool HasNoDravavanContact
		{
			get
			{
				return this.hasNoDravavanContact;
			}
			set
			{
				this.hasNoDravavanContact = value;

				this.RaisePropertyChanged("HasNoDravavanContact");
			}
		}

		public bool HasNoDataForAccount
		{
			get
			{
				// True only when the filter removed every item, for example 0 items shown out of 5
				// loaded; a null items list yields false.
				return ((this.items?.Count <= 0) && (this.debitData?.Count > 0));
			}
		}

		public string HasNoDataText
		{
			get
			{
				if (HasNoDataForAccount)
				{
					return NMResources.GetString("debit_view_no_data_for_account_description");
				}

				return NMResources.GetString("debit_view_no_data_description");
			}
		}

		public FinancesViewBankContactUpdateState HasBankContacts
		{
			get
			{
				return this.hasBankContacts;
			}
			set
			{
				this.hasBankContacts = value;

				this.RaisePropertyChanged("HasBankContacts");
			}
		}
		
		public AccountFilterOption FilterOption
		{
			get
			{
				return this.filterOption;
			}
			set
			{
				this.filterOption = value;

				this.UpdateItems();
			}
		}

		public string FilterString
		{
			get
			{
				return this.filterString;
			}
			set
			{
				this.filterString = value;

				this.RaisePropertyChanged("FilterString");
				this.UpdateItems();
			}
		}

		public float PopoverYPositionForDetailPresentationOnIPad
		{
			get
			{
				return this.popoverYPosition;
			}
			set
			{
				this.popoverYPosition = value;

				RaisePropertyChanged(() => PopoverYPositionForDetailPresentationOnIPad);
			}
		}

		public IMvxCommand GetAddressDataCommand
		{
			get
			{
				// Each read builds a new command instance.
				return new MvxCommand(this.GetAddressData);
			}
		}

		public IMvxCommand ShowDebitDetailsViewModelCommand
		{
			get
			{
				return new MvxCommand<DebitListItem>(this.ShowDebitDetails);
			}
		}

		public IMvxCommand ShowDebitFilterCommand
		{
			get
			{
				return new MvxCommand(this.ShowDebitFilter);
			}
		}

		#endregion

		#region -> Instance Methods <-

		private async Task GetDebitData()
		{
			try
			{
				// If this throws, the outer catch reports it and the finally block still clears
				// IsProcessing.
				await EnsureReachability();

				this.IsProcessing = true;

				List<BankContact> dravavanBankContacts = (await this.bankContactDataService.GetBankContacts(false).ConfigureAwait(false)).Where(BankContactExtensionMethods.IsDravavanBankContact).ToList();

				// This state is set before the credential lookup, so it is updated even when no
				// credentials are found.
				this.HasBankContacts = (dravavanBankContacts.Count > 0 ? FinancesViewBankContactUpdateState.HasBankContact : FinancesViewBankContactUpdateState.HasNoBankContact);

				IList<Credentials> credentials = await this.credentialsService.GetCredentialsForBankContacts(dravavanBankContacts, false).ConfigureAwait(false);

				// Returning here keeps the previous debitData and Items unchanged; the finally
				// block still clears IsProcessing.
				if (credentials == null || credentials.Count == 0)
				{
					HasNoDravavanContact = true;
					return;
				}

				HasNoDravavanContact = false;
				List<DebitData> loadedDebitData = new List<DebitData>();
				bool hasErrors = false;

				// Credentials are queried one after another, and the base class
				// TanChallengeCallback handles any TAN challenge along the way.
				foreach (Credentials cred in credentials)
				{
					try
					{
						IEnumerable<DebitData> data = await this.debitDataBackendService.GetDebitData(cred, this.TanChallengeCallback);

						loadedDebitData.AddRange(data);
					}
					catch (DebitDataQueryContainsErrorsException e)
					{
						// A partial failure keeps the items that were valid. Any other exception
						// goes to the outer catch and drops everything loaded in this run.
						loadedDebitData.AddRange(e.ValidResultItems);

						hasErrors = true;
					}
				}

				// The raw list is replaced only after all credentials have been queried, so the
				// visible list never shows a half-finished load.
				this.debitData = loadedDebitData;
				this.UpdateItems();

				if (hasErrors)
				{
					string title = NMResources.GetString("alert_title_warning");
					string message = NMResources.GetString("alert_message_debit_query_partial_error");

					// One warning is shown no matter how many credentials returned partial errors.
					this.alertService.ShowInfoAlert(title, message, "OK");
				}
			}
			catch (Exception e)
			{
				this.exceptionReportingService.ReportException(e);
			}
			finally
			{
				this.IsProcessing = false;
			}
		}

		private void UpdateItems()
		{
			this.Items = this.debitData.Where(data => this.MatchesFilter(data)).Select(data => new DebitListItem(data)).ToList();
		}

		private bool MatchesFilter(DebitData data)
		{
			// In ByAccount mode, AccountForFilter and its Id must be non-null, or Id.Value throws.
			if (((FilterOption.Filter == AccountFilterOption.Option.ByAccount) && (data.AccountId != FilterOption.AccountForFilter.Id.Value)))
			{
				return false;
			}

			// An empty search string accepts every item that passed the account check.
			if (string.IsNullOrEmpty(FilterString))
			{
				return true;
			}

			// An item matches if any of the three texts contains the search, for example "rent"
			// matches a purpose of "Monthly Rent". The amount is compared in its formatted form
			// with the currency symbol.
			return (ContainsFilter(data.CreditorName, FilterString) ||
				ContainsFilter(data.Amount.ToAmountStringWithCurrencySymbol(data.Currency.DisplayString), FilterString) ||
				ContainsFilter(data.Purpose, FilterString));
		}

		private bool ContainsFilter(string content, string filter)
		{
			if (string.IsNullOrEmpty(filter))
			{
				return false;
			}

			if (string.IsNullOrEmpty(content))
			{
				return false;
			}

			// The comparison is ordinal and ignores case, so it does not depend on culture.
			return (content.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		private void OnUpdateAccountFilterOption(UpdateAccountFilterOptionMessage filterOption)
		{
			// The filter arrives by messenger on iOS tablets. It goes through the property so the
			// list is re-filtered.
			FilterOption = filterOption.FilterOption;
		}

		#region Debit Details

		private async void GetAddressData()
		{
			// The refresh command reloads all debit data, not just address data.
			await this.GetDebitData();
		}

		private void ShowDebitDetails(DebitListItem debitListItem)
		{
			// The details view receives the item's data as a bundle, not the list item itself.
			IMvxBundle bundle = debitListItem.DebitData.ToBundle();

			ShowViewModel<DebitDetailsViewModel>(bundle);
		}

		#endregion

		#region Filter

		private void ShowDebitFilter()
		{
			// Null tells the filter view that no account is selected yet.
			int? filterAccountId;

			if (FilterOption.AccountForFilter != null)
			{
				filterAccountId = FilterOption.AccountForFilter.Id;
			}
			else
			{
				filterAccountId = null;
			}

			AccountFilterViewModel.Input data = new AccountFilterViewModel.Input(AccountFilterDataContainerKey, filterAccountId, true, true);

			ShowViewModel<AccountFilterViewModel>(data);
		}

		#endregion

		#endregion
	}
}
