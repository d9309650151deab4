/*
 * Keeps points of interest in a database table and answers lookups on them. Single and full reads
 * go straight to the database service, and any exception they raise is rethrown as
 * UnexpectedDatabaseException. First-N and closest lookups go through the cache service, which is
 * handed a loader that reads every point from the database. Replacing the data rewrites the table
 * and then fills the cache from a fresh read.
 */
namespace NormeTo.Core
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class PointOfInterestDataService : IPointOfInterestDataService
    {
        private readonly IDatabaseService databaseService;
        private readonly IPointOfInterestCacheService pointOfInterestCacheService;

        public PointOfInterestDataService(IDatabaseService databaseService, IPointOfInterestCacheService pointOfInterestCacheService)
        {
            this.databaseService = databaseService;
            this.pointOfInterestCacheService = pointOfInterestCacheService;
        }

        public void Initialize()
        {
            databaseService.InitializeTable<PointOfInterest>();
        }

        public async Task ReplaceAllPointsOfInterest(IList<PointOfInterest> pointsOfInterest)
        {
            // This read of the existing rows does not get the wrapping that GetPointsOfInterest
            // applies, and the rows are deleted only when the list it returns is non-null and
            // non-empty.
            var previousPointsOfInterest = await databaseService.GetAll<PointOfInterest>();
            if (previousPointsOfInterest != null && previousPointsOfInterest.Count > 0)
            {
                await databaseService.DeleteAll(previousPointsOfInterest).ConfigureAwait(false);
            }

            await databaseService.InsertOrReplaceAll(pointsOfInterest).ConfigureAwait(false);
            // The cache is filled from a new database read, so it holds what the table returns
            // after the insert rather than the list passed in.
            pointOfInterestCacheService.SetPointsOfInterest(await GetPointsOfInterest().ConfigureAwait(false));
        }

        public async Task<PointOfInterest> GetPointOfInterestById(int id)
        {
            try
            {
                return await databaseService.Get<PointOfInterest>(id).ConfigureAwait(false);
            }
            catch (System.Exception exception)
            {
                // The message keeps the id, and the original exception becomes the inner
                // exception.
                throw new UnexpectedDatabaseException($"Failed to get point of interest with id '{id}'", exception);
            }
        }

        public async Task<IList<PointOfInterest>> GetPointsOfInterest()
        {
            try
            {
                return await databaseService.GetAll<PointOfInterest>().ConfigureAwait(false);
            }
            catch (System.Exception exception)
            {
                throw new UnexpectedDatabaseException("Failed to get all points of interest", exception);
            }
        }

        public async Task<IList<PointOfInterest>> GetFirstPointsOfInterest(int numberOfPOIs)
        {
            // A method is passed rather than a loaded list, so whether and when the database is
            // read is left to the cache service.
            await pointOfInterestCacheService.LazySetPointsOfInterest(GetPointsOfInterestTask).ConfigureAwait(false);

            return await pointOfInterestCacheService.GetFirstPointsOfInterest(numberOfPOIs).ConfigureAwait(false);
        }

        public async Task<IList<PointOfInterest>> GetClosestPointsOfInterest(double latitude, double longitude, int numberOfPois)
        {
            await pointOfInterestCacheService.LazySetPointsOfInterest(GetPointsOfInterestTask2).ConfigureAwait(false);

            return await pointOfInterestCacheService.GetClosestPointsOfInterest(latitude, longitude, numberOfPois).ConfigureAwait(false);
        }

        /// <summary>
        /// Both loaders only call GetPointsOfInterest, so a database failure during a cache load
        /// arrives as UnexpectedDatabaseException.
        /// </summary>
        private async Task<IList<PointOfInterest>> GetPointsOfInterestTask()
        {
            return await GetPointsOfInterest().ConfigureAwait(false);
        }

        private async Task<IList<PointOfInterest>> GetPointsOfInterestTask2()
        {
            return await GetPointsOfInterest().ConfigureAwait(false);
        }
    }
}
