/*
 * Brings the app's local storage into a usable state in one pass. A master key service and
 * twenty-six data services are injected through the constructor, and Initialize then calls each of
 * them in a fixed order. Once they have all run, the database file is marked so the platform's
 * backup skips it. That last step looks up its helpers from the MvvmCross container when it runs
 * instead of receiving them by injection. Any failure while reading the path or setting the
 * attribute is logged rather than thrown, so a backup problem does not stop initialization.
 */
using MvvmCross.Platform;
using QuasaDex.Data.Sqlite;
using QuasaDex.Misc.Core.Backup;
using System;

namespace NormeTo.Core
{
    /// <summary>
    /// Holds no state besides the injected references, so all of its behaviour lives in Initialize.
    /// </summary>
    public class DatabaseInitializationService : IDatabaseInitializationService
    {
        /// <summary>
        /// Kept apart from the data services because Initialize calls it first, before any of them.
        /// </summary>
        private readonly IMasterKeyService _masterKeyService;

        private readonly IBankContactDataService _bankContactDataService;

        private readonly IBankContactViewConfigDataService _bankContactViewConfigDataService;

        private readonly IAccountDataService _accountDataService;

        private readonly IAccountViewConfigDataService _accountViewConfigDataService;

        private readonly IAccountMovementDataService _accountMovementDataService;

        private readonly IDDBACContactDataService _ddbacContactDataService;

        private readonly IRdhKeyDataService _rdhKeyDataService;

        private readonly IPublicKeyDataService _publicKeyDataService;

        private readonly IPendingOrdersDataService _pendingOrdersDataService;

        private readonly IRemittanceTemplatesDataService _remittanceTemplatesDataService;

        private readonly IManuallyEnteredRemitteeDataService _manuallyEnteredRemitteeDataService;

        private readonly IHoldingsEntriesDataService _holdingsEntriesDataService;

        private readonly IPointOfInterestDataService _pointOfInterestDataService;

        private readonly IInfoTextDataService _infoTextDataService;

        private readonly IAppUnlockDelayDataService _appUnlockDelayDataService;

        private readonly IPostDocumentDataService _postDocumentDataService;

        private readonly ISettingsDataService _settingsDataService;

        private readonly IAppUsageDataDataService _appUsageDataDataService;

        private readonly ITelephoneBankingTopicsDataService _telephoneBankingTopicsDataService;

        private readonly ITelephoneBankingOneTimePasswordParametersDataService _telephoneBankingOneTimePasswordParametersDataService;

        private readonly ITelephoneBankingRelatedDataDataService _telephoneBankingRelatedDataDataService;

        private readonly ITelephoneBankingTopicsUserOptionsDataService _telephoneBankingTopicsUserOptionsDataService;

        private readonly ICardManagementDataService _cardManagementDataService;

        private readonly ICardRelatedDataDataService _cardRelatedDataDataService;

        private readonly ICertificatePinDataService _certificatePinDataService;

        private readonly ICardImageDataService _cardImageDataService;

        /// <summary>
        /// Stores each dependency as given. No argument is checked for null, so a null service only
        /// shows up as a NullReferenceException when Initialize reaches its call.
        /// </summary>
        public DatabaseInitializationService(IMasterKeyService masterKeyService, IBankContactDataService bankContactDataService, IBankContactViewConfigDataService bankContactViewConfigDataService, IAccountDataService accountDataService, IAccountViewConfigDataService accountViewConfigDataService, IAccountMovementDataService accountMovementDataService, IDDBACContactDataService ddbacContactDataService, IRdhKeyDataService rdhKeyDataService, IPublicKeyDataService publicKeyDataService, IPendingOrdersDataService pendingOrdersDataService, IRemittanceTemplatesDataService remittanceTemplatesDataService, IManuallyEnteredRemitteeDataService manuallyEnteredRemitteeDataService, IHoldingsEntriesDataService holdingsEntriesDataService, IPointOfInterestDataService pointOfInterestDataService, IInfoTextDataService infoTextDataService, IAppUnlockDelayDataService appUnlockDelayDataService, IPostDocumentDataService postDocumentDataService, ISettingsDataService settingsDataService, ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService, ITelephoneBankingOneTimePasswordParametersDataService telephoneBankingOneTimePasswordParametersDataService, IAppUsageDataDataService appUsageDataDataService, ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService, ITelephoneBankingTopicsUserOptionsDataService telephoneBankingTopicsUserOptionsDataService, ICardManagementDataService cardManagementDataService, ICardRelatedDataDataService cardRelatedDataDataService, ICertificatePinDataService certificatePinDataService, ICardImageDataService cardImageDataService)
        {
            _masterKeyService = masterKeyService;
            _bankContactDataService = bankContactDataService;
            _bankContactViewConfigDataService = bankContactViewConfigDataService;
            _accountDataService = accountDataService;
            _accountViewConfigDataService = accountViewConfigDataService;
            _accountMovementDataService = accountMovementDataService;
            _ddbacContactDataService = ddbacContactDataService;
            _rdhKeyDataService = rdhKeyDataService;
            _publicKeyDataService = publicKeyDataService;
            _pendingOrdersDataService = pendingOrdersDataService;
            _remittanceTemplatesDataService = remittanceTemplatesDataService;
            _manuallyEnteredRemitteeDataService = manuallyEnteredRemitteeDataService;
            _holdingsEntriesDataService = holdingsEntriesDataService;
            _pointOfInterestDataService = pointOfInterestDataService;
            _infoTextDataService = infoTextDataService;
            _appUnlockDelayDataService = appUnlockDelayDataService;
            _postDocumentDataService = postDocumentDataService;
            _settingsDataService = settingsDataService;
            _telephoneBankingTopicsDataService = telephoneBankingTopicsDataService;
            _telephoneBankingOneTimePasswordParametersDataService = telephoneBankingOneTimePasswordParametersDataService;
            _appUsageDataDataService = appUsageDataDataService;
            _telephoneBankingRelatedDataDataService = telephoneBankingRelatedDataDataService;
            _telephoneBankingTopicsUserOptionsDataService = telephoneBankingTopicsUserOptionsDataService;
            _cardManagementDataService = cardManagementDataService;
            _cardRelatedDataDataService = cardRelatedDataDataService;
            _certificatePinDataService = certificatePinDataService;
            _cardImageDataService = cardImageDataService;
        }

