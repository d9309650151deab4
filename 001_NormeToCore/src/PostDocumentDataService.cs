/*
 * Stores and looks up PostDocument records through an injected database service and wraps any
 * failure in an UnexpectedDatabaseException whose message carries the identifying values.
 * Initialize hands table setup to the database service. A record is identified by bank contact,
 * account, year and backend id, and GetOrCreatePostDocument inserts one when none matches. Records
 * can be removed by bank contact or by account, and a bank contact's whole set can be swapped by
 * deleting its current rows and then inserting the new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace NormeTo.Core
{

    public class PostDocumentDataService : IPostDocumentDataService
    {

        /// <summary>
        /// Tag passed to Mvx.TaggedWarning when duplicate records are found.
        /// </summary>
        private const string loggingTag = "DB";

        private readonly IDatabaseService databaseService;

        public PostDocumentDataService(IDatabaseService databaseService)
        {
            this.databaseService = databaseService;
        }

        public void Initialize()
        {
            databaseService.InitializeTable<PostDocument>();
        }

        public async Task<PostDocument> GetOrCreatePostDocument(int bankContactId, int accountId, int year, string backendId)
        {
            try
            {
                // The year is stored as midnight on 1 January UTC, so 2020 becomes
                // 2020-01-01T00:00:00Z, and the equality filter below only matches rows whose Year
                // was saved the same way.
                var yearDate = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // All four values must match, so the same account and year under a different
                // backend id is a separate record.
                var banks = await databaseService.GetAll<PostDocument>(pd => pd.BankContactId == bankContactId && pd.AccountId == accountId && pd.Year == yearDate && pd.BackendId.Equals(backendId));
                if (banks == null || banks.Count == 0)
                {
                    var newPostDocument = new PostDocument
                    {
                        BankContactId = bankContactId,
                        AccountId = accountId,
                        Year = yearDate,
                        BackendId = backendId
                    };
                    await databaseService.InsertOrReplace(newPostDocument).ConfigureAwait(false);
                    // Rather than returning newPostDocument, it searches again so the caller gets
                    // the row as the database holds it, reached through the Count == 1 branch on
                    // the second pass.
                    return await GetOrCreatePostDocument(bankContactId, accountId, year, backendId).ConfigureAwait(false);
                }
                if (banks.Count == 1)
                {
                    return banks[0];
                }
                // Duplicates are only logged and not removed. Which row comes first depends on the
                // order GetAll returns.
                Mvx.TaggedWarning(loggingTag, "Found multiple post documents with the same data (bankContactid={0}, accountId={1}, year={2}, backendId={3})! That shouldn't happen. Only the first one is returned", bankContactId, accountId, year, backendId);
                return banks[0];
            }
            catch (System.Exception ex)
            {
                // Any exception from the query, insert or recursive call lands here. A failure
                // inside the recursive call is therefore wrapped twice, once by each level.
                throw new UnexpectedDatabaseException(string.Format("Failed to get post document for bankContactid={0}, accountId={1}, year={2}, backendId={3}", bankContactId, accountId, year, backendId), ex);
            }
        }

        public async Task<PostDocument> GetPostDocumentById(int postDocumentId)
        {
            try
            {
                return await databaseService.Get<PostDocument>(postDocumentId).ConfigureAwait(false);

            }
            catch (System.Exception ex)
            {
                throw new UnexpectedDatabaseException(string.Format("Failed to get post document for post document-id '{0}'", postDocumentId), ex);
            }
        }
        public async Task<IList<PostDocument>> GetAllPostDocuments()
        {
            try
            {
                return await databaseService.GetAll<PostDocument>().ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to retrieve all post documents from database.", ex);
            }
        }

        public async Task<IList<PostDocument>> GetPostDocumentsForAccountId(int accountId)
        {
            try
            {
                return await databaseService.GetAll<PostDocument>(pD => pD.AccountId == accountId).ConfigureAwait(false);

            }
            catch (System.Exception ex)
            {
                throw new UnexpectedDatabaseException(string.Format("Failed to get post document for account-id '{0}'", accountId), ex);
            }
        }
        public async Task RemovePostDocumentsForBankContact(int bankContactId)
        {
            try
            {
                var postDocuments = await databaseService.GetAll<PostDocument>(pD => pD.BankContactId == bankContactId).ConfigureAwait(false);
                // Every row returned by the filter is deleted, so an unknown bank contact id
                // matches nothing and deletes nothing.
                await databaseService.DeleteAll(postDocuments).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                throw new UnexpectedDatabaseException(string.Format("Failed to remove post documents for bank-contact with id '{0}'", bankContactId), ex);
            }
        }

        public async Task RemovePostDocumentsForAccount(int accountId)
        {
            try
            {
                var postDocuments = await databaseService.GetAll<PostDocument>(pD => pD.AccountId == accountId).ConfigureAwait(false);
                // Same pattern as the bank-contact removal, keyed on AccountId instead.
                await databaseService.DeleteAll(postDocuments).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                throw new UnexpectedDatabaseException(string.Format("Failed to remove post documents for account with id '{0}'", accountId), ex);
            }
        }

        public async Task ReplaceAllPostDocumentsForBankContact(int bankContactId, IList<PostDocument> postDocuments)
        {
            ArgAssertion.AssertArgumentIsNotNull(postDocuments, "postDocuments");
            try
            {
                var currentPostDocuments = await databaseService.GetAll<PostDocument>(pD => pD.BankContactId == bankContactId).ConfigureAwait(false);
                // The delete is skipped when the contact has no rows, so a first-time load goes
                // straight to the insert.
                if (currentPostDocuments.Count > 0)
                {
                    await databaseService.DeleteAll(currentPostDocuments).ConfigureAwait(false);
                }

                // The new list is inserted as given. Its items' BankContactId values are not
                // compared with bankContactId, and an empty list simply leaves the contact with no
                // rows.
                await databaseService.InsertOrReplaceAll(postDocuments).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                throw new UnexpectedDatabaseException(string.Format("Failed to replace all post-documents for bank-contact with id '{0}' in database.", bankContactId), ex);
            }
        }

        public async Task UpdatePostDocument(PostDocument postDocument)
        {
            ArgAssertion.AssertArgumentIsNotNull(postDocument, "postDocument");
            try
            {
                await databaseService.InsertOrReplace(postDocument);
            }
            catch (System.Exception ex)
            {
                // postDocument.Id can be read here because the null assertion above runs before
                // the try block.
                throw new UnexpectedDatabaseException(string.Format("Failed to update post-document with id '{0}' in database", postDocument.Id), ex);
            }

        }

    }

}
