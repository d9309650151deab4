using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using SQLite;

namespace NormeTo.Core
{
    /// <summary>
    /// Manual remittee data service implementation which uses SQLite database file.
    /// </summary>
    public class ManuallyEnteredRemitteeDataService : IManuallyEnteredRemitteeDataService
    {
        #region Private Readonly Variables

        private readonly IDatabaseService _databaseService;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for <see cref="ManuallyEnteredRemitteeDataService"/>
        /// </summary>
        /// <param name="databaseService">Database service.</param>
        public ManuallyEnteredRemitteeDataService(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }

        #endregion

        #region Public Methods

        public void Initialize()
        {
            // Sets up storage for ManuallyEnteredRemittee. The read and write methods below do not
            // initialize the table themselves.
            _databaseService.InitializeTable<ManuallyEnteredRemittee>();
        }

        /// <summary>
        /// Gets the manually entered remittee object with the provided id.
        /// </summary>
        /// <returns>Remittee object with the provided id.</returns>
        /// <param name="id">Remittee's ID.</param>
        public async Task<ManuallyEnteredRemittee> GetManuallyEnteredRemittee(int id)
        {
            try
            {
                // Any failure from the database layer is rethrown as UnexpectedDatabaseException
                // naming the requested id, with the original exception kept as the inner
                // exception.
                var remittee = await _databaseService.Get<ManuallyEnteredRemittee>(id).ConfigureAwait(false);
                return remittee;
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to get manually entered remittee with id '{id}'", exception);
            }
        }

        /// <summary>
        /// Gets all manually entered remittees from data source.
        /// </summary>
        /// <returns>List of Remittees stored in data source.</returns>
        public async Task<IList<ManuallyEnteredRemittee>> GetAllManuallyEnteredRemittees()
        {
            try
            {
                // Failures surface only as UnexpectedDatabaseException; callers never see the
                // underlying database exception type directly.
                var remittees = await _databaseService.GetAll<ManuallyEnteredRemittee>().ConfigureAwait(false);
                return remittees;
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to get all manually entered remittees", exception);
            }
        }

        /// <summary>
        /// Sets (replaces) the manually entered remittees in the data source.
        /// </summary>
        /// <param name="remittees">Remittees to update.</param>
        public async Task UpdateManuallyEnteredRemittees(IList<ManuallyEnteredRemittee> remittees)
        {
            // Checked before the try block so the caller gets ArgumentNullException rather than a
            // wrapped database exception. The catch below also reads remittees.Count, which
            // requires a non-null list.
            if (remittees == null)
            {
                throw new ArgumentNullException(nameof(remittees));
            }

            try
            {
                // The whole list goes to the database service in one call, and an empty list is
                // passed through unchanged. Any failure is reported with the number of remittees
                // that were submitted.
                await _databaseService.InsertOrReplaceAll<ManuallyEnteredRemittee>(remittees).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to update {remittees.Count} manually entered remittees", exception);
            }
        }

        #endregion
    }
}