        /// <summary>
        /// Calls each service's Initialize synchronously, one after another, on the calling thread.
        /// There is no try/catch here, so an exception from any service aborts the sequence. The
        /// services after it then stay uninitialized, and the backup exclusion is not applied.
        /// </summary>
        public void Initialize()
        {
            // The master key is initialized ahead of every data service in this sequence; keep it
            // first when reordering or adding calls.
            _masterKeyService.Initialize();
            // The data services follow in a fixed order. A new data service needs both a
            // constructor parameter and a call in this list, or this method never initializes it.
            _bankContactDataService.Initialize();
            _bankContactViewConfigDataService.Initialize();
            _accountDataService.Initialize();
            _accountViewConfigDataService.Initialize();
            _accountMovementDataService.Initialize();
            _ddbacContactDataService.Initialize();
            _rdhKeyDataService.Initialize();
            _publicKeyDataService.Initialize();
            _pendingOrdersDataService.Initialize();
            _remittanceTemplatesDataService.Initialize();
            _manuallyEnteredRemitteeDataService.Initialize();
            _holdingsEntriesDataService.Initialize();
            _pointOfInterestDataService.Initialize();
            _infoTextDataService.Initialize();
            _appUnlockDelayDataService.Initialize();
            _postDocumentDataService.Initialize();
            _settingsDataService.Initialize();
            _telephoneBankingTopicsDataService.Initialize();
            _telephoneBankingOneTimePasswordParametersDataService.Initialize();
            _appUsageDataDataService.Initialize();
            _telephoneBankingRelatedDataDataService.Initialize();
            _telephoneBankingTopicsUserOptionsDataService.Initialize();
            _cardManagementDataService.Initialize();
            _cardRelatedDataDataService.Initialize();
            _certificatePinDataService.Initialize();
            _cardImageDataService.Initialize();
            // Runs only after every data service has returned, so the database path is read once
            // all of them have been initialized.
            SetSkipBackupAttributeOnDatabaseFile();
        }

        /// <summary>
        /// Asks the backup service to exclude the database file from device backups, passing
        /// skipBackup: true for the path reported by the database helper.
        /// </summary>
        private void SetSkipBackupAttributeOnDatabaseFile()
        {
            // Both helpers are resolved outside the try block, so an unregistered service makes
            // Mvx.Resolve throw out of Initialize instead of being logged.
            INMDatabaseHelperService iNMDatabaseHelperService = Mvx.Resolve<INMDatabaseHelperService>();
            INMBackupService iNMBackupService = Mvx.Resolve<INMBackupService>();
            try
            {
                string databaseFilePath = iNMDatabaseHelperService.DatabaseFilePath;
                iNMBackupService.SetSkipBackupAttribute(databaseFilePath, skipBackup: true);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at warning level under the DATABASE tag.
                // The stack trace is dropped, there is no retry, and the method returns normally.
                Mvx.TaggedWarning("DATABASE", "The database-file could not be excluded from backup: {0}", ex.Message);
            }
        }
    }
}
