/*
 * Stores and reads certificate pins through an injected database service. Initialize sets up the
 * CertificatePin table that the other methods work on. ReplaceAll swaps the whole stored set,
 * GetAll returns the stored pins and CountCertificatePins returns how many rows there are. Each
 * data method catches any failure from the database service and rethrows its own exception type
 * with a message, keeping the original exception as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    // Implements certificate pin data operations and initializes 
    // the certificate pin table in the SQLite database.
    public class CertificatePinDataService : ICertificatePinDataService
    {
        #region Fields

        /// <summary>
        /// Passed to every database call, along with the calling method's name and a number, as
        /// context for the service.
        /// </summary>
        private const string SourceFileName = "/Users/devuser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/CertificatePinDataService.cs";

        private readonly IDatabaseService _databaseService;

        #endregion

        #region Constructors

        public CertificatePinDataService(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }

        #endregion

        #region Public methods

        public void Initialize()
        {
            _databaseService.InitializeTable<CertificatePin>(SourceFileName, "Initialize", 30);
        }

        public async Task ReplaceAll(IList<CertificatePin> certificatePins)
        {
            // The delete is awaited before the insert starts, so the given list replaces the
            // stored pins instead of merging with them. A failure in either step is rethrown as a
            // plain Exception.
            try
            {
                // All pins are removed.
                await _databaseService.DeleteAll<CertificatePin>(SourceFileName, "ReplaceAll", 37).ConfigureAwait(continueOnCapturedContext: false);

                // New pins are inserted.
                await _databaseService.InsertOrReplaceAll(certificatePins, SourceFileName, "ReplaceAll", 38).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exception)
            {
                throw new Exception("Failed to replace all certificate pins.", exception);
            }
        }

        public async Task<IList<CertificatePin>> GetAll()
        {
            try
            {
                // Returns all certificate pins.
                return await _databaseService.GetAll<CertificatePin>((Expression<Func<CertificatePin, bool>>)null, SourceFileName, "GetAll", 50).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exception)
            {
                // With no format arguments, string.Format returns the message unchanged.
                throw new UnexpectedDatabaseException(string.Format("Failed to get all certificate pins. This is a database-problem."), exception);
            }
        }

        public async Task<int> CountCertificatePins()
        {
            try
            {
                // Counts certificate pins in database.
                return await _databaseService.GetRowCount<CertificatePin>(SourceFileName, "CountCertificatePins", 64);
            }
            catch (Exception exception)
            {
                // Count failures raise a different exception type than GetAll failures, so callers
                // handling both methods must catch both types.
                throw new UnexpectedBackendException("Failed to count certificate pins in database.", exception);
            }
        }

        #endregion
    }
}
