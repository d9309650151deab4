/*
 * View model for the security check that confirms a cash payout order. InitImpl reads account id,
 * amount and currency from the navigation bundle, then loads the account and its bank contact.
 * SendOrderImpl sends the payout through the HBCI process service and hands any TAN challenge back
 * to the base class. ContinueOrder completes a pending challenge and keeps the returned cash slip.
 * UpdateForSuccessImpl leaves a refresh flag and slip navigation data in the data container
 * service under fixed keys, then closes the view. A pending challenge can be saved to user
 * preferences as JSON and restored together with its bank contact.
 */
namespace NormeTo.Core
{
    using System;
    using System.Threading.Tasks;
    using DDBAC.Net;
    using DDBAC.Net.FinTS;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform.Platform;
    using QuasaDex.Misc.Core.Device;
    using QuasaDex.Resources.Core;
    using QuasaDex.Security.Core.Fingerprint;
    using MvvmCross.Plugins.Messenger;

    public class CashSecurityCheckViewModel : SecurityCheckViewModel<IMvxBundle>
    {
        private readonly IBankContactDataService bankContactDataService;
        private readonly IAccountDataService accountDataService;
        private readonly IHbciProcessService hbciProcessService;
        private readonly IDataContainerService dataContainerService;
        private readonly IMvxJsonConverter converter;

        /// <summary>
        /// Order state filled by InitImpl; SendOrderImpl and ContinueOrder read the account and
        /// amount, so InitImpl must have completed before either runs.
        /// </summary>
        private Account account;
        private decimal amount;
        private Currency currency;
        /// <summary>
        /// Stays null until the bank returns a slip; UpdateForSuccessImpl writes navigation data
        /// only when it is set.
        /// </summary>
        private CashSlip cashSlip;

        public CashSecurityCheckViewModel(
            IDDBACContactProcessService ddbacContactProcessService, 
            ICredentialsService credentialsService,
            IUserPreferencesService userPreferencesService,
            INMFingerprintService fingerprintService,
            IMasterKeyService masterKeyService,
            IAsyncAlertService asyncAlertService,
            IBankContactDataService bankContactDataService,
            IAccountDataService accountDataService,
            IHbciProcessService hbciProcessService,
            IDataContainerService dataContainerService,
            INMDeviceInfoService deviceInfoService,
            IMvxMessenger messenger,
            IMvxJsonConverter converter,
            IChallengeProcessService challengeProcessService,
            IAutomatedTasksService automatedTasksService) : base(
                ddbacContactProcessService,
                credentialsService,
                userPreferencesService,
                fingerprintService,
                masterKeyService,
                asyncAlertService,
                deviceInfoService,
                messenger,
                challengeProcessService,
                automatedTasksService)
        {
            this.bankContactDataService = bankContactDataService;
            this.accountDataService = accountDataService;
            this.hbciProcessService = hbciProcessService;
            this.dataContainerService = dataContainerService;
            this.converter = converter;
            // Sets the base class's fingerprint hint to a cash-specific resource text.
            this._descriptionFingerPrint = NMResources.GetString("cash_security_check_view_input_hint_fingerprint");
            this.cashSlip = null;
        }

        protected override async Task<BankContact> InitImpl(IMvxBundle input)
        {
            // Missing bundle keys fall back to account id 0, amount zero and a Currency built from
            // a null abbreviation.
            var cashSecurityCheckData = CashSecurityCheckData.ToCashSecurityCheckData(input);
            this.amount = cashSecurityCheckData.Amount;
            this.currency = cashSecurityCheckData.Currency;

            // The account must be loaded first because its BankContactId selects the bank contact
            // returned to the base class.
            this.account = await accountDataService.GetAccountById(cashSecurityCheckData.AccountId).ConfigureAwait(false);
            return await this.bankContactDataService.GetBankContact(this.account.BankContactId).ConfigureAwait(false);
        }

        protected override async Task<TanChallenge> SendOrderImpl(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            // Uses the account's IBAN and the currency abbreviation; Item1 of the response is the
            // cash slip and Item2 the TAN challenge.
            var response = await this.hbciProcessService.CreateCashPayout(credentials, this.account.Iban, this.amount, this.currency.Abbreviation, challengeResponseCallback, true).ConfigureAwait(false);

            // A null slip does not overwrite one that is already stored.
            if (response.Item1 != null)
            {
                this.cashSlip = response.Item1;
            }

            return response.Item2;
        }

        protected override Task SynchronizeAfterSendingOrder()
        {
            // we don't need to run a synchronization after sending transaction
            return Task.FromResult(0);
        }

