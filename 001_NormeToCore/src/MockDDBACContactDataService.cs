/*
 * Keeps DDBAC contacts in an in-memory dictionary keyed by BankContactId, so every call finishes
 * synchronously and returns an already completed task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class MockDDBACContactDataService : IDDBACContactDataService
    {
        private readonly IDictionary<int, DDBACContact> ddBacBankContacts;

        public MockDDBACContactDataService()
        {
            ddBacBankContacts = new Dictionary<int, DDBACContact>();
        }

        public void Initialize()
        {
        }

        public Task<DDBACContact> GetDDBACContact(int bankContactId)
        {
            // A missing id leaves ddbacContact null, so the task yields null rather than throwing.
            ddBacBankContacts.TryGetValue(bankContactId, out DDBACContact ddbacContact);
            return Task.FromResult(ddbacContact);
        }

        public Task UpdateDDBACContact(DDBACContact ddbacContact)
        {
            // Removing first turns Add into an upsert, since Add alone throws on an existing key.
            ddBacBankContacts.Remove(ddbacContact.BankContactId);
            ddBacBankContacts.Add(ddbacContact.BankContactId, ddbacContact);
            return Task.FromResult(true);
        }

        public Task RemoveDDBACContact(int bankContactId)
        {
            ddBacBankContacts.Remove(bankContactId);
            return Task.FromResult(true);
        }
    }
}
