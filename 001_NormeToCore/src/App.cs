/*
 * Sets up the MvvmCross application: it fills the IoC container, chooses the first screen, and
 * reacts to app lifecycle events. Initialize runs base setup, registers either the regular or the
 * mock set of services based on a configuration flag, forces the reachability singleton into
 * existence, and then initializes the database and the app lock. Both of those steps resolve
 * services from the registrations made just before them, so they have to come last. CreateAppStart
 * reads the user preferences, the lock state and the device info to pick the start view model. The
 * launch, foreground and background hooks then prefill data, configure DDBAC, run the automated
 * tasks and delete temporary files through the same container.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Security.Core;
using QuasaDex.Data.Core;
using QuasaDex.Data.Sqlite;
using NormeTo.Core.LegacyDatabase;

namespace NormeTo.Core
{
    /// <summary>
    /// Application class built on NMApp that owns service registration, start screen selection and
    /// lifecycle handling for the whole app.
    /// </summary>
    public class App : NMApp
	{
		public App()
		{
		}

        /// <summary>
        /// Picks the first view model. The checks are ordered so that an incomplete setup always
        /// wins, even over a locked app. Example: with setup incomplete and IsLocked true, the
        /// first branch returns onboarding and the lock is never consulted.
        /// </summary>
        protected override IMvxAppStart CreateAppStart()
        {
            // These resolves depend on the registrations made in Initialize.
            // IUserPreferencesService and IAppLockService are lazy singletons, so this may be the
            // call that constructs them.
            var userPreferencesService = Mvx.Resolve<IUserPreferencesService>();

            var lockService = Mvx.Resolve<IAppLockService>();

            var deviceService = Mvx.Resolve<INMDeviceInfoService>();

            // A fresh or reset install goes to onboarding. The unlock timer is not touched on this
            // path.
            if (userPreferencesService.IsAppSetupComplete == false)
            {
                return new MvxAppStart<OnBoardingViewModel>();
            }
            else if (lockService.IsLocked)
            {
                return new MvxAppStart<AppUnlockViewModel>();
            }

            // Reached only when setup is complete and the app is not locked. Entering the app
            // normally therefore counts as an unlock and restarts the lock timer before any root
            // screen is shown.
            lockService.UnlockAndResetAppLockTimer();

            // Form factor is tested before platform, so tablets on every platform get
            // RootViewModel. Example: an Android tablet takes this branch and an Android phone
            // takes the next one; both end up on the same root.
            if (deviceService.FormFactor == NMFormFactor.Tablet)
            {
                return new MvxAppStart<RootViewModel>();
            }
            else if(deviceService.Platform == NMPlatform.Android)
            {
                return new MvxAppStart<RootViewModel>();
            }
            else
            {
                // Any phone that is not Android gets the tab-based root.
                return new MvxAppStart<TabRootViewModel>();
            }
        }

        /// <summary>
        /// Registration must finish before the database and lock steps below, because those resolve
        /// IDatabaseInitializationService, IUserPreferencesService and IAppLockService from it.
        /// </summary>
        public override void Initialize()
		{
			base.Initialize();

			// IConfigurationService is resolved before either registration set runs, so it has to
			// be available once base.Initialize has returned. Only one of the two sets is
			// registered per launch.
			if(Mvx.Resolve<IConfigurationService>().UseMockImplementationsForServices)
			{
				// The mock set swaps in MockBankContactBackendService. It also leaves out several
				// registrations made by RegisterServices, among them the telephone banking, card
				// management, post document, biometrics, reachability and IBAN calculator
				// services.
				RegisterMockServices();
            }
			else
			{
				RegisterServices();
			}

            //trigger setup of reachability singleton
            Action<INMReachabilityService> reachabilityAction = (x =>
            {
            });

            // The callback receives the resolved INMReachabilityService once it is registered, or
            // at once if it already is. Resolving it is what constructs the singleton, so the
            // empty body is enough.
            Mvx.CallbackWhenRegistered(reachabilityAction);

			// The database step runs before the lock step. On a fresh install the preference reset
			// and the default lock mode are therefore already set when IAppLockService.Initialize
			// runs.
			InitializeAndRegisterDatabase();
			InitializeAndRegisterAppLock();
		}



        /// <summary>
        /// Registers the production services. Most are lazy singletons: each one is constructed on
        /// its first resolve, with its own dependencies resolved at that moment. Because of this
        /// the order of the lines below does not decide construction order. RegisterType entries,
        /// such as exception reporting and time, return a new instance on every resolve.
        /// </summary>
        private void RegisterServices()
        {
            //border should be kept
            Mvx.RegisterType<IExceptionReportingService, ExceptionReportingService>();
            // Registered per resolve like the exception reporting service above, not as a
            // singleton.
            Mvx.RegisterType<ITimeService, TimeService>();

            //processes
            Mvx.LazyConstructAndRegisterSingleton<IBankContactProcessService, BankContactProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountProcessService, AccountProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACContactProcessService, DDBACContactProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IOrderProcessService, OrderProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestProcessService, PointOfInterestProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IRdhKeyInfoProcessService, RdhKeyInfoProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostProcessService, PostProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostDocumentKindService, PostDocumentKindService>();
            Mvx.LazyConstructAndRegisterSingleton<IChallengeProcessService, ChallengeProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashProcessingService, CashProcessingService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashToSService, CashToSService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashBranchesProcessService, CashBranchesProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<ISecurityFunctionService, SecurityFunctionService>();
            Mvx.LazyConstructAndRegisterSingleton<IEldarelToSService, EldarelToSService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingProcessService, TelephoneBankingProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IMobileMenuChangeService, MobileMenuChangeService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardManagementProcessService, CardManagementProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IWebserviceResourcesProcessService, WebserviceResourcesProcessService>();

            //dataservices
            Mvx.LazyConstructAndRegisterSingleton<ISettingsDataService, SettingsDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppUsageDataDataService, AppUsageDataDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactDataService, BankContactDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IRdhKeyDataService, RdhKeyDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IPublicKeyDataService, PublicKeyDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountDataService, AccountDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountMovementDataService, AccountMovementDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestDataService, PointOfInterestDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACContactDataService, DDBACContactDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACSecurityService, DDBACSecurityService>();
            Mvx.LazyConstructAndRegisterSingleton<IPendingOrdersDataService, PendingOrdersDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IRemittanceTemplatesDataService, RemittanceTemplatesDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IHoldingsEntriesDataService, HoldingsEntriesDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactRelatedDataService, BankContactRelatedDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingRelatedDataService, TelephoneBankingRelatedDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountRelatedDataService, AccountRelatedDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IInfoTextDataService, InfoTextDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IInfoTextFallbackDataService, InfoTextFallbackDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostDocumentDataService, PostDocumentDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IUnreadPostDocumentsDataService, UnreadPostDocumentsDataService>();

            //DRAVAVAN specific dataservices
            Mvx.LazyConstructAndRegisterSingleton<IDDBACXKOLBService, DDBACXKOLBService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACFinTSService, DDBACFinTSService>();
            Mvx.LazyConstructAndRegisterSingleton<IHbciProcessService, HbciProcessService>();
            // The address, debit, cash and, further down, post backend interfaces map to
            // DDBACDravavan-specific implementations. Changing the implementation for an interface
            // only requires editing this mapping.
            Mvx.LazyConstructAndRegisterSingleton<IAddressDataBackendService, DDBACDravavanAddressDataBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IDebitDataBackendService, DDBACDravavanDebitDataBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashBackendService, DDBACDravavanCashBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingTopicsUserOptionsDataService, TelephoneBankingTopicsUserOptionsDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingTopicsDataService, TelephoneBankingTopicsDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingOneTimePasswordParametersDataService, TelephoneBankingOneTimePasswordParametersDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingRelatedDataDataService, TelephoneBankingRelatedDataDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardManagementBackendService, CardManagementBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardManagementDataService, CardManagementDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardRelatedDataDataService, CardRelatedDataDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ICertificatePinDataService, CertificatePinDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardImageDataService, CardImageDataService>();

            //view config dataservices
            Mvx.LazyConstructAndRegisterSingleton<IBankContactViewConfigDataService, BankContactViewConfigDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountViewConfigDataService, AccountViewConfigDataService>();

            //remittance
            Mvx.LazyConstructAndRegisterSingleton<IRemitteeDataService, RemitteeDataService>();

            //local preferences
            Mvx.LazyConstructAndRegisterSingleton<IUserPreferencesService, UserPreferencesService>();

            //manually entered remittees
            Mvx.LazyConstructAndRegisterSingleton<IManuallyEnteredRemitteeDataService, ManuallyEnteredRemitteeDataService>();

            //data service etc. for lock-unlock
            Mvx.LazyConstructAndRegisterSingleton<IAppUnlockDelayDataService, AppUnlockDelayDataServce>();

            //backend
            Mvx.LazyConstructAndRegisterSingleton<IChallengeTempDataService, ChallengeTempDataService>();

            // Backend services that are mostly DDBAC-based implementations. The bank contact
            // backend registered here is the one the mock set replaces.
            Mvx.LazyConstructAndRegisterSingleton<IBankInfoBackendService, DDBACBankInfoBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactBackendService, DDBACBankContactBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IBatchJobBackendService, DDBACBatchJobBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IAutomatedTasksService, AutomatedTasksService>();
            Mvx.LazyConstructAndRegisterSingleton<IOrderBackendService, DDBACOrderBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestBackendService, DDBACPointOfInterestBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACIniLetterBackendService, DDBACIniLetterBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostBackendService, DDBACDravavanPostBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<ITelephoneBankingBackendService, TelephoneBankingBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IWebserviceResourcesBackendService, DDBACWebserviceResourcesBackendService>();

            //NM dialogs
            Mvx.LazyConstructAndRegisterSingleton<IDDBACDialogService, DDBACDialogService>();

            //configurations
            Mvx.LazyConstructAndRegisterSingleton<IDDBACConfigurationService, DDBACConfigurationService>();

            //other action-singletons
            Mvx.RegisterType<IDatabaseInitializationService, DatabaseInitializationService>();
            Mvx.LazyConstructAndRegisterSingleton<IAsyncAlertService, AsyncAlertService>();
            Mvx.LazyConstructAndRegisterSingleton<IDatabaseService, DatabaseService>();
            Mvx.LazyConstructAndRegisterSingleton<ISynchronizationProcessService, SynchronizationProcessService>();

            Mvx.LazyConstructAndRegisterSingleton<IDataContainerService, DataContainerService>();
            Mvx.LazyConstructAndRegisterSingleton<IMasterKeyService, MasterKeyService>();
            Mvx.LazyConstructAndRegisterSingleton<IQrCodeParseService, QrCodeParseService>();
            Mvx.LazyConstructAndRegisterSingleton<IDtaCharacterCheckService, DtaCharacterCheckService>();
            Mvx.LazyConstructAndRegisterSingleton<ISepaCharacterCheckService, SepaCharacterCheckService>();
            Mvx.LazyConstructAndRegisterSingleton<IDataPrefillService, DataPrefillService>();
            // The same singleton is resolved in CreateAppStart and InitializeAndRegisterAppLock,
            // so lock state is shared between start screen selection and lock initialization.
            Mvx.LazyConstructAndRegisterSingleton<IAppLockService, AppLockService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppResetService, AppResetService>();
            Mvx.LazyConstructAndRegisterSingleton<ICredentialsService, CredentialsService>();
            Mvx.LazyConstructAndRegisterSingleton<IKeychainService, KeychainService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankCodeCheckService, BankCodeCheckService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactSemaphoreService, BankContactSemaphoreService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestCacheService, PointOfInterestCacheService>();

            Mvx.LazyConstructAndRegisterSingleton<IEMailAddressValidationService, EMailAddressValidationService>();
            Mvx.LazyConstructAndRegisterSingleton<IBarCodeGeneratorService, BarCodeGeneratorService>();
            Mvx.LazyConstructAndRegisterSingleton<IBiometricsHelperService, BiometricsHelperService>();
            // Real reachability implementation. The mock set does not register this interface.
            Mvx.LazyConstructAndRegisterSingleton<IReachabilityService, ReachabilityService>();
            Mvx.LazyConstructAndRegisterSingleton<IIBANCalculatorService, IBANCalculatorService>();

            Mvx.LazyConstructAndRegisterSingleton<IMigrationService, MigrationService>();

            //services for migration
            Mvx.LazyConstructAndRegisterSingleton<IRDHKeyFileMigrator, RDHKeyFileMigrator>();
            Mvx.LazyConstructAndRegisterSingleton<IRDHKeyFileDataExtractor, RDHKeyFileDataExtractor>();

            Mvx.LazyConstructAndRegisterSingleton<ITemporaryFilesService, TemporaryFilesService>();
            Mvx.LazyConstructAndRegisterSingleton<IAutoManagedTemporaryFilesService, AutoManagedTemporaryFilesService>();

            //legacy database --------------------------------------------------------

            Mvx.LazyConstructAndRegisterSingleton<ILegacyDatabaseService, LegacyDatabaseService>();

            Mvx.LazyConstructAndRegisterSingleton<ILegacyDataService, LegacyDataService>();

            Mvx.LazyConstructAndRegisterSingleton<ILegacyDatabaseUpgradeService, LegacyDatabaseUpgradeService>();
        }

        /// <summary>
        /// Mock registration set. It matches RegisterServices for the shared interfaces, except
        /// that IBankContactBackendService maps to MockBankContactBackendService. Interfaces
        /// registered only in RegisterServices are not registered here, so any code resolving them
        /// in mock mode finds no registration from this method.
        /// </summary>
        private void RegisterMockServices()
        {
            //border should be kept
            Mvx.RegisterType<IExceptionReportingService, ExceptionReportingService>();

            //processes
            Mvx.LazyConstructAndRegisterSingleton<IBankContactProcessService, BankContactProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountProcessService, AccountProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACContactProcessService, DDBACContactProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IOrderProcessService, OrderProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestProcessService, PointOfInterestProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IRdhKeyInfoProcessService, RdhKeyInfoProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostProcessService, PostProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostDocumentKindService, PostDocumentKindService>();
            Mvx.LazyConstructAndRegisterSingleton<IChallengeProcessService, ChallengeProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashProcessingService, CashProcessingService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashToSService, CashToSService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashBranchesProcessService, CashBranchesProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<ISecurityFunctionService, SecurityFunctionService>();
            Mvx.LazyConstructAndRegisterSingleton<IEldarelToSService, EldarelToSService>();
            Mvx.LazyConstructAndRegisterSingleton<IWebserviceResourcesProcessService, WebserviceResourcesProcessService>();

            //dataservices
            Mvx.LazyConstructAndRegisterSingleton<ISettingsDataService, SettingsDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppUsageDataDataService, AppUsageDataDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactDataService, BankContactDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IRdhKeyDataService, RdhKeyDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IPublicKeyDataService, PublicKeyDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountDataService, AccountDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountMovementDataService, AccountMovementDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestDataService, PointOfInterestDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACContactDataService, DDBACContactDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACSecurityService, DDBACSecurityService>();
            Mvx.LazyConstructAndRegisterSingleton<IPendingOrdersDataService, PendingOrdersDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IRemittanceTemplatesDataService, RemittanceTemplatesDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IHoldingsEntriesDataService, HoldingsEntriesDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactRelatedDataService, BankContactRelatedDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountRelatedDataService, AccountRelatedDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IInfoTextDataService, InfoTextDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IInfoTextFallbackDataService, InfoTextFallbackDataService>();

            //DRAVAVAN specific dataservices
            Mvx.LazyConstructAndRegisterSingleton<IDDBACFinTSService, DDBACFinTSService>();
            Mvx.LazyConstructAndRegisterSingleton<IHbciProcessService, HbciProcessService>();
            Mvx.LazyConstructAndRegisterSingleton<IAddressDataBackendService, DDBACDravavanAddressDataBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<ICashBackendService, DDBACDravavanCashBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<ICertificatePinDataService, CertificatePinDataService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardImageDataService, CardImageDataService>();

            //view config dataservices
            Mvx.LazyConstructAndRegisterSingleton<IBankContactViewConfigDataService, BankContactViewConfigDataService>();
            Mvx.LazyConstructAndRegisterSingleton<IAccountViewConfigDataService, AccountViewConfigDataService>();

            //remittance
            Mvx.LazyConstructAndRegisterSingleton<IRemitteeDataService, RemitteeDataService>();

            //local preferences
            Mvx.LazyConstructAndRegisterSingleton<IUserPreferencesService, UserPreferencesService>();

            //manually entered remittees
            Mvx.LazyConstructAndRegisterSingleton<IManuallyEnteredRemitteeDataService, ManuallyEnteredRemitteeDataService>();

            //data service etc. for lock-unlock
            Mvx.LazyConstructAndRegisterSingleton<IAppUnlockDelayDataService, AppUnlockDelayDataServce>();

            //backend
            Mvx.LazyConstructAndRegisterSingleton<IChallengeTempDataService, ChallengeTempDataService>();

            Mvx.LazyConstructAndRegisterSingleton<IBankInfoBackendService, DDBACBankInfoBackendService>();
            // The only interface in this method that maps to a different implementation than in
            // RegisterServices.
            Mvx.LazyConstructAndRegisterSingleton<IBankContactBackendService, MockBankContactBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IBatchJobBackendService, DDBACBatchJobBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IAutomatedTasksService, AutomatedTasksService>();
            Mvx.LazyConstructAndRegisterSingleton<IOrderBackendService, DDBACOrderBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestBackendService, DDBACPointOfInterestBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IDDBACIniLetterBackendService, DDBACIniLetterBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IPostBackendService, DDBACDravavanPostBackendService>();
            Mvx.LazyConstructAndRegisterSingleton<IWebserviceResourcesBackendService, DDBACWebserviceResourcesBackendService>();

            //NM dialogs
            Mvx.LazyConstructAndRegisterSingleton<IDDBACDialogService, DDBACDialogService>();

            //configurations
            Mvx.LazyConstructAndRegisterSingleton<IDDBACConfigurationService, DDBACConfigurationService>();

            //other action-singletons
            Mvx.RegisterType<IDatabaseInitializationService, DatabaseInitializationService>();
            Mvx.LazyConstructAndRegisterSingleton<IAsyncAlertService, AsyncAlertService>();
            Mvx.LazyConstructAndRegisterSingleton<IDatabaseService, DatabaseService>();
            Mvx.LazyConstructAndRegisterSingleton<ISynchronizationProcessService, SynchronizationProcessService>();

            Mvx.LazyConstructAndRegisterSingleton<IDataContainerService, DataContainerService>();
            Mvx.LazyConstructAndRegisterSingleton<IMasterKeyService, MasterKeyService>();
            Mvx.LazyConstructAndRegisterSingleton<IQrCodeParseService, QrCodeParseService>();
            Mvx.LazyConstructAndRegisterSingleton<IDtaCharacterCheckService, DtaCharacterCheckService>();
            Mvx.LazyConstructAndRegisterSingleton<ISepaCharacterCheckService, SepaCharacterCheckService>();
            Mvx.LazyConstructAndRegisterSingleton<IDataPrefillService, DataPrefillService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppLockService, AppLockService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppResetService, AppResetService>();
            Mvx.LazyConstructAndRegisterSingleton<ICredentialsService, CredentialsService>();
            Mvx.LazyConstructAndRegisterSingleton<IKeychainService, KeychainService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankCodeCheckService, BankCodeCheckService>();
            Mvx.LazyConstructAndRegisterSingleton<IBankContactSemaphoreService, BankContactSemaphoreService>();
            Mvx.LazyConstructAndRegisterSingleton<IPointOfInterestCacheService, PointOfInterestCacheService>();

            Mvx.LazyConstructAndRegisterSingleton<IEMailAddressValidationService, EMailAddressValidationService>();
            Mvx.LazyConstructAndRegisterSingleton<IBarCodeGeneratorService, BarCodeGeneratorService>();

            Mvx.LazyConstructAndRegisterSingleton<IMigrationService, MigrationService>();

            //services for migration
            Mvx.LazyConstructAndRegisterSingleton<IRDHKeyFileMigrator, RDHKeyFileMigrator>();
            Mvx.LazyConstructAndRegisterSingleton<IRDHKeyFileDataExtractor, RDHKeyFileDataExtractor>();

            Mvx.LazyConstructAndRegisterSingleton<ITemporaryFilesService, TemporaryFilesService>();
            Mvx.LazyConstructAndRegisterSingleton<IAutoManagedTemporaryFilesService, AutoManagedTemporaryFilesService>();

            //legacy database --------------------------------------------------------

            Mvx.LazyConstructAndRegisterSingleton<ILegacyDatabaseService, LegacyDatabaseService>();

            Mvx.LazyConstructAndRegisterSingleton<ILegacyDataService, LegacyDataService>();

            Mvx.LazyConstructAndRegisterSingleton<ILegacyDatabaseUpgradeService, LegacyDatabaseUpgradeService>();
        }


        /// <summary>
        /// Detects a missing database file, for example on the first launch. In that case it clears
        /// all user preferences and sets the lock mode to AfterOneMinute, then initializes the
        /// database. The existence check comes before Initialize, so it reflects the file state
        /// from before this launch's initialization.
        /// </summary>
        private  void InitializeAndRegisterDatabase()
        {
            var databaseHelperService = Mvx.Resolve<INMDatabaseHelperService>();
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            var userPreferencesService = Mvx.Resolve<IUserPreferencesService>();

            try
            {
                // Reading the path and checking the file both sit inside the try block. A failure
                // in either one skips the reset but still lets database initialization run.
                var databaseFilePath = databaseHelperService.DatabaseFilePath;

                if (!fileStore.Exists(databaseFilePath))
                {
                    // Reset first, then the lock mode is set. The reverse order would let
                    // ResetAllData overwrite AfterOneMinute.
                    userPreferencesService.ResetAllData();
                    userPreferencesService.AppLockMode = AppLockTimeType.AfterOneMinute;
                }            
            }
            catch (Exception ex)
            {
                // The failure is only logged under the DATABASE tag. The preferences are left as
                // they are.
                Mvx.TaggedWarning("DATABASE", "Failed to get the file-path of the database to check, wether it already exists: {0}", ex.Message);                
            }

            // Runs whether or not the existence check succeeded.
            Mvx.Resolve<IDatabaseInitializationService>().Initialize();
        }

        private void InitializeAndRegisterAppLock()
        {
            // Called after the database step in Initialize, so a lock mode written by that step is
            // already stored.
            Mvx.Resolve<IAppLockService>().Initialize();            
        }


        /// <summary>
        /// Runs the launch steps one after another: prefill, then DDBAC configuration, then
        /// automated tasks. Because each step is awaited, the tasks start only after configuration
        /// has finished. Since the method is async void, callers do not wait for these steps.
        /// </summary>
        protected override async void OnAppFinishedLaunching()
        {
            base.OnAppFinishedLaunching();

            // Prefilled data is refreshed before DDBAC is configured and before the tasks run.
            await Mvx.Resolve<IDataPrefillService>().UpdatePrefilledData();

            // DDBAC configuration happens only on launch. The foreground hook does not repeat it.
            await Mvx.Resolve<IDDBACConfigurationService>().ConfigureDDBAC();

            // Errors from the tasks are handled inside ExecuteAutomatedTasks, so they do not
            // escape into this hook.
            await ExecuteAutomatedTasks();
        }

        /// <summary>
        /// Returning to the foreground repeats the prefill and the automated tasks, but not the
        /// DDBAC configuration.
        /// </summary>
        protected override async void OnAppWillEnterForeground()
        {
            base.OnAppWillEnterForeground();

            //update prefilled data
            await Mvx.Resolve<IDataPrefillService>().UpdatePrefilledData();

            await ExecuteAutomatedTasks();
        }


        /// <summary>
        /// Going to the background clears the auto-managed temporary file data.
        /// </summary>
        protected override async void OnAppDidEnterBackground()
        {
            base.OnAppDidEnterBackground();

            await DeleteTemporaryFiles();
        }

        /// <summary>
        /// Runs the applicable automated tasks and maps failures to reports. An
        /// AutomatedTaskException is matched first, so it never reaches the general catch. Only
        /// three inner exception types are reported. Example: an AutomatedTaskException wrapping
        /// any other type is caught and not reported at all.
        /// </summary>
        private async Task ExecuteAutomatedTasks()
        {
            try
            {
                // The null and true arguments are passed as they stand. Their meaning is defined
                // by IAutomatedTasksService.
                await Mvx.Resolve<IAutomatedTasksService>().ExecuteApplicableTasks(null, true);

            }
            catch (AutomatedTaskException automatedTaskError)
            {
                var innerException = automatedTaskError.InnerException;

                // Database and backend errors are reported with true and the method name as
                // context.
                if (innerException is UnexpectedDatabaseException)
                {
                    Mvx.Resolve<IExceptionReportingService>().ReportUnexpectedDatabaseException(innerException as UnexpectedDatabaseException, true, "ExecuteAutomatedTasks");
                }
                else if (innerException is UnexpectedBackendException)
                {
                    Mvx.Resolve<IExceptionReportingService>().ReportUnexpectedBackendException(innerException as UnexpectedBackendException, true, "ExecuteAutomatedTasks");
                }
                else if (innerException is InternetConnectionNotAvailableException)
                {
                    // A missing internet connection is reported with false and without a context
                    // string, unlike the two cases above.
                    Mvx.Resolve<IExceptionReportingService>().ReportInternetConnectionNotAvailableException(innerException as InternetConnectionNotAvailableException, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure that is not an AutomatedTaskException goes to the general report
                // with true and the method name.
                Mvx.Resolve<IExceptionReportingService>().ReportException(ex, true, null, "ExecuteAutomatedTasks");
            }
        }

        /// <summary>
        /// Wraps the auto-managed temporary files service so the background hook only has a single
        /// awaited call to make.
        /// </summary>
        private async Task DeleteTemporaryFiles()
        {
            await Mvx.Resolve<IAutoManagedTemporaryFilesService>().DeleteFileDataUntilNextUse();
        }

	}
}
