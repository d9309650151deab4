/*
 * Loads bank contacts when started and shows a follow-up screen chosen by whether contacts exist,
 * whether the first one is approved and the device platform. Start subscribes a one-shot handler
 * and then loads contacts, which sets HasBankContacts and raises the private event. The follow-up
 * screen needs both the load to finish and the view to appear, in either order: whichever comes
 * second calls ShowReplacingViewIfNeeded. The _didPushReplacingViewController flag, checked by
 * both paths, keeps it from running twice.
 */
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
    public class TabFinancesViewModel : NMViewModel
    {
        private readonly IBankContactDataService bankContactDataService;
        private readonly QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService;
        /// <summary>
        /// True between will-appear and will-disappear, and read by the load handler to decide
        /// whether navigation can happen yet.
        /// </summary>
        private volatile bool isAppeared;
        private volatile bool _viewDidLoad;
        /// <summary>
        /// Set on the first navigation and never cleared, so the follow-up screens are pushed at
        /// most once per instance.
        /// </summary>
        private volatile bool _didPushReplacingViewController;
        private System.Collections.Generic.IList<BankContact> _bankContacts;
        private event System.EventHandler _bankContactsUpdated;
        private FinancesViewBankContactUpdateState _hasBankContacts;

        public TabFinancesViewModel(IBankContactDataService bankContactDataService, QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService)
        {
            this.bankContactDataService = bankContactDataService;
            this.deviceInfoService = deviceInfoService;
            // Stays Unknown until LoadBankContactsAsync finishes.
            this._hasBankContacts = FinancesViewBankContactUpdateState.Unknown;
        }

        public override async void Start()
        {
            base.Start();
            // Subscribing before the load makes sure the raise at the end of LoadBankContactsAsync
            // reaches this handler.
            this._bankContactsUpdated += this.OnBankContactsLoaded;
            await this.LoadBankContactsAsync();
        }

        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            this.isAppeared = true;
            // Covers the case where contacts finished loading before the view appeared; otherwise
            // OnBankContactsLoaded does the navigation.
            if (this._viewDidLoad && !this._didPushReplacingViewController)
            {
                this.ShowReplacingViewIfNeeded();
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            this.isAppeared = false;
        }

        public FinancesViewBankContactUpdateState HasBankContacts
        {
            get
            {
                return this._hasBankContacts;
            }

            set
            {
                this._hasBankContacts = value;
                this.RaisePropertyChanged(nameof(HasBankContacts));
            }
        }

        private async System.Threading.Tasks.Task LoadBankContactsAsync()
        {
            var bankContacts = await this.bankContactDataService.GetBankContacts(true);
            this._bankContacts = bankContacts;
            // An empty list gives HasNoBankContact, and one or more contacts give HasBankContact.
            if (this._bankContacts.Count <= 0)
            {
                this.HasBankContacts = FinancesViewBankContactUpdateState.HasNoBankContact;
            }
            else
            {
                this.HasBankContacts = FinancesViewBankContactUpdateState.HasBankContact;
            }

            this.OnBankContactsUpdated();
        }

        private void OnBankContactsUpdated()
        {
            this._bankContactsUpdated?.Invoke(this, System.EventArgs.Empty);
        }

        private void OnBankContactsLoaded(object sender, System.EventArgs args)
        {
            // Removes itself, so later raises of the event no longer trigger navigation.
            this._bankContactsUpdated -= this.OnBankContactsLoaded;
            this._viewDidLoad = true;
            if (this.isAppeared && !this._didPushReplacingViewController)
            {
                this.ShowReplacingViewIfNeeded();
            }
        }

        private void ShowReplacingViewIfNeeded()
        {
            // The flag is set before navigating, so a later appear or load callback sees it and
            // skips.
            this._didPushReplacingViewController = true;
            this.ShowViewModel<FinancesViewModel>();

            // Both Unknown and HasNoBankContact take this branch: Android also gets the
            // no-movements fallback list, and other platforms stay on FinancesViewModel.
            if (this.HasBankContacts != FinancesViewBankContactUpdateState.HasBankContact)
            {
                if (this.deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
                {
                    AccountMovementListViewModel.Input fallbackInput = AccountMovementListViewModel.Input.CreateNoMovementsFallbackInput();
                    this.ShowViewModel<AccountMovementListViewModel>(fallbackInput);
                }

                return;
            }

            // Only the first contact is examined, and the list is non-empty here because the state
            // is HasBankContact.
            var bankContact = this._bankContacts[0];

            if (bankContact.Characteristics.IsApproved)
            {
                AccountMovementListViewModel.Input input = AccountMovementListViewModel.Input.CreateEmptyScreenInput();
                this.ShowViewModel<AccountMovementListViewModel>(input);
                return;
            }

            // A contact that is not approved and has no Id gets no further screen.
            if (!this._bankContacts[0].Id.HasValue)
            {
                return;
            }

            var bankContactId = this._bankContacts[0].Id.Value;
            if (this.deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                // The id is passed as an anonymous-object parameter named bankContactId, and only
                // Android shows the activation screen.
                this.ShowViewModel<ActivateBankContactViewModel>(new { bankContactId = bankContactId });
            }
        }
    }
}
