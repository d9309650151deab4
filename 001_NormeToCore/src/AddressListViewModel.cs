/*
 * Loads postal address data for every bank contact that passes IsDravavanBankContact and exposes
 * it as a bindable list. GetAddressData, run from Init or GetAddressDataCommand, filters the bank
 * contacts, looks up their credentials and asks the address backend once per credential. The
 * backend call gets the base class's TanChallengeCallback. IsProcessing and Items together drive
 * HasNoData, so both setters raise it. Picking an item, or a load that yields exactly one item,
 * opens AddressDetailsViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using DDBAC.Net;

namespace NormeTo.Core
{
    public class AddressListViewModel : BaseTanChallengeViewModel
    {
        #region Constructor

        /// <summary>
        /// The challenge process service goes to the base class. Items starts as an empty list, so
        /// HasNoData is true before the first load.
        /// </summary>
        public AddressListViewModel(IAddressDataBackendService addressDataBackendService, IBankContactDataService bankContactDataService, ICredentialsService credentialsService, IExceptionReportingService exceptionReportingService, IChallengeProcessService challengeProcessService) : base(challengeProcessService)
        {
            this.addressDataBackendService = addressDataBackendService;
            this.bankContactDataService = bankContactDataService;
            this.credentialsService = credentialsService;
            this.exceptionReportingService = exceptionReportingService;
            this.Items = new List<AddressData>();
        }

        #endregion

        #region AddressListViewModel implementation

        /// <summary>
        /// Callers cannot await this method. Exceptions from the load are caught inside
        /// GetAddressData, so they do not escape here.
        /// </summary>
        public async void Init()
        {
            await GetAddressData();
        }

        public IList<AddressData> Items
        {
            get { return this.items; }
            set
            {
                this.items = value;
                this.RaisePropertyChanged("Items");
                // HasNoData reads both Items and IsProcessing, so this setter and the IsProcessing
                // setter both notify it.
                RaisePropertyChanged(() => HasNoData);
            }
        }

        public bool IsProcessing
        {
            get { return this.isProcessing; }
            set
            {
                this.isProcessing = value;
                this.RaisePropertyChanged("IsProcessing");
                RaisePropertyChanged(() => HasNoData);
            }
        }

        public bool HasNoData
        {
            get
            {
                // For example, an empty list while IsProcessing is true gives false. Once the
                // load's finally block clears IsProcessing, the same empty list gives true.
                return ((Items == null || (Items != null && Items.Count == 0)) && !IsProcessing);
            }
        }

        public bool HasNoDravavanContact
        {
            get { return this.hasNoDravavanContact; }
            set
            {
                this.hasNoDravavanContact = value;
                this.RaisePropertyChanged("HasNoDravavanContact");
            }
        }

        public float PopoverYPositionForDetailPresentationOnIPad
        {
            get
            {
                return this.popoverYPositionForDetailPresentationOnIPad;
            }
            set
            {
                this.popoverYPositionForDetailPresentationOnIPad = value;
                this.RaisePropertyChanged(() => PopoverYPositionForDetailPresentationOnIPad);
            }
        }

        public IMvxCommand GetAddressDataCommand
        {
            get
            {
                // Each read of this property builds a new command that runs the same load as Init.
                return new MvxCommand(async () =>
                {
                    await GetAddressData();
                });
            }
        }

        public IMvxCommand ShowAddressDetailsViewModelCommand
        {
            get
            {
                // The command parameter is the chosen AddressData, which becomes the navigation
                // parameter of the details view model.
                return new MvxCommand<AddressData>(obj =>
                {
                    this.ShowAddressDetailsViewModel(obj);
                });
            }
        }

        void ShowAddressDetailsViewModel(AddressData addressData)
        {
            base.ShowViewModel<AddressDetailsViewModel>(addressData);
        }

        async Task GetAddressData()
        {
            try
            {
                // This runs before IsProcessing is set. If it throws, the exception is still
                // reported and IsProcessing is still cleared.
                await EnsureReachability();

                this.IsProcessing = true;

                var bankContacts = await this.bankContactDataService.GetBankContacts(false).ConfigureAwait(false);
                var list = bankContacts.Where(x => x.IsDravavanBankContact()).ToList();
                var credentialsList = await this.credentialsService.GetCredentialsForBankContacts(list, false).ConfigureAwait(false);

                // With no credentials the load stops early. Items keeps its previous contents, and
                // the finally block still clears IsProcessing.
                if (credentialsList == null || credentialsList.Count == 0)
                {
                    this.HasNoDravavanContact = true;
                    return;
                }

                this.HasNoDravavanContact = false;

                var addressDataList = new List<AddressData>();
                // Credentials are queried one at a time, and each query may raise a TAN challenge
                // through the callback. Results are appended in credential order.
                foreach (var credentials in credentialsList)
                {
                    var addressData = await this.addressDataBackendService.GetAddressData(credentials, this.TanChallengeCallback);
                    addressDataList.AddRange(addressData);
                }

                this.Items = addressDataList;

                // With exactly one address, the details view opens directly instead of the user
                // having to pick from a one-item list.
                if (this.Items.Count == 1)
                {
                    this.ShowAddressDetailsViewModel(this.Items[0]);
                }
            }
            catch (Exception ex)
            {
                // A failure at any step is reported here. Items stays as it was before the load,
                // since it is only replaced after every backend call succeeds.
                this.exceptionReportingService.ReportException(ex, true);
            }
            finally
            {
                this.IsProcessing = false;
            }
        }

        #endregion

        #region Instance data

        readonly IAddressDataBackendService addressDataBackendService;
        readonly IBankContactDataService bankContactDataService;
        readonly ICredentialsService credentialsService;
        readonly IExceptionReportingService exceptionReportingService;
        IList<AddressData> items;
        bool isProcessing;
        bool hasNoDravavanContact;
        float popoverYPositionForDetailPresentationOnIPad;

        #endregion
    }
}
