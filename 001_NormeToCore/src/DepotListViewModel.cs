/*
 * Drives a list screen of holdings entries for one account. Init loads the account, then
 * UpdateDepotItems fetches the holdings, wraps each in a DepotViewItem and stores the list in
 * AllDepotItems. Setting AllDepotItems reapplies the filter and sets DepotItems, whose setter
 * recomputes the per-currency totals and the overlay label, so every data change flows through
 * this chain of setters. Synchronizing fetches the bank contact and its credentials, runs the sync
 * with the TAN challenge callback, then reloads. While the view is visible, an
 * UpdateHoldingsEntriesMessage also triggers a reload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core;
using QuasaDex.Data;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class DepotListViewModel : BaseTanChallengeViewModel
	{
		#region Fields

		readonly IHoldingsEntriesDataService holdingsEntriesDataService;
		readonly IExceptionReportingService exceptionReportingService;
		readonly IAccountDataService accountDataService;
		readonly ISynchronizationProcessService synchronizationProcessService;
		readonly ICredentialsService credentialsService;
		readonly IBankContactDataService bankContactDataService;
		readonly IMvxMessenger messenger;
		/// <summary>
		/// Null until the await in Init completes; the load, sync and detail commands all read it.
		/// </summary>
		Account account;
		MvxSubscriptionToken subscriptionToken;
		/// <summary>
		/// allDepotItems is the unfiltered list; depotItems is what is shown and is the same
		/// instance when the filter is empty.
		/// </summary>
		IList<DepotViewItem> allDepotItems, depotItems;
		bool isSearchFieldVisible, showNoContentFallback;
		string filterString;
		IList<AccountBalanceItem> totalDepotSumsGroupedByCurrency;
		IList<string> totalSumsGroupedByCurrency;
		EmptyDataViewItem emptyDataItem;
		bool isSynchronizing;
		#endregion

		#region Constructors

		public DepotListViewModel (IHoldingsEntriesDataService holdingsEntriesDataService, IExceptionReportingService exceptionReportingService, IAccountDataService accountDataService, ISynchronizationProcessService synchronizationProcessService, ICredentialsService credentialsService, IBankContactDataService bankContactDataService, IMvxMessenger messenger, IChallengeProcessService challengeProcessService) : base(challengeProcessService)
		{
			this.holdingsEntriesDataService = holdingsEntriesDataService;
			this.exceptionReportingService = exceptionReportingService;
			this.accountDataService = accountDataService;
			this.synchronizationProcessService = synchronizationProcessService;
			this.credentialsService = credentialsService;
			this.bankContactDataService = bankContactDataService;
			this.messenger = messenger;
			EmptyDataItem = new EmptyDataViewItem {
				TitleText = NMResources.GetString ("depot_list_view_empty_data_hint_title"),
				DescriptionText = NMResources.GetString ("depot_list_view_empty_data_hint")
			};
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The account must be set before the name-dependent properties are raised and before
		/// UpdateDepotItems reads account.Id.
		/// </summary>
		public async void Init (int accountId)
		{
			account = await accountDataService.GetAccountById (accountId);
			RaisePropertyChanged (() => AccountDisplayName);
			RaisePropertyChanged (() => SearchFieldHint);
			// Hides the fallback during loading; the finally block in UpdateDepotItems decides its
			// final value.
			ShowNoContentFallback = false;
			await UpdateDepotItems ();
		}

		public override void OnViewModelWillAppear ()
		{
			base.OnViewModelWillAppear ();
			// The subscription exists only between will-appear and will-disappear, so messages
			// reload the list only while the view is visible.
			subscriptionToken = messenger.Subscribe<UpdateHoldingsEntriesMessage> (DidReceiveUpdateHoldingsEntriesMessage);
		}

		public override void OnViewModelWillDisappear ()
		{
			base.OnViewModelWillDisappear ();
			messenger.Unsubscribe<UpdateHoldingsEntriesMessage> (subscriptionToken);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Uses Name when DisplayName is null or empty, and an empty string before the account has
		/// loaded.
		/// </summary>
		public string AccountDisplayName => account == null ? string.Empty : string.IsNullOrEmpty (account.DisplayName) ? account.Name : account.DisplayName;

		/// <summary>
		/// Setting this raises HasDepotItems and reapplies the current filter, so a reload keeps
		/// the search text in effect.
		/// </summary>
		IList<DepotViewItem> AllDepotItems {
			get { return allDepotItems; }
			set {
				allDepotItems = value;
				RaisePropertyChanged (() => HasDepotItems);
				FilterDepotItems ();
			}
		}

		public IList<DepotViewItem> DepotItems {
			get { return depotItems; }
			set {
				depotItems = value;
				RaisePropertyChanged (nameof (DepotItems));
				// Totals come from the filtered DepotItems, so the sum covers only the rows that
				// match.
				TotalSumsGroupedByCurrency = BalanceCalculator.ListOfDepotBalanceStringsGroupedByCurrency (DepotItems);
				TotalDepotSumsGroupedByCurrency = AccountBalanceValuesFrom (totalSumsGroupedByCurrency);
			}
		}

		public bool IsSearchFieldVisible {
			get { return isSearchFieldVisible; }
			set {
				isSearchFieldVisible = value;
				RaisePropertyChanged (nameof (IsSearchFieldVisible));
			}
		}

		/// <summary>
		/// Checks the unfiltered list, so a filter that matches nothing still leaves this true.
		/// </summary>
		public bool HasDepotItems => AllDepotItems != null && AllDepotItems.Count > 0;

		public bool ShowNoContentFallback {
			get { return showNoContentFallback; }
			set {
				showNoContentFallback = value;
				RaisePropertyChanged (nameof (ShowNoContentFallback));
			}
		}

		public string FilterString {
			get { return filterString; }
			set {
				filterString = value;
				RaisePropertyChanged (nameof (FilterString));
				FilterDepotItems ();
			}
		}

		public string SearchFieldHint => string.Format (NMResources.GetString ("depot_list_view_search_field_hint_format_string"), AccountDisplayName);
		public string DepotViewNotice => NMResources.GetString ("depot_view_notice");
		public string OverlaySumTitleLabel => NMResources.GetString ("depot_view_balance_sum");
		public string OverlayDateLabel => DateTime.Now.ToGermanDateOnlyStringInLocalTime ();
		/// <summary>
		/// Joins the per-currency strings with newlines; for example ["1.000,00 EUR", "50,00 USD"]
		/// gives "1.000,00 EUR\n50,00 USD", and null totals give "".
		/// </summary>
		public string OverlaySumValueLabel {
			get {
				var total = "";
				if (TotalSumsGroupedByCurrency != null) {
					foreach (var item in TotalSumsGroupedByCurrency) {
						if (string.IsNullOrEmpty (total))
							total += item;
						else
							total = total + "\n" + item;
					}
				}
				return total;
			}
		}

		public IList<AccountBalanceItem> TotalDepotSumsGroupedByCurrency {
			get { return totalDepotSumsGroupedByCurrency; }
			private set {
				totalDepotSumsGroupedByCurrency = value;
				RaisePropertyChanged (nameof (TotalDepotSumsGroupedByCurrency));
			}
		}

		public IList<string> TotalSumsGroupedByCurrency {
			get { return totalSumsGroupedByCurrency; }
			private set {
				totalSumsGroupedByCurrency = value;
				RaisePropertyChanged (nameof (TotalSumsGroupedByCurrency));
				RaisePropertyChanged (() => OverlaySumValueLabel);
			}
		}

		public EmptyDataViewItem EmptyDataItem {
			get {
				return emptyDataItem;
			}
			set {
				emptyDataItem = value;
				RaisePropertyChanged (nameof (EmptyDataItem));
			}
		}

		public bool IsSynchronizing {
			get {
				return isSynchronizing;
			}
			set {
				isSynchronizing = value;
				RaisePropertyChanged (nameof (IsSynchronizing));
			}
		}
		#endregion

		#region Commands

		/// <summary>
		/// Each get builds a new MvxCommand instance.
		/// </summary>
		public IMvxCommand ToggleSearchFieldVisibilityCommand => new MvxCommand (ToggleSearchFieldVisbility);

		public IMvxCommand ShowDetailViewModel => new MvxCommand (OnShowDetailViewModel);

		public IMvxCommand SynchronizeDepotCommand => new MvxCommand (OnSynchronizeDepot);

		public IMvxCommand CloseCommand => new MvxCommand (() => Close (this));

		#endregion

		#region Private Methods

		async Task UpdateDepotItems ()
		{
			try {
				// If account or its nullable Id is null, the exception is caught by the general
				// handler below and reported.
				await LoadDepotItems (account.Id.Value);
			} catch (UnexpectedDatabaseException ude) {
				exceptionReportingService.ReportUnexpectedDatabaseException (ude);
			} catch (Exception e) {
				exceptionReportingService.ReportException (e);
			} finally {
				// Shows the fallback when no list was ever assigned or the list is empty; after a
				// failed reload, the previously loaded list is kept and decides the result.
				if (AllDepotItems != null)
					ShowNoContentFallback = AllDepotItems.Count == 0;
				else
					ShowNoContentFallback = true;
			}
		}

		async Task LoadDepotItems (int accountId)
		{
			var items = await holdingsEntriesDataService.GetHoldingsEntriesForAccountId (accountId);
			var dataSource = new List<DepotViewItem> ();
			foreach (var item in items) {
				dataSource.Add (new DepotViewItem (item));
			}
			AllDepotItems = dataSource;
		}

		void FilterDepotItems ()
		{
			// A null list means nothing has loaded yet, so DepotItems is left as it is.
			if (AllDepotItems == null)
				return;

			if (string.IsNullOrEmpty (FilterString)) {
				DepotItems = AllDepotItems;
				return;
			}

			var dataSource = new List<DepotViewItem> ();
			foreach (var item in AllDepotItems) {
				// Keeps an item when the filter text occurs in any of six text fields, ignoring
				// case; a null field yields null, which the == true comparison treats as no match.
				// For example, filter "sap" matches the stock name "SAP SE".
				if ((item.StockName?.IndexOf (FilterString, StringComparison.OrdinalIgnoreCase) >= 0) == true
					|| (item.StockWkn?.IndexOf (FilterString, StringComparison.OrdinalIgnoreCase) >= 0) == true
					|| (item.StockIsin?.IndexOf (FilterString, StringComparison.OrdinalIgnoreCase) >= 0) == true
					|| (item.StockTotalValueDisplayString?.IndexOf (FilterString, StringComparison.OrdinalIgnoreCase) >= 0) == true
					|| (item.PriceOfIndividualStocks?.IndexOf (FilterString, StringComparison.OrdinalIgnoreCase) >= 0) == true
					|| (item.NumberOfStocksDisplayString?.IndexOf (FilterString, StringComparison.OrdinalIgnoreCase) >= 0) == true)
					dataSource.Add (item);
			}
			DepotItems = dataSource;
		}

		/// <summary>
		/// Wraps each total string in an AccountBalanceItem; only the string whose first position
		/// is the last index gets the sum title. For example, with ["A", "B"], only "B" is titled.
		/// </summary>
		IList<AccountBalanceItem> AccountBalanceValuesFrom (IList<string> sources)
		{
			var result = new List<AccountBalanceItem> ();
			foreach (var item in sources) {
				var balanceValues = new AccountBalanceItem {
					AccountBalanceDisplayString = item
				};
				if (sources.IndexOf (item) == sources.Count - 1)
					balanceValues.Title = NMResources.GetString ("depot_view_balance_sum");

				result.Add (balanceValues);
			}
			return result;
		}

		async Task SynchronizeDepot ()
		{
			try {
				// Set before any await, so the UI shows progress for the whole sequence; the
				// finally block clears it on every exit, including the early return below.
				IsSynchronizing = true;
				var memberContact = await bankContactDataService.GetBankContact (account.BankContactId);
				var x = await credentialsService.GetCredentialsForBankContact (memberContact);
				// Without credentials, the method stops without syncing or reloading.
				if (x == null)
					return;
				// Passes the base class TanChallengeCallback, so TAN prompts during the sync go
				// through the challenge process service.
				await synchronizationProcessService.SynchronizeAccountBalanceAndStatementsForAccount (account, x, TanChallengeCallback);
				// Reloads so the list reflects the holdings written by the sync.
				await UpdateDepotItems ();
			} catch (Exception e) {
				exceptionReportingService.ReportException (e);
			} finally {
				IsSynchronizing = false;
			}
		}

		async void DidReceiveUpdateHoldingsEntriesMessage (UpdateHoldingsEntriesMessage message)
		{
			// Handles the message by running the same reload path as Init.
			await UpdateDepotItems ();
		}
		#endregion

		#region Private Commands

		void ToggleSearchFieldVisbility ()
		{
			if (IsSearchFieldVisible)
				IsSearchFieldVisible = false;
			else
				IsSearchFieldVisible = true;
		}

		/// <summary>
		/// account.Id is nullable, and .Value throws if it has no value; the anonymous object
		/// passes the id to DepotDetailViewModel as a navigation parameter.
		/// </summary>
		void OnShowDetailViewModel ()
		{
			int? accountId = account.Id;
			ShowViewModel<DepotDetailViewModel> (new { accountId = accountId.Value });
		}

		/// <summary>
		/// Wraps the Task so it fits MvxCommand's Action signature; SynchronizeDepot catches and
		/// reports its own exceptions.
		/// </summary>
		async void OnSynchronizeDepot ()
		{
			await SynchronizeDepot ();
		}
		#endregion
	}
}
