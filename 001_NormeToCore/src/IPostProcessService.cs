using DDBAC.Net;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IPostProcessService
    {
        /// <summary>
        /// cache defaults to null, so callers without an IAccountViewConfigCache can leave it out.
        /// </summary>
        Task<PostDocument> GetOrCreateRelatedPostDocumentIfApplicable(BankContact relatedBankConctact, string relatedAccountNumber, int year, string backendId, int relatedAccountIdFallback, IAccountViewConfigCache cache = null);

        /// <summary>
        /// The callback gets the contact, a string and the challenge data. It returns the response
        /// as a BACSecureString and is awaited, so it may wait for user input.
        /// </summary>
        Task UpdatePostDocumentsForAllBankContacts(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// True if the process is updating post documents.
        /// </summary>
        bool IsUpdatingPostDocuments { get; }

        /// <summary>
        /// Fetches the data of the given post document.
        /// </summary>
        Task<byte[]> GetDataForPostDocument(PostDocument postDocument, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// Fetches the data of the post document with the given id.
        /// </summary>
        Task<byte[]> GetDataForPostDocument(int postDocumentId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// Builds view items across all post documents. The next method narrows this to one
        /// account.
        /// </summary>
        Task<IList<PostViewItem>> CreatePostViewItemsForAllPostDocuments();

        Task<IList<PostViewItem>> CreatePostViewItemsRelatedToAccount(Account relatedAccount);

        /// <summary>
        /// withBackend defaults to false. The callback is part of the signature either way.
        /// </summary>
        Task MarkPostDocumentAsRead(PostDocument postDocument, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool withBackend = false);

        /// <summary>
        /// Same as the overload above, but looked up by postDocumentId.
        /// </summary>
        Task MarkPostDocumentAsRead(int postDocumentId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool withBackend = false);
    }
}
