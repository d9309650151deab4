/*
 * Wipes the app's stored state in a fixed order: cached views if a view cache service is
 * registered, then user preferences, keychain and database, then the decrypted master key held in
 * memory, and last a fresh database initialization. Each asynchronous step is awaited before the
 * next starts, so an exception in one step stops all later steps.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class AppResetService : IAppResetService
    {
        private readonly IDatabaseService mDatabaseService;
        private readonly IUserPreferencesService mUserPreferencesService;
        private readonly IKeychainService mKeychainService;
        private readonly IMasterKeyService mMasterKeyService;
        private readonly IDatabaseInitializationService mDatabaseInitializationService;

        public AppResetService(IDatabaseService databaseService, IUserPreferencesService userPreferencesService,
              IKeychainService keychainService, IMasterKeyService masterKeyService, IDatabaseInitializationService databaseInitializationService)
        {
            mDatabaseService = databaseService;
            mUserPreferencesService = userPreferencesService;
            mKeychainService = keychainService;
            mMasterKeyService = masterKeyService;
            mDatabaseInitializationService = databaseInitializationService;
        }

        public async Task ResetAppData()
        {
			IViewCacheService viewCacheService;
			// The view cache service is resolved from the container rather than injected; if none
			// is registered, clearing cached views is skipped.
			if (MvvmCross.Platform.Mvx.TryResolve(out viewCacheService))
			{
				viewCacheService.ClearCachedViews();
			}

            mUserPreferencesService.ResetAllData();
            await mKeychainService.ResetAllData();

			await mDatabaseService.ResetAllData();

            await mMasterKeyService.RemoveDecryptedMasterKeyFromMemory();

            // Initialization runs last, so it starts only after preferences, keychain, database
            // and master key have all been reset.
            mDatabaseInitializationService.Initialize();
        }
    }
}
