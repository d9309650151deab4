/*
 * Reads the legacy database one table at a time, each as a list of a Legacy type. The tables are
 * accounts, account movements, bank contacts and their view configs, DDBAC contacts, decryption
 * tests, holdings entries, manually entered remittees, pending orders, post documents, public
 * keys, RDH keys, remittance templates and settings. None of the getters takes a filter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core.LegacyDatabase
{
    public interface ILegacyDataService
    {
        Task<IList<LegacyAccount>> GetAccounts();
        Task<IList<LegacyAccountMovement>> GetAccountMovements();
        Task<IList<LegacyBankContact>> GetBankContacts();
        Task<IList<LegacyBankContactViewConfig>> GetBankContactViewConfigs();
        Task<IList<LegacyDDBACContact>> GetDDBACContacts();
        Task<IList<LegacyDecryptionTest>> GetDecryptionTests();
        Task<IList<LegacyHoldingsEntry>> GetHoldingsEntries();
        Task<IList<LegacyManuallyEnteredRemittee>> GetManuallyEnteredRemittees();
        Task<IList<LegacyPendingOrder>> GetPendingOrders();
        Task<IList<LegacyPostDocument>> GetPostDocuments();
        Task<IList<LegacyPublicKey>> GetPublicKeys();
        Task<IList<LegacyRdhKey>> GetRdhKeys();
        Task<IList<LegacyRemittanceTemplate>> GetRemittanceTemplates();
        Task<IList<LegacySettings>> GetSettings();
    }
}
