/*
 * Runs the security check that sends an address change for a bank contact and handles any TAN
 * challenge it raises. InitImpl stores the address data and loads the matching bank contact.
 * SendOrderImpl then passes that stored data, with the credentials and challenge callback, to the
 * HBCI process service, and ContinueOrder resumes a pending TAN challenge. SaveChallenge and
 * RestoreChallenge keep the open challenge as JSON in user preferences under the change-address
 * type.
 */
using System;

using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Fingerprint;

using DDBAC.Net;

namespace NormeTo.Core
{
    public class AddressSecurityCheckViewModel : SecurityCheckViewModel<AddressData>
    {
        private readonly IBankContactDataService _bankContactDataService;
        private readonly IHbciProcessService _hbciProcessService;

        private readonly IMvxJsonConverter _converter;

        /// <summary>
        /// Set only by InitImpl and read by SendOrderImpl, so InitImpl must run first or the order
        /// is sent with null data.
        /// </summary>
        private AddressData _input;

        public AddressSecurityCheckViewModel(IDDBACContactProcessService ddbacContactProcessService, ICredentialsService credentialsService, IUserPreferencesService userPreferencesService, INMFingerprintService fingerprintService, IMasterKeyService masterKeyService, IAsyncAlertService asyncAlertService, IBankContactDataService bankContactDataService, IHbciProcessService hbciProcessService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IMvxJsonConverter converter, IChallengeProcessService challengeProcessService, IAutomatedTasksService automatedTasksService) : base(ddbacContactProcessService, credentialsService, userPreferencesService, fingerprintService, masterKeyService, asyncAlertService, deviceInfoService, messenger, challengeProcessService, automatedTasksService)
        {
            _bankContactDataService = bankContactDataService;
            _hbciProcessService = hbciProcessService;

            _converter = converter;

            this._descriptionFingerPrint = NMResources.GetString("address_security_check_view_input_hint_fingerprint");

            this.SuccessMessage = NMResources.GetString("address_security_check_view_completed_description");
        }

        protected async override Task<BankContact> InitImpl(AddressData input)
        {
            _input = input;

            return await _bankContactDataService.GetBankContact(input.BankContactId);
        }

        protected async override Task<TanChallenge> SendOrderImpl(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            var tanChallenge = await _hbciProcessService.ChangeAddressData(credentials, _input, challengeResponseCallback, true);

            return tanChallenge;
        }

        protected override Task SynchronizeAfterSendingOrder()
        {
            // Address changes need no follow-up sync, so this returns an already completed task.
            return Task.FromResult(0);
        }

        protected async override Task UpdateForSuccessImpl()
        {
            await Task.Delay(50);

            // After a 50 ms wait this screen closes and the address list opens.
            Close(this);
            ShowViewModel<AddressListViewModel>();
        }

        protected override void UpdateForSuccessWithDelayedExecution()
        {
            // Unlike UpdateForSuccessImpl, this only closes and does not open the address list.
            Close(this);
        }

        protected async override Task ContinueOrder(TanChallenge tanChallenge)
        {
            await _hbciProcessService.ContinueAddressDataTanChallenge(tanChallenge);
        }
        
        #region Challenge Handling
        protected override bool IsInputEmpty(AddressData input)
        {
            // Only CustomerId is checked: null input, or a CustomerId of null or "", counts as
            // empty.
            if(input != null)
            {
                return string.IsNullOrEmpty(input.CustomerId);
            }

            return true;
        }

        protected override void SaveChallenge(bool sca)
        {
            // BankContactId is null when no bank contact is loaded, and RestoreChallenge then
            // skips the lookup.
            DataAndTanChallenge dataAndTanChallenge = new DataAndTanChallenge() { TanChallenge = _challenge, ForSCA = sca, BankContactId = this._bankContact?.Id };

            var data = _converter.SerializeObject(dataAndTanChallenge);

            // Saved under ChangeAddress so this kind of challenge can be told apart from other
            // stored TAN challenges.
            _userPreferencesService.SaveTanChallengeData(data, TypeOfTanChallenge.ChangeAddress);
        }

        protected async override Task<bool> RestoreChallenge(string data)
        {
            var dataAndTanChallenge = _converter.DeserializeObject<DataAndTanChallenge>(data);

            // The deserialized challenge goes through PostDeserialize before it is stored in
            // _challenge.
            _challenge = this.PostDeserialize(dataAndTanChallenge.TanChallenge);
            if (dataAndTanChallenge.BankContactId.HasValue)
            {
                this._bankContact = await this._bankContactDataService.GetBankContact(dataAndTanChallenge.BankContactId.Value);
            }

            // Returns the saved ForSCA flag unchanged.
            return dataAndTanChallenge.ForSCA;
        }

        /// <summary>
        /// JSON shape shared by SaveChallenge and RestoreChallenge; renaming its properties stops
        /// earlier saved challenges from restoring.
        /// </summary>
        public class DataAndTanChallenge
        {
            public TanChallenge TanChallenge { get; set; }

            public bool ForSCA { get; set; }

            public int? BankContactId { get; set; }
        }
        #endregion
    }
}
