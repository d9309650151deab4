/*
 * Drives a screen that lists cash slips and lets the user filter them by state. Each time the
 * screen appears it runs a fixed series of checks before loading slips: a return from the
 * terms-of-service screen, a close request, terms acceptance, account permissions, and a requested
 * shortcut. Loaded slips are paired with accounts looked up by IBAN and stored in AllItems.
 * Setting AllItems or FilterType re-runs the filter that fills Items. While the screen is visible,
 * a 30-second timer tells every item to update its expiration state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Timer;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class CashOverviewViewModel : BaseTanChallengeViewModel
	{
		public enum CashOverviewFilterType
		{
			PENDING,
			PAID,
			INVALIDATED
		}

		public const int PullToRefreshVisibilityInMillis = 250;
		/// <summary>
		/// Its bool value is read on appearance and passed to GetCashSlips as showPaid; when the
		/// key is absent the out value is false.
		/// </summary>
		public const String RefreshDataContainerKey = "CashRefreshDataContainerKey";
		/// <summary>
		/// Its value is one of the four CashNavigation…Value strings below, asking the screen to
		/// close or to forward to payout, payment or details on its next appearance.
		/// </summary>
		public const String CashNavigationDataContainerKey = "CashNavigationDataContainerKey";
		public const String CashNavigationPayoutDataContainerValue = "CashNavigationPayout";
		public const String CashNavigationPaymentDataContainerValue = "CashNavigationPayment";
		public const String CashNavigationDetailsDataContainerValue = "CashNavigationDetails";
		public const String CashNavigationCloseDataContainerValue = "CashNavigationClose";
		public const String NavigateBankContactDataContainerKey = "CashNavigateBankContactDataContainerKey";
		public const String NavigateSlipIdDataContainerKey = "CashNavigateSlipIdDataContainerKey";
		public const String NavigateSlipDataContainerKey = "CashNavigateSlipDataContainerKey";

		// 30 seconds
		private const int CashAutoRefreshIntervalInMillis = 30000;

		private readonly ICashToSService _cashToSService;
		private readonly IAccountDataService _accountDataService;
		private readonly ICashProcessingService _cashProcessingService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly IDataContainerService _dataContainerService;
		private readonly IMvxMessenger _messenger;
		private readonly INMDeviceInfoService _deviceInfoService;
		/// <summary>
		/// Created with the 30000 ms interval and RefreshViewModel as callback; started after slips
		/// load, cancelled on disappear, and restarted by each tick.
		/// </summary>
		private readonly NMTimer _refreshTimer;

		/// <summary>
		/// Non-null only between sending the user to the ToS screen and the next appearance, so
		/// OnViewModelWillAppear can recognise the return.
		/// </summary>
		private String _navigationToken;
		private CashOverviewFilterType _filterType;
		private IList<CashSlipListItem> _allItems;
		private IList<CashSlipListItem> _items;

		private bool _isProcessing;
		private bool _hasNoDravavanContact;
		private float _popoverYPositionForDetailPresentationOnIPad;
		private bool _hasCashPayoutAccount;
		private bool _hasCashPaymentAccount;

		public CashOverviewViewModel(
			ICashToSService cashToSService,
			IChallengeProcessService challengeProcessService, 
			IAccountDataService accountDataService, 
			ICashProcessingService cashProcessingService,
			IExceptionReportingService exceptionReportingService,
			IDataContainerService dataContainerService,
			IMvxMessenger messenger,
			INMDeviceInfoService deviceInfoService)
			: base(challengeProcessService)
		{
			_cashToSService = cashToSService;
			_accountDataService = accountDataService;
			_cashProcessingService = cashProcessingService;
			_exceptionReportingService = exceptionReportingService;
			_dataContainerService = dataContainerService;
			_messenger = messenger;
			_deviceInfoService = deviceInfoService;
			_refreshTimer = new NMTimer(CashAutoRefreshIntervalInMillis, RefreshViewModel);
			_navigationToken = null;
		}

		/// <summary>
		/// Checks run in order and stop at the first one that navigates. CheckPermissions must
		/// precede the payout and payment shortcuts because their CanExecute reads the flags it
		/// sets.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			// Check if we are returning from the ToS
			if (!String.IsNullOrEmpty(_navigationToken))
			{
				// Consume navigation token
				string navigationToken = _navigationToken;
				// Cleared before validation, so a token is checked on one appearance only, whether
				// or not it validates.
				_navigationToken = null;

				// Validate token
				if (_cashToSService.GetAndClearNavigationToken(navigationToken))
				{
					// Remove from back stack
					Close(this);

					// After closing, Android shows the finances screen and iPad shows the security
					// screen; any other device only closes.
					if (_deviceInfoService.Platform == NMPlatform.Android)
						ShowViewModel<FinancesViewModel>();
					else if (_deviceInfoService.FormFactor == NMFormFactor.Tablet && _deviceInfoService.Platform == NMPlatform.iOS)
						ShowViewModel<SecurityViewModel>();

					return;
				}
			}

			// Check if we should close
			String navigation;
			// The navigation value read here is reused by the shortcut checks below; if the lookup
			// fails it stays null and none of them match.
			if (_dataContainerService.TryGetData<String>(CashNavigationDataContainerKey, true, out navigation) && CashNavigationCloseDataContainerValue == navigation)
			{
				Close(this);
				return;
			}

			// Navigate to TOS if not accepted yet
			if (!await _cashToSService.HasAcceptedCurrentToS())
			{
				// Stored so the next OnViewModelWillAppear can tell that the user is coming back
				// from the ToS screen.
				_navigationToken = _cashToSService.AddNavigationToken();
				ShowViewModel<CashToSViewModel>(new CashToSViewModel.Input { Token = _navigationToken });
				return;
			}

			// Check permissions
			await CheckPermissions();

			// Check if we should navigate to a different screen
			if (navigation == CashNavigationPayoutDataContainerValue)
			{
				// Without a payout account the command cannot run, and the method falls through to
				// loading the list.
				if (ShowPayoutViewCommand.CanExecute())
				{
					ShowPayoutViewCommand.Execute();
					return;
				}
			}
			else if (navigation == CashNavigationPaymentDataContainerValue)
			{
				if (ShowPaymentViewCommand.CanExecute())
				{
					ShowPaymentViewCommand.Execute();
					return;
				}
			}
			else if (navigation == CashNavigationDetailsDataContainerValue)
			{
				// The single & evaluates both lookups, so both keys are read even when the first
				// is missing; navigation needs both to succeed.
				if (_dataContainerService.TryGetData<int>(NavigateBankContactDataContainerKey, true, out int bankContactId) & _dataContainerService.TryGetData<String>(NavigateSlipIdDataContainerKey, true, out String slipId))
				{
					ShowViewModel<CashDetailsViewModel>(new CashDetailsViewModel.Input { BankContactId = bankContactId, SlipId = slipId });
					return;
				}
			}

			// Refresh data
			_dataContainerService.TryGetData<bool>(RefreshDataContainerKey, true, out bool refreshData);
			// When no refresh flag was stored, refreshData is false, so paid slips are not
			// requested.
			await GetCashSlips(refreshData);

			// Start timer
			_refreshTimer.Start();
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			// Stop timer
			_refreshTimer.Cancel();
		}

		// Data binding

		public CashOverviewFilterType FilterType
		{
			get => _filterType;
			set
			{
				_filterType = value;

				// Filtering runs before the notifications, so Items is already updated when
				// bindings react to the new filter.
				PerformFilter();

				RaisePropertyChanged(nameof(FilterType));
				RaisePropertyChanged(() => NoDataText);
			}
		}

		public String NoDataText
		{
			get
			{
				// PENDING and any unlisted value fall to the default text.
				switch (FilterType)
				{
					case CashOverviewFilterType.PAID: return NMResources.GetString("cash_overview_view_list_no_data_label_paid");
					case CashOverviewFilterType.INVALIDATED: return NMResources.GetString("cash_overview_view_list_no_data_label_invalidated");
					default: return NMResources.GetString("cash_overview_view_list_no_data_label_pending");
				}
			}
		}

		public IList<CashSlipListItem> AllItems
		{
			get => _allItems;
			set
			{
				_allItems = value;

				PerformFilter();

				RaisePropertyChanged(nameof(AllItems));
			}
		}

		public IList<CashSlipListItem> Items
		{
			get => _items;
			set
			{
				_items = value;

				// HasNoData depends on Items, so it is re-announced with it.
				RaisePropertyChanged(() => Items);
				RaisePropertyChanged(() => HasNoData);
			}
		}

		public bool IsProcessing
		{
			get => _isProcessing;
			set
			{
				_isProcessing = value;

				RaisePropertyChanged(nameof(IsProcessing));
				RaisePropertyChanged(() => HasNoData);
			}
		}

		/// <summary>
		/// False while loading, so the empty-list text does not appear during a fetch; true for a
		/// null or empty Items.
		/// </summary>
		public bool HasNoData => !IsProcessing && (Items == null || Items.Count <= 0);

		public bool HasNoDravavanContact
		{
			get => _hasNoDravavanContact;
			set
			{
				_hasNoDravavanContact = value;

				RaisePropertyChanged(nameof(HasNoDravavanContact));
			}
		}

		public bool HasCashPayoutAccount
		{
			get => _hasCashPayoutAccount;
			set
			{
				_hasCashPayoutAccount = value;

				RaisePropertyChanged(nameof(HasCashPayoutAccount));
				// Re-raising the command makes bindings fetch a new command whose CanExecute sees
				// the updated flag.
				RaisePropertyChanged(() => ShowPayoutViewCommand);
			}
		}

		public bool HasCashPaymentAccount
		{
			get => _hasCashPaymentAccount;
			set
			{
				_hasCashPaymentAccount = value;

				RaisePropertyChanged(nameof(HasCashPaymentAccount));
				RaisePropertyChanged(() => ShowPaymentViewCommand);
			}
		}

		// Used on iPad to specify the detail popover's position relative to its associated barButton, in points
		public float PopoverYPositionForDetailPresentationOnIPad
		{
			get => _popoverYPositionForDetailPresentationOnIPad;
			set
			{
				_popoverYPositionForDetailPresentationOnIPad = value;

				RaisePropertyChanged(() => PopoverYPositionForDetailPresentationOnIPad);
			}
		}

		// Commands

		public IMvxCommand ShowPayoutViewCommand
		{
			get
			{
				// A new command on every get; CanExecute reads HasCashPayoutAccount at that
				// moment.
				return new MvxCommand(() => ShowPayout(), HasPayoutAccount);
			}
		}

		public IMvxCommand ShowPaymentViewCommand
		{
			get
			{
				return new MvxCommand(() => ShowPayment(), HasPaymentAccount);
			}
		}

		public IMvxCommand ShowPoiMapCommand
		{
			get
			{
				return new MvxCommand(() => ShowPoiMap());
			}
		}

		public IMvxCommand ShowCashSlipDetailsCommand
		{
			get
			{
				return new MvxCommand<CashSlipListItem>((CashSlipListItem cashSlip) => ShowCashSlipDetails(cashSlip));
			}
		}

		public IMvxCommand RefreshDataCommand => new MvxCommand(() => OnRefreshData());

		public IMvxCommand SetFilterCommand => new MvxCommand<CashOverviewFilterType>((CashOverviewFilterType filterType) => DoSetFilter(filterType));

		// Commands

		private async Task CheckPermissions()
		{
			try
			{
				// Item1 is the payout flag and Item2 the payment flag; on an exception both keep
				// their previous values, false by default.
				var permissions = await _cashProcessingService.HasCashPayoutAndPaymentAccount(false);

				HasCashPayoutAccount = permissions.Item1;
				HasCashPaymentAccount = permissions.Item2;
			}
			catch (Exception exception)
			{
				_exceptionReportingService.ReportException(exception);
			}
		}

		private async Task GetCashSlips(bool showPaid = false)
		{
			try
			{
				IsProcessing = true;

				// Item1 holds the slips; Item2 carries an exception that is reported after the
				// list has been applied, so a result with an error is still shown.
				var resultTuple = await _cashProcessingService.GetCashSlips(showPaid, TanChallengeCallback);

				var cashSlips = resultTuple.Item1;
				HasNoDravavanContact = false;

				// Convert to display items
				var items = new List<CashSlipListItem>();
				// The cache lives for one load, so each distinct IBAN is looked up once: three
				// slips on two IBANs cause two lookups.
				var accountDictionary = new Dictionary<String, Account>();
				foreach (var cashSlip in cashSlips)
				{
					// Try to resolve account
					var account = await ResolveAccount(accountDictionary, cashSlip.Iban);
					items.Add(new CashSlipListItem(cashSlip, account));
				}

				AllItems = items;

				var exception = resultTuple.Item2;
				if (exception != null)
					_exceptionReportingService.ReportException(exception);
			}
			catch (NoDravavanContactException)
			{
				// AllItems keeps its previous value here; only the contact flag changes.
				HasNoDravavanContact = true;
			}
			catch (Exception exception)
			{
				_exceptionReportingService.ReportException(exception);
			}
			finally
			{
				// Runs on every path, so HasNoData can become true again once loading ends.
				IsProcessing = false;
			}
		}

		private async Task<Account> ResolveAccount(IDictionary<String, Account> accountCache, String iban)
		{
			// Try cache
			if (accountCache.TryGetValue(iban, out Account account))
				return account;

			account = await _accountDataService.GetAccountByIban(iban);
			// Whatever the lookup returns is cached, so later slips with the same IBAN reuse it.
			accountCache[iban] = account;

			return account;
		}

		private void RefreshViewModel()
		{
			// Restart timer
			_refreshTimer.Start();

			// The timer is restarted before this check, so ticks keep coming even before any data
			// has loaded.
			if (AllItems == null)
				return;

			foreach (var item in AllItems)
				item.UpdateForExpirationDate();
		}

		private void PerformFilter()
		{
			// Show an empty list until data is ready
			if (AllItems == null)
			{
				// An empty list rather than null, matching the filtered case when AllItems is
				// empty.
				Items = new List<CashSlipListItem>();
				return;
			}
			
			Func<CashSlipListItem, bool> condition;
			switch (FilterType)
			{
				case CashOverviewFilterType.PAID:
					condition = (cashSlip) => cashSlip.State == CashSlipState.Paid;
					break;
				case CashOverviewFilterType.INVALIDATED:
					// INVALIDATED takes every state other than Paid and Pending.
					condition = (cashSlip) => cashSlip.State != CashSlipState.Paid && cashSlip.State != CashSlipState.Pending;
					break;
				case CashOverviewFilterType.PENDING:
				default:
					condition = (cashSlip) => cashSlip.State == CashSlipState.Pending;
					break;
			}

			// Builds a new list each time, so Items is independent of later changes to AllItems.
			Items = AllItems.Where(condition).ToList();
		}

		private async void OnRefreshData()
		{
			// Refresh including paid slips
			await GetCashSlips(true);
		}

		private void ShowPayout()
		{
			// Navigate
			ShowViewModel<CashCreatePayoutViewModel>();
		}

		private bool HasPayoutAccount()
		{
			return HasCashPayoutAccount;
		}

		private void ShowPayment()
		{
			// Navigate
			ShowViewModel<CashCreatePaymentViewModel>();
		}

		private bool HasPaymentAccount()
		{
			return HasCashPaymentAccount;
		}

		private void ShowPoiMap()
		{
			// Notify main app about it
			_messenger.Publish(new ShowPointOfInterestViewModelMessage(this, MapFilterType.DRAVAVANCashBranch));
		}

		private void ShowCashSlipDetails(CashSlipListItem cashSlip)
		{
			// Navigate
			ShowViewModel<CashDetailsViewModel>(new CashDetailsViewModel.Input() { BankContactId = cashSlip.Data.BankContactId, SlipId = cashSlip.Data.SlipId });
		}

		private void DoSetFilter(CashOverviewFilterType filterType)
		{
			// Goes through the property so filtering and notifications run as when binding sets
			// it.
			FilterType = filterType;
		}
	}
}
