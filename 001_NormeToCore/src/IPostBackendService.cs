/*
 * Lists post documents, downloads one as a byte array and marks one as read. Every call takes
 * Credentials and the same challenge-response callback type used by the order and debit services.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IPostBackendService
	{
		Task<IList<PostDocument>> GetPostDocuments (Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<byte[]> GetPostDocument (PostDocument postDocument, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task MarkPostDocumentAsRead (PostDocument postDocument, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);
	}
}
