using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class DDBACContactDataService
        : IDDBACContactDataService
    {
        #region Private fields

        private readonly IDatabaseService DatabaseService;

        #endregion
        #region Constructors

        /// <summary>
        /// Initialise a new instance
        /// </summary>
        /// <param name="databaseService">Service to use to access the database</param>
        public DDBACContactDataService(IDatabaseService databaseService)
        {
            this.DatabaseService = databaseService;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initialise the database table used by this service
        /// </summary>
        public void Initialize()
        {
            this.DatabaseService.InitializeTable<DDBACContact>();
        }

        #endregion

        #region GetDDBACContact

        /// <summary>
        /// Retrieve the ddbac-contact for a bank-contact
        /// </summary>
        /// <param name="bankContactId">Id of bank-contact to find ddbac-contact for</param>
        /// <returns>The ddbac-contact that was found, or null if it could not be found</returns>
        /// <exception cref="UnexpectedDatabaseException">An unexpected exception was thrown while trying to retrieve the ddbac-contact</exception>
        public async Task<DDBACContact> GetDDBACContact(int bankContactId)
        {
            try
            {
                IList<DDBACContact> ddbacContacts = null;

                // This is a fallback if 'Get<T>(primaryKey)' throws an exception. It fetches all objects and seeks
                // for the matching object using Linq.
                Mvx.Warning("#####> This is a fallback for Get<T>(primaryKey). It fetches all objects and uses Linq to filter the collection.");
                // Every contact whose BankContactId matches is fetched, so any number of rows may
                // come back, including none.
                ddbacContacts = await DatabaseService.GetAll<DDBACContact>(t => t.BankContactId == bankContactId);

                // A null list is treated as a failure rather than as "not found"; an empty list
                // means "not found".
                if (ddbacContacts == null)
                {
                    // This is thrown inside the try, so the catch below wraps it once more as the
                    // inner exception.
                    throw new UnexpectedDatabaseException($"An unknown, unexpected exception was thrown while trying to retrieve a DDBACContact for the bank-contact with id '{bankContactId}'");
                }

                // If a value was found, return it
                if (ddbacContacts.Count != 0)
                {
                    // If several contacts share the bank-contact id, only the first in the order
                    // returned by GetAll is used.
                    return ddbacContacts[0];
                }
            }
            catch (Exception exception)
            {
                // Every failure, including the null-list case, reaches callers only as
                // UnexpectedDatabaseException.
                throw new UnexpectedDatabaseException($"Failed to get DDBACContact with bank-contact-id '{bankContactId}'", exception);
            }

            // No value was found, return null
            return null;
        }

        #endregion
        #region Write operations

        /// <summary>
        /// Update the information about a ddbac-contact
        /// </summary>
        /// <param name="ddbacContact">Contact to udpate</param>
        /// <exception cref="UnexpectedDatabaseException">An unexpected exception was thrown while trying to insert or replace the ddbac-contact</exception>
        public async Task UpdateDDBACContact(DDBACContact ddbacContact)
        {
            try
            {
                // Callers use this both for first-time saves and for updates to an existing row.
                await DatabaseService.InsertOrReplace(ddbacContact);
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to update DDBACContact with bank-contact-id '{ddbacContact.BankContactId}'", exception);
            }
        }

        /// <summary>
        /// Delete the ddbac-contacts for a bank-contact
        /// </summary>
        /// <param name="bankContactId">Id of bank-contact whose ddbac-contacts are to be removed</param>
        /// <remarks>
        /// This should only be done by the Core, and may cause incompleteness, inconsistency or unexpected
        /// behaviour elsewhere if done incorrectly - though it does not attempt to remove containing
        /// objects or related objects.
        /// </remarks>
        /// <exception cref="UnexpectedDatabaseException">An unexpected exception was thrown while trying to remove the ddbac-contact</exception>
        public async Task RemoveDDBACContact(int bankContactId)
        {
            try
            {
                // All contacts for the bank-contact are removed, not just the one GetDDBACContact
                // would return.
                var ddbacContacts = await DatabaseService.GetAll<DDBACContact>(contact => contact.BankContactId == bankContactId);
                // Fetching before deleting means the two steps are separate calls; a row added
                // between them is not removed.
                await DatabaseService.DeleteAll(ddbacContacts);
            }
            catch (Exception exception)
            {
                throw new UnexpectedDatabaseException($"Failed to delete DDBAC-contacts for bank-contact with id '{bankContactId}'", exception);
            }
        }

        #endregion
    }
}
