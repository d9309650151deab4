using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// Call Initialize only after database setup. Then look up post documents by id, by account or
    /// by bank contact.
    /// </summary>
    public interface IPostDocumentDataService
    {
        // initializes the cache, must be called after the database has been initialized
        void Initialize();

        // create and persist a new PostDocument
        Task<PostDocument> GetOrCreatePostDocument(int bankContactId, int accountId, int year, string backendId);

        // get a single PostDocument by id
        Task<PostDocument> GetPostDocumentById(int postDocumentId);

        // get all PostDocuments
        Task<IList<PostDocument>> GetAllPostDocuments();

        //get all PostDocuments for a certain account
        Task<IList<PostDocument>> GetPostDocumentsForAccountId(int accountId);

        // replaces all PostDocuments of the given bank contact with a new list
        Task ReplaceAllPostDocumentsForBankContact(int bankContactId, IList<PostDocument> postDocuments);

        // removes all PostDocuments of the given bank contact
        Task RemovePostDocumentsForBankContact(int bankContactId);

        /// <summary>
        /// Removes post documents for a single account instead of a whole bank contact.
        /// </summary>
        Task RemovePostDocumentsForAccount(int accountId);

        /// <summary>
        /// Persists changes to an existing PostDocument. GetOrCreatePostDocument covers creation.
        /// </summary>
        Task UpdatePostDocument(PostDocument postDocument);
    }
}
