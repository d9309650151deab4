/*
 * Loads one point of interest and turns it into a list of display rows, plus commands for calling,
 * emailing, opening maps and starting cash payouts or payments. Init chooses the source. It uses
 * the cash branch service with a store id, or the generic data service with a numeric id. It sets
 * Poi, the two account flags and PoiType, then awaits LoadPoi, which reads Poi and PoiType and so
 * must run after them. LoadPoi builds the rows through MakeSchedule and MakeDetailInformation and
 * publishes them in one assignment to ViewItems. Rows hold the command properties, so tapping a
 * row reaches the phone, sharing, map or navigation calls below.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using System.Text;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class PoiInfoViewModel : NMViewModel
    {
        private readonly IPointOfInterestDataService _pointOfInterestDataService;
        private readonly IPhoneCallService _phoneCallService;
        private readonly ISharingService _sharingService;
        private readonly IOpenMapApplicationService _openMapApplicationService;
        private readonly ICashBranchesProcessService _cashBranchesProcessService;
        private readonly ICashLogoService _cashLogoService;
        private readonly ICashProcessingService _cashProcessingService;
        private readonly ICashToSService _cashToSService;
        private PointOfInterest _poi;
        private bool _hasCashPayoutAccount;
        private bool _hasCashPaymentAccount;
        private IList<ViewItem> _viewItems;
        private PoiInfoViewState _viewState;
        private PointOfInterestType _poiType;

        /// <summary>
        /// Navigation parameter for Init. CashBranch decides whether StoreId or Id is read; the
        /// other value is ignored.
        /// </summary>
        public class Input
        {
            private bool _cashBranch;
            private int _id;
            private string _storeId;

            public bool CashBranch
            {
                get
                {
                    return _cashBranch;
                }
                set
                {
                    _cashBranch = value;
                }
            }

            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    _id = value;
                }
            }

            public string StoreId
            {
                get
                {
                    return _storeId;
                }
                set
                {
                    _storeId = value;
                }
            }
        }

        public PoiInfoViewModel(IPointOfInterestDataService pointOfInterestDataService, IPhoneCallService phoneCallService, ISharingService sharingService, IOpenMapApplicationService openMapApplicationService, ICashBranchesProcessService cashBranchesProcessService, ICashLogoService cashLogoService, ICashProcessingService cashProcessingService, ICashToSService cashToSService)
        {
            _pointOfInterestDataService = pointOfInterestDataService;
            _phoneCallService = phoneCallService;
            _sharingService = sharingService;
            _openMapApplicationService = openMapApplicationService;
            _cashBranchesProcessService = cashBranchesProcessService;
            _cashLogoService = cashLogoService;
            _cashProcessingService = cashProcessingService;
            _cashToSService = cashToSService;
        }

        /// <summary>
        /// The caller cannot await this async void method, so bindings learn of Poi, the flags and
        /// ViewItems only through property change notifications as each await completes.
        /// </summary>
        public async void Init(Input input)
        {
            if (input.CashBranch)
            {
                Poi = await _cashBranchesProcessService.GetCurrentCashBranch(input.StoreId);

                // Cash accounts are looked up only after the current terms are accepted; otherwise
                // both flags are forced false, which disables the payout and payment commands.
                if (await _cashToSService.HasAcceptedCurrentToS())
                {
                    // Item1 of the returned pair feeds the payout flag and Item2 the payment flag.
                    var result = await _cashProcessingService.HasCashPayoutAndPaymentAccount(true);

                    HasCashPayoutAccount = result.Item1;
                    HasCashPaymentAccount = result.Item2;
                }
                else
                {
                    HasCashPayoutAccount = false;
                    HasCashPaymentAccount = false;
                }
            }
            else
            {
                // Non-cash points never enable payout or payment, so both flags are cleared here.
                Poi = await _pointOfInterestDataService.GetPointOfInterestById(input.Id);

                HasCashPayoutAccount = false;
                HasCashPaymentAccount = false;
            }

            // PoiType is copied before LoadPoi because LoadPoi's logo and closing-time branches
            // test PoiType, not Poi.Type.
            PoiType = Poi.Type;

            await LoadPoi();
        }

        public PointOfInterest Poi
        {
            get { return _poi; }
            set { _poi = value; RaisePropertyChanged("Poi"); }
        }
        public bool HasCashPayoutAccount
        {
            get
            {
                return _hasCashPayoutAccount;
            }
            set
            {
                _hasCashPayoutAccount = value;
                RaisePropertyChanged("HasCashPayoutAccount");
                // ShowPayoutViewCommand builds a new command on every read, so raising its change
                // makes bindings fetch a fresh instance whose CanExecute reflects the new flag.
                RaisePropertyChanged(() => ShowPayoutViewCommand);
            }
        }

        public bool HasCashPaymentAccount
        {
            get
            {
                return _hasCashPaymentAccount;
            }
            set
            {
                _hasCashPaymentAccount = value;
                RaisePropertyChanged("HasCashPaymentAccount");
                // Same refresh as for payout, so the payment command's enabled state follows
                // HasCashPaymentAccount.
                RaisePropertyChanged(() => ShowPaymentViewCommand);
            }
        }

        public IList<ViewItem> ViewItems
        {
            get { return _viewItems; }
            set { _viewItems = value; RaisePropertyChanged("ViewItems"); }
        }

        public PoiInfoViewState ViewState
        {
            get { return _viewState; }
            set { _viewState = value; RaisePropertyChanged("ViewState"); }
        }

        public PointOfInterestType PoiType
        {
            get { return _poiType; }
            set { _poiType = value; RaisePropertyChanged("PoiType"); }
        }

        /// <summary>
        /// Each of these expression-bodied properties returns a new command instance on every
        /// access.
        /// </summary>
        public IMvxCommand PhoneCallCommand => new MvxCommand(PerformPhoneCall);

        public IMvxCommand EMailCommand => new MvxCommand(ShareInfo);

        public IMvxCommand ShowPhoneOpeningsDetailViewModelCommand => new MvxCommand(ShowPhoneOpeningDetail);

        /// <summary>
        /// Takes the point from the binding's command parameter instead of using _poi.
        /// </summary>
        public IMvxCommand OpenSystemMapApplicationCommand => new MvxCommand<PointOfInterest>(OpenSystemMapApplication);

        public IMvxCommand ShowPayoutViewCommand => new MvxCommand(ShowPayoutViewModel, CanShowPayout);

        public IMvxCommand ShowPaymentViewCommand => new MvxCommand(ShowPaymentViewModel, CanShowPayment);

        /// <summary>
        /// Row order is fixed: header, phone, email, schedule, then equipment. Each optional row
        /// appears only when its source data is non-empty.
        /// </summary>
        private async Task LoadPoi()
        {
            List<ViewItem> items = new List<ViewItem>();

            byte[] logo = null;

            // A logo is fetched only for DRAVAVANCashBranch points that have a logo URL; every
            // other point gets a null logo.
            if (PoiType == PointOfInterestType.DRAVAVANCashBranch && !string.IsNullOrEmpty(Poi.LogoUrl))
            {
                try
                {
                    logo = await _cashLogoService.GetLogo(Poi.LogoUrl);
                }
                catch (Exception e)
                {
                    // A failed download is logged and swallowed, so the header is still built,
                    // just without a logo.
                    Mvx.TaggedError("POI", "Failed to load logo.", e);
                }
            }

            // ClosesIn holds text only for cash branches. With MinutesUntilClose = 45, the "closes
            // in" format string receives "45". With no value it shows the closed text. Other types
            // get an empty string.
            items.Add(new PoiInfoViewModelNameAndAddressViewItem
            {
                Name = _poi.Name,
                Address = _poi.Address,
                PoiType = _poi.Type,
                Logo = logo,
                ClosesIn = PoiType == PointOfInterestType.DRAVAVANCashBranch ? (_poi.MinutesUntilClose != null) ? string.Format(NMResources.GetString("pointofinterest_details_closes_in"), new object[] { _poi.MinutesUntilClose.Value.ToString() }) : NMResources.GetString("pointofinterest_details_closed") : ""
            });

            // HasInfo marks that extra phone text exists. The second command opens that text and
            // does nothing when it is empty.
            if (!string.IsNullOrEmpty(_poi.PhoneNumber))
            {
                items.Add(new PoiInfoViewModelInfoViewItem
                {
                    Title = _poi.PhoneNumber,
                    Image = new ImageResource {ResourceName = "icon_phone_green"},
                    HasInfo = !string.IsNullOrEmpty(_poi.TextPhone),
                    Command = this.PhoneCallCommand,
                    SecondCommand = this.ShowPhoneOpeningsDetailViewModelCommand
                });
            }

            if (!string.IsNullOrEmpty(_poi.Email))
            {
                items.Add(new PoiInfoViewModelInfoViewItem
                {
                    Title = _poi.Email,
                    Image = new ImageResource {ResourceName = "icon_brief_green"},
                    Command = this.EMailCommand
                });
            }

            // The schedule row nests its own item list: opening times first, then advice hours if
            // present.
            if (!string.IsNullOrEmpty(_poi.OpeningTimes))
            {
                items.Add(new PoiInfoViewModelInfoListViewItem
                {
                    Title = NMResources.GetString("pointofinterestmap_schedule"),
                    Image = new ImageResource {ResourceName = "icon_clock_green"},
                    Items = MakeSchedule(_poi)
                });
            }

            IList<ViewItem> detailInformation = MakeDetailInformation(_poi);

            // The equipment row is added only when at least one feature line or equipment text
            // exists.
            if (detailInformation != null && detailInformation.Count > 0)
            {
                items.Add(new PoiInfoViewModelInfoListViewItem
                {
                    Title = NMResources.GetString("pointofinterestmap_equipment"),
                    Image = new ImageResource {ResourceName = "ic_inventory_green"},
                    Items = detailInformation
                });
            }

            // Assigning the finished list once raises a single ViewItems notification rather than
            // one per row.
            ViewItems = items;
        }

        private List<ViewItem> MakeSchedule(PointOfInterest location)
        {
            // Opening times are always the first entry. The caller only builds the schedule when
            // OpeningTimes is non-empty.
            List<ViewItem> result = new List<ViewItem>() { new PoiInfoViewModelOpeningsViewItem() { Title = location.OpeningTimes } };

            if (!String.IsNullOrEmpty(location.AdviceHours))
            {
                result.Add(new PoiInfoViewModelOpeningsViewItem() { Title = location.AdviceHours });
            }

            return result;
        }

        /// <summary>
        /// Returns zero, one or two items. The first joins one localized line per feature flag; the
        /// second is the free-text equipment field.
        /// </summary>
        private List<ViewItem> MakeDetailInformation(PointOfInterest location)
        {
            
            List<ViewItem> result = new List<ViewItem>();
            StringBuilder builder = new StringBuilder();
            
            if (location.CanDispense)
                builder.AppendLine(NMResources.GetString("point_of_interest_info_view_dispenser_title"));

            if (location.CanDeposit)
                builder.AppendLine(NMResources.GetString("point_of_interest_info_view_deposit_title"));

            if (location.HasPrinter)
                builder.AppendLine(NMResources.GetString("point_of_interest_info_view_printer_title"));

            if (location.HasWlan)
                builder.AppendLine(NMResources.GetString("point_of_interest_info_view_wlan_title"));

            if (location.DisabilityAccess)
                builder.AppendLine(NMResources.GetString("point_of_interest_info_view_disability_title"));

            // Cash branches always get this extra line, independent of the hardware flags.
            if (location.Type == PointOfInterestType.DRAVAVANCashBranch)
                builder.AppendLine(NMResources.GetString("point_of_interest_info_view_dravavan_cash_title"));

            // Trim drops the line break left by the last AppendLine. For example, CanDispense and
            // HasWlan yield two lines with one break between them. With no flags set the string is
            // empty and no item is added.
            string info = builder.ToString().Trim();

            if (!string.IsNullOrEmpty(info))
            {
                PoiInfoViewModelOpeningsViewItem commonInfo = new PoiInfoViewModelOpeningsViewItem()
                {
                    Title = info
                };
                result.Add(commonInfo);
            }

            if (!string.IsNullOrEmpty(location.Equipment))
            {
                PoiInfoViewModelOpeningsViewItem equipment = new PoiInfoViewModelOpeningsViewItem()
                {
                    Title = location.Equipment
                };
                result.Add(equipment);
            }

            return result;
        }

        private void PerformPhoneCall()
        {
            // The phone text becomes the confirmation alert's message, with localized title and
            // button labels.
            _phoneCallService.StartPhoneCall(_poi.PhoneNumber, true, NMResources.GetString("pointofinterestmap_details_callAlert_Title"), _poi.TextPhone, NMResources.GetString("pointofinterestmap_details_callAlert_ConfirmButton"), NMResources.GetString("pointofinterestmap_details_callAlert_DismissButton"));
        }

        private void ShareInfo()
        {
            // The format string receives name, phone number, address and opening times as
            // arguments 0 to 3, in that order.
            string body = string.Format(NMResources.GetString("pointofinterest_details_share_info_format"), _poi.Name, _poi.PhoneNumber, _poi.Address, _poi.OpeningTimes);
            // The first two arguments are empty strings, so only the body carries the point's
            // data.
            _sharingService.SendEmail("", "", body, true);
        }

        private void ShowPhoneOpeningDetail()
        {
            // Without phone text there is nothing to show, so navigation is skipped.
            if (string.IsNullOrEmpty(_poi.TextPhone))
                return;

            // The anonymous object's member name, phoneOpeningsDetail, is the navigation parameter
            // key the detail view model receives.
            ShowViewModel<PhoneOpeningsDetailViewModel>(new { phoneOpeningsDetail = _poi.TextPhone });
        }

        private void OpenSystemMapApplication(PointOfInterest location)
        {
            _openMapApplicationService.OpenSystemMapApplication(location.Latitude, location.Longitude, location);
        }

        private void ShowPayoutViewModel()
        {
            // Opens the payout screen with no parameters. It is reachable only when CanShowPayout
            // allows it.
            ShowViewModel<CashCreatePayoutViewModel>();
        }

        private bool CanShowPayout()
        {
            // CanExecute for the payout command mirrors the flag set in Init.
            return HasCashPayoutAccount;
        }

        private void ShowPaymentViewModel()
        {
            // Opens the payment screen with no parameters, gated by CanShowPayment.
            ShowViewModel<CashCreatePaymentViewModel>();
        }

        private bool CanShowPayment()
        {
            // CanExecute for the payment command mirrors the flag set in Init.
            return HasCashPaymentAccount;
        }
    }
}
