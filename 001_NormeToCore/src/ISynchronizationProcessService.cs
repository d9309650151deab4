using DDBAC.Net;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// Every synchronize method takes the same challenge response callback, awaited whenever a
    /// BACContact needs a response during synchronization.
    /// </summary>
    public interface ISynchronizationProcessService
    {
        /// <summary>
        /// Current synchronization progress for all bank contacts being synchronized. When no synchronization is in progress,
        /// this is an empty list.
        /// </summary>
        IList<SynchronizationProgress> CurrentSynchronizationProgresses { get; }

        /// <summary>
        /// True if the process is actively updating balances and contact data.
        /// </summary>
        bool IsSynchronizing { get; }

        /// <summary>
        /// Obtains the account balance and transactions for all accounts of all bank contacts.
        /// </summary>
        Task SynchronizeDataForAllBankContacts(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool updateBPD = false);

        /// <summary>
        /// Synchronizes a single bank contact selected by its id.
        /// </summary>
        Task SynchronizeDataForBankContact(int bankContactId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// useMaximalQueryInterval and updateBPD default to false. The all-contacts method exposes
        /// only updateBPD.
        /// </summary>
        Task SynchronizeDataForBankContacts(IList<int> bankContactIds, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool useMaximalQueryInterval = false, bool updateBPD = false);

        /// <summary>
        /// Overload that takes Credentials instead of a bank contact id.
        /// </summary>
        Task SynchronizeDataForBankContact(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// Takes both accounts of a transfer so that their balances and statements are refreshed in
        /// one call.
        /// </summary>
        Task SynchronizeAccountBalancesAndStatementsForTransfer(Account remitterAccount, Account remitteeAccount, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// Single-account variant of the transfer synchronization above.
        /// </summary>
        Task SynchronizeAccountBalanceAndStatementsForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// Fetches orders only, separate from balances and statements.
        /// </summary>
        Task SynchronizeOrdersForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// Templates are synchronized per Credentials, not per account.
        /// </summary>
        Task SynchronizeTemplates(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);
    }
}
