using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    ///     Provides access to the storage of bank-contacts, in the database of the app.
    /// </summary>
    public class BankContactDataService : IBankContactDataService
    {
        /// <summary>
        ///     Initializes a new instance of <see cref="BankContactDataService" />.
        /// </summary>
        /// <param name="databaseService">Service that gives access to the database of the app.</param>
        public BankContactDataService(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }


        public void Initialize()
        {
            _databaseService.InitializeTable<BankContact>();
        }


        /// <summary>
        ///     Gets bank-contacts from the database, sorted on bank-name.
        /// </summary>
        /// <param name="includeBlockedContacts">
        ///     Whether blocked contacts should be included in the search, default value is <c>false</c>.
        /// </param>
        /// <returns>
        ///     A completed task that contains either a list of found bank-contacts, or an empty list if no matching bank-contacts where found.
        /// </returns>
        public async Task<IList<BankContact>> GetBankContacts(bool includeBlockedContacts = false)
        {
            try
            {
                var allBankContacts = await _databaseService.GetAll<BankContact>().ConfigureAwait(false);

                // Contacts with unfinished setup are never returned by this overload. The flag
                // only decides whether blocked contacts are kept.
                if (!includeBlockedContacts)
                    return allBankContacts.Where(bc => bc.Characteristics.IsSetupFinished && !bc.Characteristics.IsBlocked).ToList();

                return allBankContacts.Where(bc => bc.Characteristics.IsSetupFinished).ToList();
            }
            catch (Exception ex)
            {
                // All failures reach callers as UnexpectedDatabaseException, with the original
                // exception kept as the inner exception.
                throw new UnexpectedDatabaseException("Failed to get all bank-contacts.", ex);
            }
        }

        /// <summary>
        ///     Gets the bank-contacts that match the provided ID's.
        /// </summary>
        /// <param name="bankContactIds">The ID's for the bank-contacts to get.</param>
        /// <param name="includeBlockedContacts">
        ///     Whether blocked contacts should be included in the search, default value is <c>false</c>.
        /// </param>
        /// <returns>
        ///     A completed task that contains either a list of found bank-contacts, or an empty list if no matching bank-contacts where found.
        /// </returns>
        public async Task<IList<BankContact>> GetBankContacts(IList<int> bankContactIds, bool includeBlockedContacts = false)
        {
            try
            {
                var allBankContacts = await _databaseService.GetAll<BankContact>().ConfigureAwait(false);

                // Every row is loaded and then filtered in memory, with a linear Contains on the
                // ID list for each row. An empty ID list gives an empty result, and a null list
                // throws inside the lambda and is wrapped below.
                if (!includeBlockedContacts)
                    return allBankContacts.Where(bc => bankContactIds.Contains(bc.Id.Value)
                        && bc.Characteristics.IsSetupFinished
                        && !bc.Characteristics.IsBlocked).ToList();

                return allBankContacts.Where(bc => bankContactIds.Contains(bc.Id.Value)
                    && bc.Characteristics.IsSetupFinished).ToList();
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get the requested bank-contacts.", ex);
            }
        }


        /// <summary>
        ///     Gets bank-contacts that match the provided parameters.
        /// </summary>
        /// <param name="bankCode">The code for the bank.</param>
        /// <param name="userId">The ID for the person using the bank-contact.</param>
        /// <param name="customerId">The ID for the person that is the holder of the bank-contact.</param>
        /// <param name="setupFinished">Indicates whether the bank-contact has completed its setup or not.</param>
        public async Task<IList<BankContact>> GetBankContacts(string bankCode, string userId, string customerId, bool setupFinished)
        {
            try
            {
                var allBankContacts = await _databaseService.GetAll<BankContact>().ConfigureAwait(false);

                // The catch below also wraps this exception, so callers receive an outer
                // UnexpectedDatabaseException with this one as its inner exception.
                if (allBankContacts == null)
                    throw new UnexpectedDatabaseException($"Failed to receive bank-contacts matching bankCode={bankCode}, userId={userId}, customerId={customerId}, setupFinished={setupFinished} due to a database-problem.");

                // Null parameters match only contacts whose field is also null, and non-null
                // values use string Equals, which is ordinal and case-sensitive. Unlike the other
                // overloads, blocked contacts are not excluded here, and setupFinished selects
                // contacts in either state.
                return allBankContacts.Where(bc => (bc.BankCode == null && bankCode == null || bc.BankCode != null && bc.BankCode.Equals(bankCode))
                    && (bc.UserId == null && userId == null || bc.UserId != null && bc.UserId.Equals(userId))
                    && (bc.CustomerId == null && customerId == null || bc.CustomerId != null && bc.CustomerId.Equals(customerId))
                    && bc.Characteristics.IsSetupFinished == setupFinished)
                    .ToList();
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to receive bank-contacts matching bankCode={bankCode}, userId={userId}, customerId={customerId}, setupFinished={setupFinished} due to a database-problem.", ex);
            }
        }

        /// <summary>
        ///     Gets RDH-bank-contacts where the app-password is used for the key-password.
        /// </summary>
        /// <returns>
        ///     A completed task with the bank-contacts that match above criteria, an empty list if no match was found.
        /// </returns>
        public async Task<IList<BankContact>> GetRdhBankContactsWithSavedAppPasswordAsPassphrase()
        {
            try
            {
                var allBankContacts = await _databaseService.GetAll<BankContact>().ConfigureAwait(false);

                // The null check must stay before the Length access because && short-circuits. An
                // empty key password is treated like a missing one.
                return allBankContacts.Where(bc => bc.KeyPassword != null && bc.Characteristics.IsAppPasswordUsedForKey && bc.KeyPassword.Length > 0).ToList();
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get RDH-bank-contacts using the app-password as passphrase", ex);
            }
        }

        /// <summary>
        ///     Gets the bank-contacts that are attached to the provided list of accounts.
        /// </summary>
        /// <param name="accounts">The list of accounts to get the related bank-contacts for.</param>
        public async Task<IList<BankContact>> GetBankContactsRelatedToAccounts(IList<Account> accounts)
        {
            try
            {
                // The set removes duplicates, so several accounts on the same contact add its ID
                // once. A null accounts list fails in the loop and gets wrapped like a database
                // error.
                var utilizedBankContactIds = new HashSet<int>();

                foreach (var account in accounts)
                {
                    utilizedBankContactIds.Add(account.BankContactId);
                }

                // This overload's default leaves out blocked contacts and contacts with unfinished
                // setup, even when an account still refers to them.
                return await GetBankContacts(utilizedBankContactIds.ToList());
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to get bank-contacts related to accounts", ex);
            }
        }

        /// <summary>
        ///     Gets the bank-contact.
        /// </summary>
        /// <param name="bankContactId">The ID of the bank-contact.</param>
        public async Task<BankContact> GetBankContact(int bankContactId)
        {
            try
            {
                // Unlike the list queries, this lookup applies no setup or blocked filter.
                return await _databaseService.Get<BankContact>(bankContactId).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to get bank-contact with id '{bankContactId}'", ex);
            }
        }


        /// <summary>
        ///     Creates a new bank-contact.
        /// </summary>
        /// <returns>
        ///     A completed task that contains the new bank-contact.
        /// </returns>
        public async Task<BankContact> CreateBankContact()
        {
            BankContact newBankContact;

            newBankContact = new BankContact();
            // A new contact starts with setup unfinished, so the GetBankContacts overloads that
            // require finished setup do not return it until that flag is set.
            newBankContact.Characteristics = new BankContactCharacteristics { IsSetupFinished = false, IsApproved = false };

            try
            {
                await _databaseService.InsertOrReplace(newBankContact).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to insert a newly created bank-contact", ex);
            }

            // Returning outside the try means only the insert can cause the wrapped exception.
            return newBankContact;
        }


        /// <summary>
        ///     Updates the properties of the provided bank-contacts.
        /// </summary>
        /// <param name="bankContacts">
        ///     The bank-contacts to update.
        /// </param>
        public async Task UpdateBankContacts(IList<BankContact> bankContacts)
        {
            try
            {
                await _databaseService.InsertOrReplaceAll(bankContacts).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The message is built without touching Count on a null list, so building it
                // cannot throw a second exception that would hide the original one.
                throw new UnexpectedDatabaseException(bankContacts != null ? $"Failed to update {bankContacts.Count} bank-contacts" : "Failed to update bank-contacts, the list of bank-contacts was Null", ex);
            }
        }


        /// <summary>
        ///     Gets the number of bank-contacts in the database.
        /// </summary>
        /// <returns>
        ///     A completed task that contains the number of bank-contacts in the database.
        /// </returns>
        public async Task<int> GetNumberOfBankContacts()
        {
            try
            {
                return await _databaseService.GetRowCount<BankContact>();
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to retrieve number of bank-contacts.", ex);
            }
        }


        /// <summary>
        ///     Deletes the bank-contact with the given identifier.
        /// </summary>
        /// <param name="bankContactId">The identifier of the bank-contact to remove.</param>
        public async Task RemoveBankContact(int bankContactId)
        {
            try
            {
                // Rows are selected by ID and then deleted as a set, so every row matching the ID
                // is removed.
                var bankContacts = await _databaseService.GetAll<BankContact>(bc => bc.Id == bankContactId).ConfigureAwait(false);
                await _databaseService.DeleteAll(bankContacts).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException("Failed to delete view-configs for bank-contact with id '" + bankContactId + "')", ex);
            }
        }


        private readonly IDatabaseService _databaseService;
    }
}
