/*
 * Acts as the root of a tabbed UI. Commands open each tab's view model, and messenger
 * subscriptions react to events that switch tabs or update flags the view binds to. Stored user
 * preferences decide whether a pending remittance should be reopened. OnViewModelWillAppear
 * subscribes and OnViewModelWillDisappear releases those subscriptions, except the lock
 * subscription, which is created at most once and kept. Start first refreshes bank codes, then
 * opens four tabs in a fixed order on iOS tablets. Handlers branch on platform and form factor, so
 * iOS and Android reach the same tab by different routes.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class TabRootViewModel
		: QuasaDex.Core.Core.NMViewModel
	{
		#region Constructors

		/// <summary>
		/// Only stores the injected services; all work starts in Init, Start and the view lifecycle
		/// overrides.
		/// </summary>
		public TabRootViewModel(INMDeviceInfoService deviceInfoService, IUserPreferencesService userPreferencesService, IMvxMessenger messenger, IAppLockService appLockService, ICashProcessingService cashProcessingService, IDataContainerService dataContainerService, IExternalProgramService externalProgramService, IBankContactProcessService bankContactProcessService)
		{
			_deviceInfoService = deviceInfoService;
			_userPreferencesService = userPreferencesService;
			_messenger = messenger;
			_appLockService = appLockService;
			_cashProcessingService = cashProcessingService;
			_dataContainerService = dataContainerService;
			_externalProgramService = externalProgramService;
			_bankContactProcessService = bankContactProcessService;
		}

		#endregion

		#region Public Properties - State Access

		/// <summary>
		/// Either condition is enough. Example: no saved input data but external remittance data
		/// present gives true; saved input data with the "left on view" flag false and no external
		/// data gives false.
		/// </summary>
		private bool ShouldShowNewRemittanceViewModel
		{
			get 
			{
				if (_userPreferencesService.HasNewRemittanceInputData == true && _userPreferencesService.HasLeftApplicationOnNewRemittanceView == true)
				{
					return true;
				}

				return _userPreferencesService.HasRemittanceDataFromExternalSource;
			}
		}

		/// <summary>
		/// Unlike ShouldShowNewRemittanceViewModel, external data does not count here. It needs
		/// both the "left on view" flag and saved input data, and it turns false for good once
		/// ShowTabRemittanceViewModelCommand has taken its restore path and set
		/// _hasAlreadyShownRemittance.
		/// </summary>
		public bool ShouldShowNewRemittanceOnStart
		{
			get 
			{
				if (_hasAlreadyShownRemittance)
				{
					return false;
				}

				if (_userPreferencesService.HasLeftApplicationOnNewRemittanceView == false)
				{
					return false;
				}

				return _userPreferencesService.HasNewRemittanceInputData;
			}
		}

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged;
        /// its values come from UnreadPostDocumentCountChangedMessageHandler.
        /// </summary>
        public bool HasUnreadPostDocuments
        {
            get 
			{
				return _hasUnreadPostDocuments;
			}
			set 
			{
				_hasUnreadPostDocuments = value;
				RaisePropertyChanged(nameof(HasUnreadPostDocuments));
			}
        }

		/// <summary>
		/// Both flags are needed: "left on challenge" without an open challenge yields false.
		/// </summary>
		private bool ShouldShowTanChallengeViewModel 
		{
			get 
			{
				if (_userPreferencesService.HasTanChallenge)
				{
					return _userPreferencesService.HasLeftApplicationOnTanChallenge;
				}

				return false;
			}
		}

		private bool IsTanChallengeExpired 
		{
			get 
			{
				return _userPreferencesService.IsOpenTanChallengeExpired;
			}
		}

		private TypeOfTanChallenge TypeOfOpenTanChallenge
		{
			get 
			{
				return _userPreferencesService.TypeOfOpenTanChallenge;
			}
		}

		/// <summary>
		/// UpdateCashAccountPermissionsAsync sets this value, and the can-execute check of
		/// ShowCashViewModelCommand reads it; every assignment raises PropertyChanged.
		/// </summary>
		public bool HasCashAccount
		{
			get
			{
				return _hasCashAccount;
			}
			set
			{
				_hasCashAccount = value;
				RaisePropertyChanged(nameof(HasCashAccount));
			}
		}

		/// <summary>
		/// The view may set this callback; PIOShowPointOfInterestViewModelMessageHandlerAsync calls
		/// it with the message's filter before navigating, and skips it when it is null.
		/// </summary>
		public Action<MapFilterType> OnShowMapNavigationMessage
		{
			get
			{
				return _onShowMapNavigationMessage;
			}

			set
			{
				_onShowMapNavigationMessage = value;
			}
		}

        #endregion

		#region Public Methods, Overriden - Lifecycle

		/// <summary>
		/// A null input gives the same Default hint as the parameterless Input constructor.
		/// </summary>
		public void Init(Input input = null)
		{
			if (input != null)
			{
				_childrenPresentationHint = input.ChildrenPresentationHint;
			}
			else
			{
				_childrenPresentationHint = RootChildrenPresentationHint.Default;
			}
		}

		/// <summary>
		/// The bank code update is awaited and its exceptions are logged, so the tab setup below
		/// still runs. On iOS tablets the tabs open only after that update has finished or failed.
		/// </summary>
		public override async void Start()
		{
			base.Start();

			try
			{
				await this._bankContactProcessService.UpdateObsoleteDravavanBankCodes();
			}
			catch (Exception ex)
			{
				Mvx.TaggedError("APP_START", "Exception while updating obsolete bank codes: {0}.", ex);
			}

			// Each Execute call builds a new command and opens its tab in this order: finances,
			// map, post, more.
			if (_deviceInfoService.Platform == NMPlatform.iOS && _deviceInfoService.FormFactor == NMFormFactor.Tablet)
			{
				ShowTabFinancesViewModelCommand.Execute();
				ShowPointOfInterestViewModelCommand.Execute();
				ShowTabPostViewModelCommand.Execute();
				ShowMoreViewModelCommand.Execute();
			}
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// Each appearance replaces the stored token with a new subscription;
			// OnViewModelWillDisappear releases these five.
			this._unreadPostDocumentCountChangedMessageToken = _messenger.Subscribe<UnreadPostDocumentCountChangedMessage>(UnreadPostDocumentCountChangedMessageHandler);

			this._cashAccountPermissionsChangedMessageToken = _messenger.Subscribe<CashAccountPermissionsChangedMessage>(CashAccountPermissionsChangedMessageHandler);

			this._showPointOfInterestViewModelMessageToken = _messenger.Subscribe<ShowPointOfInterestViewModelMessage>(PIOShowPointOfInterestViewModelMessageHandlerAsync);

			this._showCashViewModelMessageToken = _messenger.Subscribe<ShowCashViewModelMessage>(ShowCashTabViewModelMessageHandler);

			this._newRemittanceExternalInputDataMessageToken = _messenger.Subscribe<NewRemittanceExternalInputDataMessage>(NewRemittanceExternalInputDataMessageHandler);

			// The null check keeps one lock subscription across repeated appearances, and
			// OnViewModelWillDisappear does not release it, so the lock handler stays subscribed
			// while the view is hidden.
			if (this._lockAppMessageToken == null)
			{
				this._lockAppMessageToken = _messenger.Subscribe<LockAppMessage>(LockAppMessageHandler);
			}

			// The message is published to this view model's own handler subscribed above, which
			// acts only on phones or Android. Example: on an iOS tablet the message is published
			// but no tab switch follows.
			if (_deviceInfoService.Platform == NMPlatform.iOS)
			{
				if (!_appLockService.IsLocked && ShouldShowNewRemittanceViewModel)
				{
					_messenger.Publish(new NewRemittanceExternalInputDataMessage(this));
				}
			}

			// Restarts the app lock inactivity timer on every appearance.
			_appLockService.ResetInactivityTimer(false);
		}

		public override void OnViewModelWillDisappear()
		{
            base.OnViewModelWillDisappear();

            // The null checks cover a disappearance without a preceding appearance, when no tokens
            // exist yet.
            if (this._unreadPostDocumentCountChangedMessageToken != null)
            {
                _messenger.Unsubscribe<UnreadPostDocumentCountChangedMessage>(this._unreadPostDocumentCountChangedMessageToken);
            }

			if (this._cashAccountPermissionsChangedMessageToken != null)
            {
                _messenger.Unsubscribe<CashAccountPermissionsChangedMessage>(this._cashAccountPermissionsChangedMessageToken);
            }

			if (this._showPointOfInterestViewModelMessageToken != null)
			{
				_messenger.Unsubscribe<ShowPointOfInterestViewModelMessage>(this._showPointOfInterestViewModelMessageToken);
			}

			if (this._showCashViewModelMessageToken != null)
			{
				_messenger.Unsubscribe<ShowCashViewModelMessage>(this._showCashViewModelMessageToken);
			}

			if (this._newRemittanceExternalInputDataMessageToken != null)
			{
				_messenger.Unsubscribe<NewRemittanceExternalInputDataMessage>(this._newRemittanceExternalInputDataMessageToken);
			}
		}

        #endregion

        #region Public Commands

		public IMvxCommand ShowTabRemittanceViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// With a pending remittance, the first execution switches to the remittance
					// tab with switch-tab parameters and sets the flag. Later executions take the
					// plain path. Example: first tap restores, second tap opens normally.
					if (this.ShouldShowNewRemittanceOnStart)
					{
						NewRemittanceViewModel.Input input = null;
						this.ShowViewModel<TabRemittanceViewModel>(input, PresentationParameters.SwitchTabPresentationParams(RootTabItemType.Remittance));
						this._hasAlreadyShownRemittance = true;
					}
					else
					{
						this.ShowViewModel<TabRemittanceViewModel>();
					}
				});
			}
		}

		public IMvxCommand ShowTabFinancesViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					this.ShowViewModel<TabFinancesViewModel>();
				});
			}
		}

		public IMvxCommand ShowPointOfInterestViewModelCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<PointOfInterestMapViewModel>();
                });
            }
        }

		public IMvxCommand ShowTabPostViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					this.ShowViewModel<TabPostRootViewModel>();
				});
			}
		}

		public IMvxCommand ShowMoreViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					this.ShowViewModel<TabMoreViewModel>();
				});
			}
		}

		public IMvxCommand ShowCashViewModelCommand
		{
			get
			{
                // The getter builds a new command each time, so the can-execute lambda reads
                // HasCashAccount when it is evaluated, not when it is bound.
                return new MvxCommand(
					() =>
					{
						this.ShowViewModel<CashOverviewViewModel>();
					},
					() =>
					{
						return this.HasCashAccount;
					});
			}
		}

		public IMvxCommand ShowFAQCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// Opens the browser at the URL stored in the "link_app_faq" string resource.
					this._externalProgramService.OpenBrowser(NMResources.GetString("link_app_faq"));
				});
			}
		}

        #endregion

		#region Private Methods, Event Handlers

		private void UnreadPostDocumentCountChangedMessageHandler(UnreadPostDocumentCountChangedMessage message)
		{
			HasUnreadPostDocuments = message.HasUnreadPostDocuments;
		}

		/// <summary>
		/// UpdateCashAccountPermissionsAsync catches its own exceptions, so this async void handler
		/// does not surface failures from the permission check.
		/// </summary>
		private async void CashAccountPermissionsChangedMessageHandler(CashAccountPermissionsChangedMessage message)
		{
            await UpdateCashAccountPermissionsAsync();
		}

		/// <summary>
		/// The callback runs on every platform before navigation.
		/// </summary>
		private async void PIOShowPointOfInterestViewModelMessageHandlerAsync(ShowPointOfInterestViewModelMessage message)
		{
			this.OnShowMapNavigationMessage?.Invoke(message.PointOfInterestFilterOption);

			// Android goes through the plain map command. Other platforms switch to the Map tab
			// and publish the filter change 100 ms after the tab switch request, not right away.
			if (_deviceInfoService.Platform == NMPlatform.Android)
			{
				this.ShowPointOfInterestViewModelCommand.Execute();
			}
			else
			{
				this.ShowViewModel<PointOfInterestMapViewModel>(presentationBundle: PresentationParameters.SwitchTabPresentationParams(RootTabItemType.Map));

				await Task.Delay(100);

				_messenger.Publish(new PointOfInterestFilterSearchOptionChangeMessage(this, message.PointOfInterestFilterOption));
			}
		}

		/// <summary>
		/// Only iOS reacts. The navigation argument is saved under a fixed key before the More tab
		/// is shown, so it is already stored when that tab opens.
		/// </summary>
		private void ShowCashTabViewModelMessageHandler(ShowCashViewModelMessage message)
		{
			if (_deviceInfoService.Platform == NMPlatform.iOS)
			{
				this._dataContainerService.SaveData("CashNavigationDataContainerKey", message.NavigationArgument);
				this.ShowViewModel<TabMoreViewModel>(presentationBundle: PresentationParameters.SwitchTabPresentationParams(RootTabItemType.More));
			}
		}

		private void NewRemittanceExternalInputDataMessageHandler(NewRemittanceExternalInputDataMessage message)
		{
			// Matches any phone or any Android device; an iOS tablet ignores the message.
			if (_deviceInfoService.FormFactor == NMFormFactor.Phone || _deviceInfoService.Platform == NMPlatform.Android)
			{
				this.ShowViewModel<TabRemittanceViewModel>(presentationBundle: PresentationParameters.SwitchTabPresentationParams(RootTabItemType.Remittance));
			}
		}

		/// <summary>
		/// Each lock message shows the unlock view model again; repeated messages are not filtered
		/// here.
		/// </summary>
		private void LockAppMessageHandler(LockAppMessage message)
		{
			this.ShowViewModel<AppUnlockViewModel>();
		}

        #endregion

		#region Private Methods

        /// <summary>
        /// Any failure sets HasCashAccount to false, which disables ShowCashViewModelCommand, and
        /// logs a warning instead of rethrowing.
        /// </summary>
        private async Task UpdateCashAccountPermissionsAsync()
        {
			try
			{
				this.HasCashAccount = await this._cashProcessingService.HasCashAccount();
			}
			catch (Exception ex)
			{
				Mvx.TaggedWarning("RootView", "Failed to check cash account permissions.", ex);
				this.HasCashAccount = false;
			}
        }

        #endregion

        #region Public Models

        /// <summary>
        /// Navigation parameter for Init; the hint has a private setter, so it is fixed at
        /// construction and defaults to Default.
        /// </summary>
        public class Input
		{
			public Input()
			{
				this.ChildrenPresentationHint = RootChildrenPresentationHint.Default;
			}

			public Input(RootChildrenPresentationHint childrenPresentationHint)
			{
				this.ChildrenPresentationHint = childrenPresentationHint;
			}

			public RootChildrenPresentationHint ChildrenPresentationHint { get; private set; }
		}
        #endregion

        #region Private Fields

        private readonly INMDeviceInfoService _deviceInfoService;
		private readonly IUserPreferencesService _userPreferencesService;
		private readonly IMvxMessenger _messenger;
		private readonly IAppLockService _appLockService;
		private readonly ICashProcessingService _cashProcessingService;
		private readonly IDataContainerService _dataContainerService;
		private readonly IExternalProgramService _externalProgramService;
		private readonly IBankContactProcessService _bankContactProcessService;

		/// <summary>
		/// Only ShowTabRemittanceViewModelCommand sets this, and nothing here resets it, so the
		/// restore path runs at most once per instance.
		/// </summary>
		private bool _hasAlreadyShownRemittance = false;

		private RootChildrenPresentationHint _childrenPresentationHint;

		/// <summary>
		/// These tokens hold the subscriptions made in OnViewModelWillAppear and are passed back to
		/// Unsubscribe in OnViewModelWillDisappear.
		/// </summary>
		private MvxSubscriptionToken _unreadPostDocumentCountChangedMessageToken;
		private MvxSubscriptionToken _cashAccountPermissionsChangedMessageToken;
		private MvxSubscriptionToken _showPointOfInterestViewModelMessageToken;
        private MvxSubscriptionToken _showCashViewModelMessageToken;
        private MvxSubscriptionToken _lockAppMessageToken;
		private MvxSubscriptionToken _newRemittanceExternalInputDataMessageToken;

		private bool _hasUnreadPostDocuments;
		private bool _hasCashAccount;

		private Action<MapFilterType> _onShowMapNavigationMessage;

		#endregion
	}
}
