using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// Data service for handling app unlock delay database operations
    /// </summary>
    public class AppUnlockDelayDataServce : IAppUnlockDelayDataService
    {
        /// <summary>
        /// Database service instance
        /// </summary>
        private readonly IDatabaseService _databaseService;

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="databaseService">Database service in DI</param>
        public AppUnlockDelayDataServce(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }

        /// <summary>
        /// Initialize database table (will create table if not already created)
        /// </summary>
        public void Initialize()
        {
            _databaseService.InitializeTable<AppUnlockDelay>();
        }

        /// <summary>
        /// Get app unlock delay details
        /// </summary>
        /// <returns>App unlock delay object</returns>        
        public async Task<AppUnlockDelay> GetAppUnlockDelay()
        {
            try
            {
                // Key 1 is the only row UpdateAppUnlockDelay writes. Whatever the database service
                // returns for a missing row is passed through unchanged. Failures are rethrown
                // with the original exception as the inner exception.
                return await _databaseService.Get<AppUnlockDelay>(1).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to get AppUnlockDelay. This is a problem with the local database.", exception);
            }
        }

        /// <summary>
        /// Remove any saved entries from database
        /// </summary>        
        public async Task RemoveAppUnlockDelay()
        {
            try
            {
                // Deleting key 1 discards both the failed attempt count and the next unlock time
                // at once.
                await _databaseService.Delete<AppUnlockDelay>(1).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to delete AppUnlockDelay. This is a problem with the local database.", exception);
            }
        }

        /// <summary>
        /// Inserts Or replaces an AppUnlockDelay to the database
        /// </summary>
        /// <param name="appUnlockDelay">App unlock delay to save</param>
        /// <returns>Saved task</returns>
        public async Task UpdateAppUnlockDelay(AppUnlockDelay appUnlockDelay)
        {
            // Forcing the key to 1 makes InsertOrReplace overwrite the single row instead of
            // adding another. This changes the caller's object. Because it runs outside the try, a
            // null argument is not wrapped in UnexpectedDatabaseException.
            appUnlockDelay.Id = 1;
            try
            {
                await _databaseService.InsertOrReplace<AppUnlockDelay>(appUnlockDelay).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to inser or replace AppUnlockDelay. This is a problem with the local database.", exception);
            }
        }
    }
}
