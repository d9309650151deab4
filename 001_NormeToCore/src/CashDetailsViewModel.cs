/*
 * Shows the details of one cash slip: its barcode, amount, expiry, the linked account and text
 * chosen by the slip's type and state. Init first tries to use a slip handed over through the data
 * container service under a fixed key, and loads it from the cash processing service only if that
 * slip is absent, has a different SlipId or its account lookup fails. Setting the private Data and
 * Account properties raises change notifications for every display property derived from them.
 * IsProcessing is set while a load runs, and the commands let the view close the screen, open a
 * branch map or reload the current slip.
 */
using System;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Resources.Core;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class CashDetailsViewModel
        :
        BaseTanChallengeViewModel,
        INMCloseableViewModel
    {
        #region Constants

        /// <summary>
        /// Declared with new, so it hides any inherited member of the same name for code that uses
        /// this type.
        /// </summary>
        public new const Int32 PullToRefreshVisibilityInMillis = 250;

        // Fallback EAN used when the slip carries no barcode.
        private const String StandardEan13 = "4000000000006";

        #endregion

        #region Instance variables

        private readonly IBarCodeGeneratorService barCodeGeneratorService;
        private readonly ICashProcessingService cashProcessingService;
        private readonly IAccountDataService accountDataService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly IDataContainerService dataContainerService;

        private readonly IMvxMessenger messenger;

        /// <summary>
        /// The loaded slip; it stays null until Init or a refresh succeeds, and every display
        /// property falls back to an empty or null value while it is null.
        /// </summary>
        private CashSlip data;
        private Account account;
        private Boolean isProcessing;

        #endregion

        #region Instance constructor

        public CashDetailsViewModel(
            IBarCodeGeneratorService barCodeGeneratorService,
            ICashProcessingService cashProcessingService,
            IChallengeProcessService challengeProcessService,
            IAccountDataService accountDataService,
            IExceptionReportingService exceptionReportingService,
            IDataContainerService dataContainerService,
            IMvxMessenger messenger)
            :
            base(challengeProcessService)
        {
            this.barCodeGeneratorService = barCodeGeneratorService;
            this.cashProcessingService = cashProcessingService;
            this.accountDataService = accountDataService;
            this.exceptionReportingService = exceptionReportingService;
            this.dataContainerService = dataContainerService;
            this.messenger = messenger;
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Loads the slip and then the account whose IBAN the slip names; the base class's
        /// TanChallengeCallback is passed on so the service can raise a TAN challenge during the
        /// fetch. Any exception is reported with the flag true and IsProcessing is reset in
        /// finally. If the account lookup fails, Data keeps the slip that was just set.
        /// </summary>
        private async Task RefreshData(Int32 bankContactId, String slipId)
        {
            try
            {
                IsProcessing = true;

                Data = await this.cashProcessingService.GetCashSlip(bankContactId, slipId, async (bankContact, challengeType, challengeResponseData) =>
                    await TanChallengeCallback(bankContact, challengeType, challengeResponseData));

                Account = await accountDataService.GetAccountByIban(Data.Iban);
            }
            catch (Exception e)
            {
                this.exceptionReportingService.ReportException(e, true);
            }
            finally
            {
                IsProcessing = false;
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it or catch its errors. A slip passed in the
        /// container is used only when its SlipId equals the requested one, which saves a service
        /// call.
        /// </summary>
        public async void Init(Input data)
        {
            #region Navigation

            CashSlip passedData;

            if (this.dataContainerService.TryGetData<CashSlip>("CashNavigateSlipDataContainerKey", true, out passedData))
            {
                if (passedData.SlipId.Equals(data.SlipId))
                {
                    try
                    {
                        IsProcessing = true;

                        Data = passedData;

                        // If this lookup throws, the exception is reported and control falls out
                        // of the try to the refresh below, so the slip is loaded from the service
                        // after all.
                        Account = await accountDataService.GetAccountByIban(Data.Iban);

                        // The finally block still runs on this return, so IsProcessing is reset
                        // before the method ends.
                        return;
                    }
                    catch (Exception e)
                    {
                        this.exceptionReportingService.ReportException(e, true);
                    }
                    finally
                    {
                        IsProcessing = false;
                    }
                }
            }

            #endregion

            await RefreshData(data.BankContactId, data.SlipId);
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            #region Navigation

            String parameters;

            // When this container entry is present the screen closes itself as soon as it appears
            // again, after a 10 ms delay. The call passes false as its second argument, where Init
            // passes true.
            if (this.dataContainerService.TryGetData<String>("CashNavigationDataContainerKey", false, out parameters))
            {
                await Task.Delay(10);

                Close(this);
            }

            #endregion
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// This and the next four properties pick a resource string by slip type and return an
        /// empty string for a null slip or any other type.
        /// </summary>
        public String Title
        {
            get
            {
                switch (Data?.Type)
                {
                    case CashSlipType.Payment:
                        {
                            return NMResources.GetString("cash_details_view_payment_subtitle");
                        }

                    case CashSlipType.Payout:
                        {
                            return NMResources.GetString("cash_details_view_payout_subtitle");
                        }

                    default:
                        {
                            return "";
                        }
                }
            }
        }

        public String UsageHint
        {
            get
            {
                switch (this.Data?.Type)
                {
                    case CashSlipType.Payment:
                        {
                            return NMResources.GetString("cash_details_view_barcode_usage_hint_payment");
                        }

                    case CashSlipType.Payout:
                        {
                            return NMResources.GetString("cash_details_view_barcode_usage_hint_payout");
                        }

                    default:
                        {
                            return "";
                        }
                }
            }
        }

        public String AmountTitle
        {
            get
            {
                switch (this.Data?.Type)
                {
                    case CashSlipType.Payment:
                        {
                            return NMResources.GetString("cash_details_view_amount_title_payment");
                        }

                    case CashSlipType.Payout:
                        {
                            return NMResources.GetString("cash_details_view_amount_title_payout");
                        }

                    default:
                        {
                            return "";
                        }
                }
            }
        }

        public String AccountTitle
        {
            get
            {
                switch (this.Data?.Type)
                {
                    case CashSlipType.Payment:
                        {
                            return NMResources.GetString("cash_details_view_account_title_payment");
                        }

                    case CashSlipType.Payout:
                        {
                            return NMResources.GetString("cash_details_view_account_title_payout");
                        }

                    default:
                        {
                            return "";
                        }
                }
            }
        }

        public String Hint
        {
            get
            {
                switch (this.Data?.Type)
                {
                    case CashSlipType.Payment:
                        {
                            return NMResources.GetString("cash_details_view_hint_payment");
                        }

                    case CashSlipType.Payout:
                        {
                            return NMResources.GetString("cash_details_view_hint_payout");
                        }

                    default:
                        {
                            return "";
                        }
                }
            }
        }

        /// <summary>
        /// Private because the view binds to the derived properties instead. Every property
        /// computed from the slip must be listed in this setter, or the view will not update when a
        /// new slip arrives.
        /// </summary>
        private CashSlip Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;

                base.RaisePropertyChanged(() => Title);
                base.RaisePropertyChanged(() => UsageHint);
                base.RaisePropertyChanged(() => AmountTitle);
                base.RaisePropertyChanged(() => AccountTitle);
                base.RaisePropertyChanged(() => Hint);

                base.RaisePropertyChanged(() => Barcode);
                base.RaisePropertyChanged(() => ShowBarcodeOverlay);
                base.RaisePropertyChanged(() => BarcodeOverlayString);

                base.RaisePropertyChanged(() => AmountDisplayString);
                base.RaisePropertyChanged(() => ExpirationDateDisplayString);
            }
        }

        /// <summary>
        /// The setter notifies AccountName and AccountIban, the only properties derived from the
        /// account.
        /// </summary>
        private Account Account
        {
            get
            {
                return this.account;
            }

            set
            {
                this.account = value;

                base.RaisePropertyChanged(() => AccountName);
                base.RaisePropertyChanged(() => AccountIban);
            }
        }

        /// <summary>
        /// A new barcode is generated from the generator service on each read. An empty EAN, or the
        /// literal text "null", is replaced by StandardEan13, so a loaded slip always yields a
        /// barcode.
        /// </summary>
        public Int32[][] Barcode
        {
            get
            {
                if (this.Data == null)
                {
                    return null;
                }

                return barCodeGeneratorService.CreateBarcode(String.IsNullOrEmpty(this.Data.BarcodeEAN13) || this.Data.BarcodeEAN13 == "null" ? StandardEan13 : this.Data.BarcodeEAN13);
            }
        }

        /// <summary>
        /// True for every state except Pending. The overlay text below covers only Expired,
        /// Invalidated and Paid; for any other non-pending state it is null.
        /// </summary>
        public Boolean ShowBarcodeOverlay
        {
            get
            {
                return this.Data != null && this.Data.State != CashSlipState.Pending;
            }
        }

        public String BarcodeOverlayString
        {
            get
            {
                switch (this.Data?.State)
                {
                    case CashSlipState.Expired:
                    case CashSlipState.Invalidated:
                        {
                            return NMResources.GetString("cash_details_view_barcode_overlay_expired");
                        }

                    case CashSlipState.Paid:
                        {
                            return NMResources.GetString("cash_details_view_barcode_overlay_paid");
                        }

                    default:
                        {
                            return null;
                        }
                }
            }
        }

        public String AmountDisplayString
        {
            get
            {
                if (this.Data == null)
                {
                    return "";
                }

                // The amount is formatted with the symbol taken from the slip's currency
                // DisplayString.
                return this.Data.Amount.ToAmountStringWithCurrencySymbol(this.Data.Currency.DisplayString);
            }
        }

        /// <summary>
        /// Empty when there is no slip or the slip has no expiration date; otherwise the date is
        /// converted to local time and formatted by ToGermanDateTimeStringInLocalTime.
        /// </summary>
        public String ExpirationDateDisplayString
        {
            get
            {
                DateTime? expirationDate;

                if (this.Data == null)
                {
                    return "";
                }

                expirationDate = this.Data.ExpirationDate;

                if (!expirationDate.HasValue)
                {
                    return "";
                }

                return expirationDate.Value.ToGermanDateTimeStringInLocalTime();
            }
        }

        /// <summary>
        /// Prefers a non-empty DisplayName and otherwise returns Name; both branches give null
        /// while no account is loaded.
        /// </summary>
        public String AccountName
        {
            get
            {
                if (!String.IsNullOrEmpty(this.Account?.DisplayName))
                {
                    return this.Account.DisplayName;
                }

                return this.Account?.Name;
            }
        }

        public String AccountIban
        {
            get
            {
                return this.Account?.Iban;
            }
        }


        /// <summary>
        /// Raised by its string name, so renaming the property also requires changing the string
        /// passed to RaisePropertyChanged.
        /// </summary>
        public Boolean IsProcessing
        {
            get
            {
                return this.isProcessing;
            }

            set
            {
                this.isProcessing = value;

                base.RaisePropertyChanged("IsProcessing");
            }
        }


        /// <summary>
        /// Each read of this property and the two below creates a new command instance.
        /// </summary>
        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvvmCross.Core.ViewModels.MvxCommand(Close);
            }
        }

        public IMvxCommand ShowPoiMapCommand
        {
            get
            {
                return new MvvmCross.Core.ViewModels.MvxCommand(ShowPoiMap);
            }
        }

        public IMvxCommand RefreshDataCommand
        {
            get
            {
                // Binds the parameterless RefreshData overload, because the command takes no
                // arguments.
                return new MvvmCross.Core.ViewModels.MvxCommand(RefreshData);
            }
        }

        #region Event handler

        private void Close()
        {
            base.Close(this);
        }

        private void ShowPoiMap()
        {
            // Asks, through the messenger, for the point-of-interest map with the filter type
            // given in this call; this view model does not navigate itself.
            this.messenger.Publish(new ShowPointOfInterestViewModelMessage(this, MapFilterType.DRAVAVANCashBranch));
        }

        /// <summary>
        /// Reloads the slip that is already shown using its own BankContactId and SlipId, and does
        /// nothing before a first slip has been loaded.
        /// </summary>
        private async void RefreshData()
        {
            if (Data == null)
            {
                return;
            }

            await RefreshData(Data.BankContactId, Data.SlipId);
        }


        #endregion

        #endregion

        #region Input

        /// <summary>
        /// Navigation parameters for Init: SlipId is compared with the SlipId of a slip passed in
        /// the container, and the pair is used to fetch the slip when no matching slip was passed.
        /// </summary>
        public class Input
        {
            #region Instance properties

            public Int32 BankContactId { get; set; }

            public String SlipId { get; set; }

            #endregion
        }

        #endregion
    }
}
