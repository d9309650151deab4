/*
 * Reads legacy records through an injected database service, with one method per record type. Each
 * method awaits the service's generic GetAll for its type and returns that list unchanged. Any
 * failure is rethrown as an UnexpectedDatabaseException that names the record type. The methods
 * share only the service reference and keep no other state, so they can be called in any order and
 * any number of times.
 */
using NormeTo.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core.LegacyDatabase
{
    /// <summary>
    /// Each member follows the same try, await, wrap pattern, so a new record type needs one more
    /// method built the same way, plus its entry in ILegacyDataService.
    /// </summary>
    public class LegacyDataService : ILegacyDataService
    {
        #region Fields

        /// <summary>
        /// The only dependency. The constructor does not check it for null, so a null service
        /// surfaces only when a Get method is called: the NullReferenceException is raised inside
        /// the try and comes out wrapped as an UnexpectedDatabaseException.
        /// </summary>
        private readonly ILegacyDatabaseService databaseService;

        #endregion
        #region Constructors

        public LegacyDataService(ILegacyDatabaseService databaseService)
        {
            this.databaseService = databaseService;
        }

        #endregion
        #region ILegacyDataService implementation

        /// <summary>
        /// The await sits inside the try, so the catch sees both an exception thrown synchronously
        /// by GetAll and a fault of the returned task. Returning the task without awaiting it would
        /// let asynchronous failures bypass the wrapping.
        /// </summary>
        public async Task<IList<LegacyAccount>> GetAccounts()
        {
            try
            {
                // ConfigureAwait(false) lets the continuation run without the caller's
                // synchronization context. This works because nothing after the await depends on
                // that context.
                return await this.databaseService.GetAll<LegacyAccount>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException, so callers handle one
                // exception type and can still inspect the root cause.
                throw new UnexpectedDatabaseException("Failed to get legacy accounts.", ex);
            }
        }

        /// <summary>
        /// Same pattern as GetAccounts, applied to movement records; its error message names
        /// movements so the failing type can be told apart.
        /// </summary>
        public async Task<IList<LegacyAccountMovement>> GetAccountMovements()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyAccountMovement>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy account movements.", ex);
            }
        }

        public async Task<IList<LegacyBankContact>> GetBankContacts()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyBankContact>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Because the catch takes Exception, every failure becomes an
                // UnexpectedDatabaseException, including an OperationCanceledException raised by
                // the service.
                throw new UnexpectedDatabaseException("Failed to get legacy bank contacts.", ex);
            }
        }

        public async Task<IList<LegacyBankContactViewConfig>> GetBankContactViewConfigs()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyBankContactViewConfig>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy bank contact view configs.", ex);
            }
        }

        /// <summary>
        /// Reads LegacyDDBACContact records through the same wrap-and-rethrow path; the type name
        /// is used as it stands.
        /// </summary>
        public async Task<IList<LegacyDDBACContact>> GetDDBACContacts()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyDDBACContact>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy DDBAC contacts.", ex);
            }
        }

        public async Task<IList<LegacyDecryptionTest>> GetDecryptionTests()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyDecryptionTest>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy decryption tests.", ex);
            }
        }

        /// <summary>
        /// Returns whatever list GetAll yields for holdings entries; this method neither filters
        /// nor sorts it.
        /// </summary>
        public async Task<IList<LegacyHoldingsEntry>> GetHoldingsEntries()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyHoldingsEntry>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy holdings entries.", ex);
            }
        }

        public async Task<IList<LegacyManuallyEnteredRemittee>> GetManuallyEnteredRemittees()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyManuallyEnteredRemittee>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy manually entered remittees.", ex);
            }
        }

        /// <summary>
        /// Pending orders go through the same path as the other record types; the method does no
        /// extra validation of its own.
        /// </summary>
        public async Task<IList<LegacyPendingOrder>> GetPendingOrders()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyPendingOrder>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy pending orders.", ex);
            }
        }

        public async Task<IList<LegacyPostDocument>> GetPostDocuments()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyPostDocument>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy post documents.", ex);
            }
        }

        /// <summary>
        /// Public keys and the rdh keys below are passed through as read, with no conversion in
        /// this class.
        /// </summary>
        public async Task<IList<LegacyPublicKey>> GetPublicKeys()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyPublicKey>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy public keys.", ex);
            }
        }

        public async Task<IList<LegacyRdhKey>> GetRdhKeys()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyRdhKey>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy rdh keys.", ex);
            }
        }

        public async Task<IList<LegacyRemittanceTemplate>> GetRemittanceTemplates()
        {
            try
            {
                return await this.databaseService.GetAll<LegacyRemittanceTemplate>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy remittance templates.", ex);
            }
        }

        /// <summary>
        /// Settings are returned as a list like every other type, so any choice among several
        /// entries is left to the caller.
        /// </summary>
        public async Task<IList<LegacySettings>> GetSettings()
        {
            try
            {
                return await this.databaseService.GetAll<LegacySettings>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get legacy settings.", ex);
            }
        }

        #endregion
    }
}
