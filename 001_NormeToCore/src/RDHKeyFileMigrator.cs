/*
 * Moves RDH key files found on the device into the database as bank contacts, one contact per
 * file. For each file path the key bytes are read, setup credentials are extracted from them, and
 * bank data is fetched from the backend by bank code. A new bank contact is filled from these,
 * marked finished and migrated, and saved along with its key data. A BAC contact is then built
 * from the same data and stored as a combined DDBAC contact before the key file is deleted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using DDBAC.Net;

using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
    public class RDHKeyFileMigrator : IRDHKeyFileMigrator
    {
        #region Instance Variables

        /// <summary>
        /// Used to find, read and delete the key files; deleting is the last step for each file.
        /// </summary>
        private IRDHKeyFileManager rdhKeyFileManager;

        private IRDHKeyFileDataExtractor rdhKeyFileDataExtractor;

        private INMDeviceInfoService deviceInfoService;

        private IBankContactDataService bankContactDataService;

        private IRdhKeyDataService rdhKeyDataService;

        private IBankInfoBackendService bankInfoBackendService;

        private IDDBACContactDataService ddbacContactDataService;

        #endregion

        #region Constructors

        public RDHKeyFileMigrator(IRDHKeyFileManager rdhKeyFileManager, IRDHKeyFileDataExtractor rdhKeyFileDataExtractor,
            INMDeviceInfoService deviceInfoService, IBankContactDataService bankContactDataService,
            IRdhKeyDataService rdhKeyDataService, IBankInfoBackendService bankInfoBackendService, IDDBACContactDataService ddbacContactDataService)
        {
            this.rdhKeyFileManager = rdhKeyFileManager;
            this.rdhKeyFileDataExtractor = rdhKeyFileDataExtractor;
            this.deviceInfoService = deviceInfoService;
            this.bankContactDataService = bankContactDataService;
            this.rdhKeyDataService = rdhKeyDataService;
            this.bankInfoBackendService = bankInfoBackendService;
            this.ddbacContactDataService = ddbacContactDataService;
        }

        #endregion

        #region Interface Implementations

        #region IRDHKeyFileMigrator

        /// <summary>
        /// Files are handled one after another on a thread-pool task. An exception at any step
        /// faults the returned task: files handled earlier are already stored and deleted, while
        /// the failing file stays on disk.
        /// </summary>
        public Task MigrateKeyFilesToDatabase()
        {
            return Task.Run(async () =>
            {
                IList<string> rdhKeyFilePaths = await this.rdhKeyFileManager.FindRDHKeyFiles().ConfigureAwait(false);

                foreach(string path in rdhKeyFilePaths)
                {
                    string rdhKeyFilePath = path;
                    byte[] rdhKey = await this.rdhKeyFileManager.ReadRDHKeyFile(rdhKeyFilePath).ConfigureAwait(false);
                    RDHSetupCredentials setupCredentials = await this.rdhKeyFileDataExtractor.ExtractSetupCredentialsFromRDHKeyFile(rdhKey).ConfigureAwait(false);
                    // Each file's bank code needs a backend lookup; its result supplies the
                    // contact name here and the BAC contact data later.
                    BACBankInfo bacBankInfo = await this.bankInfoBackendService.GetBacBankInfoForBankWithBankCode(setupCredentials.BankCode).ConfigureAwait(false);
                    BankInfo bankInfo = bacBankInfo.ToBankInfo();

                    // The contact is created before the key data is stored because
                    // UpdateRdhKeyDataForBankContact needs its Id.
                    BankContact bankContact = await this.bankContactDataService.CreateBankContact().ConfigureAwait(false);
                    bankContact.BankCode = setupCredentials.BankCode;
                    bankContact.Name = bankInfo.Name;
                    bankContact.UserId = setupCredentials.UserId;
                    bankContact.CustomerId = setupCredentials.CustomerId;
                    bankContact.Characteristics.IsSetupFinished = true;
                    bankContact.Characteristics.IsMigrated = true;
                    // The security method comes from the current platform, not from the key file,
                    // and is later turned into the BAC contact's security media detail id.
                    bankContact.Characteristics.SecurityMethod = this.DetermineSecurityMethodFromMigratedDevice();
                    bankContact.KeyPassword = null;

                    // Only iOS sets this flag; Android and every other platform pass false.
                    bool isIos = this.deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS;
                    await rdhKeyDataService.UpdateRdhKeyDataForBankContact(bankContact.Id.Value, rdhKey, true, isIos).ConfigureAwait(false);

                    // The contact is saved after its key data has been stored.
                    await this.bankContactDataService.UpdateBankContacts(new List<BankContact>() { bankContact }).ConfigureAwait(false);

                    BACContact bacContact = this.InitBacContact(bankContact, bacBankInfo);
                    DDBACContact contact = new DDBACContact(bankContact, bacContact);

                    // This await has no ConfigureAwait(false), unlike the other calls in the loop.
                    await this.ddbacContactDataService.UpdateDDBACContact(contact);

                    // Deletion comes after all stores, so a file is only removed once its data has
                    // been written.
                    await this.rdhKeyFileManager.DeleteRDHKeyFile(rdhKeyFilePath).ConfigureAwait(false);

                    rdhKey = null;
                    setupCredentials = null;
                    bacBankInfo = null;
                    bankInfo = null;
                    bankContact = null;
                    rdhKeyFilePath = null;
                }
            });
        }

        #endregion

        #endregion

        #region Private Helpers

        /// <summary>
        /// Maps Android to RDH1KeyFile and iOS to RDH10KeyFile; any other platform yields
        /// Unspecified.
        /// </summary>
        private SecurityMethod DetermineSecurityMethodFromMigratedDevice()
        {
            if (this.deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                return SecurityMethod.RDH1KeyFile;
            }
            else if (this.deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS)
            {
                return SecurityMethod.RDH10KeyFile;
            }
            else
            {
                return SecurityMethod.Unspecified;
            }
        }

        #region Helpers for accessing BacContact

        private BACContact InitBacContact(BankContact bankContact, BACBankInfo bacBankInfo)
        {
            BACContact bacContact = new BACContact()
            {
                BankCode = bacBankInfo.BankCode
            };

            // This renames the bank contact after UpdateBankContacts has already run, so the saved
            // contact keeps the name from ToBankInfo. The backend bank name is only on the object
            // that is passed to DDBACContact.
            bankContact.Name = bacBankInfo.Bankname;
            bacContact.UserID = bankContact.UserId;
            bacContact.CustomerID = bankContact.CustomerId;
            // Depends on SecurityMethod already being set on the contact, which the migration loop
            // does before calling this method.
            bacContact.SecurityMediaDetailID = bankContact.Characteristics.SecurityMethod.ToSecurityMediaDetailID();

            bacContact.CompleteContactData(null, new BACTicket(), bacBankInfo);
            return bacContact;
        }

        #endregion

        #endregion
    }
}
