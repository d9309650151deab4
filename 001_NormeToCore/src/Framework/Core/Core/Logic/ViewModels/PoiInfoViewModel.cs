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

        public async void Init(Input input)
        {
            if (input.CashBranch)
            {
                Poi = await _cashBranchesProcessService.GetCurrentCashBranch(input.StoreId);

                if (await _cashToSService.HasAcceptedCurrentToS())
                {
                    var var_Result = await _cashProcessingService.HasCashPayoutAndPaymentAccount(true);

                    HasCashPayoutAccount = var_Result.Item1;
                    HasCashPaymentAccount = var_Result.Item2;
                }
                else
                {
                    HasCashPayoutAccount = false;
                    HasCashPaymentAccount = false;
                }
            }
            else
            {
                Poi = await _pointOfInterestDataService.GetPointOfInterestById(input.Id);

                HasCashPayoutAccount = false;
                HasCashPaymentAccount = false;
            }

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

        public IMvxCommand PhoneCallCommand => new MvxCommand(PerformPhoneCall);

        public IMvxCommand EMailCommand => new MvxCommand(ShareInfo);

        public IMvxCommand ShowPhoneOpeningsDetailViewModelCommand => new MvxCommand(ShowPhoneOpeningDetail);

        public IMvxCommand OpenSystemMapApplicationCommand => new MvxCommand<PointOfInterest>(OpenSystemMapApplication);

        public IMvxCommand ShowPayoutViewCommand => new MvxCommand(ShowPayoutViewModel, CanShowPayout);

        public IMvxCommand ShowPaymentViewCommand => new MvxCommand(ShowPaymentViewModel, CanShowPayment);

        private async Task LoadPoi()
        {
            List<ViewItem> var_Items = new List<ViewItem>();

            byte[] var_Logo = null;

            if (PoiType == PointOfInterestType.DRAVAVANCashBranch && !string.IsNullOrEmpty(Poi.LogoUrl))
            {
                try
                {
                    var_Logo = await _cashLogoService.GetLogo(Poi.LogoUrl);
                }
                catch (Exception e)
                {
                    Mvx.TaggedError("POI", "Failed to load logo.", e);
                }
            }

            var_Items.Add(new PoiInfoViewModelNameAndAddressViewItem
            {
                Name = _poi.Name,
                Address = _poi.Address,
                PoiType = _poi.Type,
                Logo = var_Logo,
                ClosesIn = PoiType == PointOfInterestType.DRAVAVANCashBranch ? (_poi.MinutesUntilClose != null) ? string.Format(NMResources.GetString("pointofinterest_details_closes_in"), new object[] { _poi.MinutesUntilClose.Value.ToString() }) : NMResources.GetString("pointofinterest_details_closed") : ""
            });

            if (!string.IsNullOrEmpty(_poi.PhoneNumber))
            {
                var_Items.Add(new PoiInfoViewModelInfoViewItem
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
                var_Items.Add(new PoiInfoViewModelInfoViewItem
                {
                    Title = _poi.Email,
                    Image = new ImageResource {ResourceName = "icon_brief_green"},
                    Command = this.EMailCommand
                });
            }

            if (!string.IsNullOrEmpty(_poi.OpeningTimes))
            {
                var_Items.Add(new PoiInfoViewModelInfoListViewItem
                {
                    Title = NMResources.GetString("pointofinterestmap_schedule"),
                    Image = new ImageResource {ResourceName = "icon_clock_green"},
                    Items = MakeSchedule(_poi)
                });
            }

            IList<ViewItem> var_DetailInformation = MakeDetailInformation(_poi);

            if (var_DetailInformation != null && var_DetailInformation.Count > 0)
            {
                var_Items.Add(new PoiInfoViewModelInfoListViewItem
                {
                    Title = NMResources.GetString("pointofinterestmap_equipment"),
                    Image = new ImageResource {ResourceName = "ic_inventory_green"},
                    Items = var_DetailInformation
                });
            }

            ViewItems = var_Items;
        }

        private List<ViewItem> MakeSchedule(PointOfInterest location)
        {
            List<ViewItem> rez = new List<ViewItem>() { new PoiInfoViewModelOpeningsViewItem() { Title = location.OpeningTimes } };

            if (!String.IsNullOrEmpty(location.AdviceHours))
            {
                rez.Add(new PoiInfoViewModelOpeningsViewItem() { Title = location.AdviceHours });
            }

            return rez;
        }

        private List<ViewItem> MakeDetailInformation(PointOfInterest location)
        {
            
            List<ViewItem> rez = new List<ViewItem>();
            StringBuilder var_SB = new StringBuilder();
            
            if (location.CanDispense)
                var_SB.AppendLine(NMResources.GetString("point_of_interest_info_view_dispenser_title"));

            if (location.CanDeposit)
                var_SB.AppendLine(NMResources.GetString("point_of_interest_info_view_deposit_title"));

            if (location.HasPrinter)
                var_SB.AppendLine(NMResources.GetString("point_of_interest_info_view_printer_title"));

            if (location.HasWlan)
                var_SB.AppendLine(NMResources.GetString("point_of_interest_info_view_wlan_title"));

            if (location.DisabilityAccess)
                var_SB.AppendLine(NMResources.GetString("point_of_interest_info_view_disability_title"));

            if (location.Type == PointOfInterestType.DRAVAVANCashBranch)
                var_SB.AppendLine(NMResources.GetString("point_of_interest_info_view_dravavan_cash_title"));

            string var_Info = var_SB.ToString().Trim();

            if (!string.IsNullOrEmpty(var_Info))
            {
                PoiInfoViewModelOpeningsViewItem var_CommonInfo = new PoiInfoViewModelOpeningsViewItem()
                {
                    Title = var_Info
                };
                rez.Add(var_CommonInfo);
            }

            if (!string.IsNullOrEmpty(location.Equipment))
            {
                PoiInfoViewModelOpeningsViewItem var_Equipment = new PoiInfoViewModelOpeningsViewItem()
                {
                    Title = location.Equipment
                };
                rez.Add(var_Equipment);
            }

            return rez;
        }

        private void PerformPhoneCall()
        {
            _phoneCallService.StartPhoneCall(_poi.PhoneNumber, true, NMResources.GetString("pointofinterestmap_details_callAlert_Title"), _poi.TextPhone, NMResources.GetString("pointofinterestmap_details_callAlert_ConfirmButton"), NMResources.GetString("pointofinterestmap_details_callAlert_DismissButton"));
        }

        private void ShareInfo()
        {
            string var_Body = string.Format(NMResources.GetString("pointofinterest_details_share_info_format"), _poi.Name, _poi.PhoneNumber, _poi.Address, _poi.OpeningTimes);
            _sharingService.SendEmail("", "", var_Body, true);
        }

        private void ShowPhoneOpeningDetail()
        {
            if (string.IsNullOrEmpty(_poi.TextPhone))
                return;

            ShowViewModel<PhoneOpeningsDetailViewModel>(new { phoneOpeningsDetail = _poi.TextPhone });
        }

        private void OpenSystemMapApplication(PointOfInterest location)
        {
            _openMapApplicationService.OpenSystemMapApplication(location.Latitude, location.Longitude, location);
        }

        private void ShowPayoutViewModel()
        {
            ShowViewModel<CashCreatePayoutViewModel>();
        }

        private bool CanShowPayout()
        {
            return HasCashPayoutAccount;
        }

        private void ShowPaymentViewModel()
        {
            ShowViewModel<CashCreatePaymentViewModel>();
        }

        private bool CanShowPayment()
        {
            return HasCashPaymentAccount;
        }
    }
}
