/*
 * Tracks the unread post document count of each bank contact. The count can be set, decremented or
 * removed.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IUnreadPostDocumentsDataService
    {
        Task SetNumberOfUnreadPostDocuments(int numberOfUnreadPostDocuments, int bankContactId);

        Task DecrementNumberOfUnreadPostDocumentsForBankContact(int bankContactId);

        Task RemoveUnreadPostDocumentsCountForBankContact(int bankContactId);
    }
}
