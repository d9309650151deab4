/*
 * Drives the cash payout screen. It supplies localized texts, a maximum amount and a navigation
 * hint to the shared create-order base, and on submit navigates to CashSecurityCheckViewModel with
 * the account, amount and currency. While visible it listens for CashOrderSubmittedMessage and
 * closes itself when one arrives. It subscribes on appear and unsubscribes on disappear, and
 * _isCurrent gates the handler so a message arriving while the screen is hidden is ignored.
 */
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class CashCreatePayoutViewModel : AbstractCashCreateOrderViewModel
    {
        private MvxSubscriptionToken _dismissMessageToken;
        private bool _isCurrent;
        

        public CashCreatePayoutViewModel(IAccountDataService accountDataService,
            IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService,
            IMvxMessenger messenger, IDataContainerService dataContainerService, IChallengeProcessService challengeProcessService)
            : base(accountDataService, exceptionReportingService, deviceInfoService, messenger, dataContainerService, challengeProcessService)
        {
        }
        
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Keeps a repeated appear from adding a second subscription while a token is still
            // held.
            if (_dismissMessageToken == null)
            {
                _dismissMessageToken = _messenger.Subscribe<CashOrderSubmittedMessage>(OnCashOrderSubmitted);
            }
            
            _isCurrent = true;
        }

        public override void OnViewModelWillDisappear()
        {
            // Cleared first, so any message handled from here on no longer closes the view.
            _isCurrent = false;

            base.OnViewModelWillDisappear();

            if (_dismissMessageToken != null)
            {
                _messenger.Unsubscribe<CashOrderSubmittedMessage>(_dismissMessageToken);
                // Nulling the token lets the next appear subscribe again.
                _dismissMessageToken = null;
            }
        }

        public override string Title => NMResources.GetString("cash_create_payout_view_title_payout");
        public override string AmountLabel => NMResources.GetString("cash_create_payout_view_amount_title");
        public override string AccountLabel => NMResources.GetString("cash_create_payout_view_account_title");
        public override string Hint => NMResources.GetString("cash_create_payout_view_hint");

        protected override string NavigationHint => "CashNavigationPayout";

        /// <summary>
        /// Decimal with low word 30000 and scale 2, which is 300.00.
        /// </summary>
        public override decimal MaxOrderAmount => new decimal(30000, 0, 0, false, 2);
        
        protected override Task SubmitOrder()
        {
            CashSecurityCheckViewModel.CashSecurityCheckData inputData =
                new CashSecurityCheckViewModel.CashSecurityCheckData
                {
                    AccountId = Account.Id.Value,
                    Amount = _amount,
                    Currency = _currency
                };
            ShowViewModel<CashSecurityCheckViewModel>(inputData.ToBundle());

            // Navigation runs synchronously, so an already completed task satisfies the
            // Task-returning override.
            return Task.FromResult(0);
        }

        private async void OnCashOrderSubmitted(CashOrderSubmittedMessage obj)
        {
            if(!_isCurrent)
                return;

            Close(this);
            await Task.Delay(25);
        }
    }
}