        protected override async Task UpdateForSuccessImpl()
        {
            // The refresh flag is stored on every success, even when no slip came back.
            this.dataContainerService.SaveData("CashRefreshDataContainerKey", true);

            // Slip navigation data is stored only if there is a slip with a non-empty SlipId and a
            // bank contact with an id; otherwise the next screen gets only the refresh flag.
            if (this.cashSlip != null && !string.IsNullOrEmpty(this.cashSlip.SlipId) && (this._bankContact?.Id).HasValue)
            {
                this.dataContainerService.SaveData(
                    "CashNavigationDataContainerKey",
                    "CashNavigationDetails");

                this.dataContainerService.SaveData(
                    "CashNavigateBankContactDataContainerKey",
                    this._bankContact.Id.Value);

                this.dataContainerService.SaveData(
                    "CashNavigateSlipIdDataContainerKey",
                    this.cashSlip.SlipId);

                this.dataContainerService.SaveData(
                    "CashNavigateSlipDataContainerKey",
                    this.cashSlip);
            }

            Close(this);

            // On platforms other than Android, subscribers are told through the messenger. On
            // Android, after a 50 ms pause following Close, the cash overview is shown with
            // ClearPresentationParams.
            if (_deviceInfoService.Platform != QuasaDex.Misc.Core.NMPlatform.Android)
            {
                _messenger.Publish<CashOrderSubmittedMessage>(new CashOrderSubmittedMessage(this));
            }
            else
            {
                await Task.Delay(50);
                ShowViewModel<CashOverviewViewModel>(null, PresentationParameters.ClearPresentationParams());
            }
        }

        protected override void UpdateForSuccessWithDelayedExecution()
        {
            Close(this);
        }

        protected override async Task ContinueOrder(TanChallenge tanChallenge)
        {
            // The returned slip replaces any slip kept by SendOrderImpl.
            var cashSlip = await this.hbciProcessService.ContinueCashPayoutTanChallenge(this._bankContact, tanChallenge);

            // if CashSlip.Iban is empty, we fill it now
            if (string.IsNullOrEmpty(cashSlip.Iban))
            {
                // The IBAN is taken from the account the order was sent for.
                cashSlip.Iban = this.account.Iban;
            }

            this.cashSlip = cashSlip;
        }

        protected override bool IsInputEmpty(IMvxBundle input)
        {
            // Only a null bundle counts as empty; a bundle without the expected keys passes and
            // gets the defaults from ToCashSecurityCheckData.
            return input == null;
        }

        protected override void SaveChallenge(bool sca)
        {
            // The challenge, the SCA flag and the nullable bank contact id are serialized
            // together, so RestoreChallenge can rebuild all three.
            var challengeData = this.converter.SerializeObject(new DataAndTanChallenge { TanChallenge = this._challenge, ForSCA = sca, BankContactId = this._bankContact?.Id });
            this._userPreferencesService.SaveTanChallengeData(
                challengeData,
                TypeOfTanChallenge.Cash);
        }

        protected override async Task<bool> RestoreChallenge(string data)
        {
            var deserialized = this.converter.DeserializeObject<DataAndTanChallenge>(data);

            // The challenge goes through PostDeserialize before use. If no bank contact id was
            // saved, _bankContact keeps its current value.
            this._challenge = PostDeserialize(deserialized.TanChallenge);
            if (deserialized.BankContactId.HasValue)
            {
                this._bankContact = await this.bankContactDataService.GetBankContact(deserialized.BankContactId.Value);
            }

            return deserialized.ForSCA;
        }

        /// <summary>
        /// JSON shape shared by SaveChallenge and RestoreChallenge; renaming a property breaks
        /// challenges that were already saved.
        /// </summary>
        public class DataAndTanChallenge
        {
            public TanChallenge TanChallenge { get; set; }
            public bool ForSCA { get; set; }
            public int? BankContactId { get; set; }
        }

        public class CashSecurityCheckData
        {
            public int AccountId { get; set; }
            public decimal Amount { get; set; }
            public Currency Currency { get; set; }

            /// <summary>
            /// Must use the same keys that ToCashSecurityCheckData reads. Currency is stored only
            /// as its abbreviation and rebuilt from that string, so any other Currency state is
            /// lost on the way.
            /// </summary>
            public IMvxBundle ToBundle()
            {
                var data = new MvxBundle();
                data.SaveData("AccountId", this.AccountId);
                data.SaveData("Amount", this.Amount);
                // Currency must be set before calling ToBundle.
                data.SaveData("Currency", this.Currency.Abbreviation);
                return data;
            }

            public static CashSecurityCheckData ToCashSecurityCheckData(IMvxBundle bundle)
            {
                return new CashSecurityCheckData
                {
                    AccountId = bundle.GetIntData("AccountId", 0),
                    Amount = bundle.GetDecimalData("Amount", decimal.Zero),
                    Currency = new Currency(bundle.GetStringData("Currency", null))
                };
            }
        }
    }
}
