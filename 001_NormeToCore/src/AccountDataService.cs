/*
 * Stores and looks up Account records through an injected database service, turning failures in
 * every query and write method except Initialize into UnexpectedDatabaseException with the lookup
 * key in its message. Backend-id and bank-contact lookups filter inside the database query, while
 * IBAN and account-number lookups load every account and filter in memory. When a lookup that
 * expects one match finds several, it logs a tagged warning and returns the first. Removal by bank
 * contact first hands the accounts to the related-data service and then deletes the accounts
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
 
namespace NormeTo.Core {
    public class AccountDataService : IAccountDataService {
        /// <summary>
        /// Tag passed to Mvx.TaggedWarning so the duplicate-match warnings from this class share
        /// one log tag.
        /// </summary>
        private const string LogTag = "DB";
 
        private readonly IDatabaseService _databaseService;
        /// <summary>
        /// Used only by RemoveAccountsAndRelatedData, to clear data tied to accounts before those
        /// accounts are deleted.
        /// </summary>
        private readonly IAccountRelatedDataService _accountRelatedDataService;
 
        public AccountDataService(IDatabaseService databaseService, IAccountRelatedDataService accountRelatedDataService) {
            _databaseService = databaseService;
            _accountRelatedDataService = accountRelatedDataService;
        }
 
        public void Initialize() {
            _databaseService.InitializeTable<Account>();
        }
 
        /// <summary>
        /// Returns the stored account for the backend id. If none exists, it inserts a new Account
        /// with only BackendId set and calls itself again, so the caller gets the row as read back
        /// from the database rather than the in-memory object. A failure inside that recursive call
        /// is wrapped a second time by this catch.
        /// </summary>
        public async Task<Account> GetOrCreateAccount(string backendId) {
            try {
                // The null check keeps accounts without a backend id from throwing on Equals.
                var accounts = await _databaseService.GetAll<Account>(account => account.BackendId != null && account.BackendId.Equals(backendId)).ConfigureAwait(false);
                if (accounts.Count == 1) {
                    return accounts[0];
                }
                if (accounts.Count > 1) {
                    Mvx.TaggedWarning(LogTag, "GetOrCreateAccount(string backendId={0}) found {1} account-objects. Only the first found account is returned!", backendId, accounts.Count);
                    return accounts[0];
                }
                var account = new Account {
                        BackendId = backendId
                };
                await _databaseService.InsertOrReplace(account).ConfigureAwait(false);
                return await GetOrCreateAccount(backendId).ConfigureAwait(false);
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to get or create account for backend-id '{0}'", backendId), e);
            }
        }
 
        public async Task<Account> GetAccountById(int accountId) {
            try {
                return await _databaseService.Get<Account>(accountId).ConfigureAwait(false);
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to get account with id '{0}'", accountId), e);
            }
        }
 
        public async Task<Account> GetAccountByIban(string iban) {
            try {
                // Loads all accounts and filters in memory. string.Equals is an ordinal,
                // case-sensitive comparison, so IBANs that differ only in letter case or spacing
                // do not match.
                var accounts = (await _databaseService.GetAll<Account>().ConfigureAwait(false)).Where(account => account.Iban != null && account.Iban.Equals(iban)).ToList();
                // Zero matches return null. More than one returns the first match in the order
                // GetAll produced, with a warning.
                if (accounts.Count != 1) {
                    if (accounts.Count > 1) {
                        Mvx.TaggedWarning(LogTag, "Found multiple accounts with the same IBAN '{0}'! That shouldn't happen. Only the first one is returned", iban);
                        return accounts[0];
                    }
                    return null;
                }
                return accounts[0];
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to get account with IBAN '{0}'", iban), e);
            }
        }
 
        public async Task<Account> GetAccountByAccountNumber(string accountNumber, int bankContactId) {
            try {
                // A match needs both the bank contact id and the account number. The same account
                // number under two bank contacts counts as two separate accounts.
                var accounts = (await _databaseService.GetAll<Account>().ConfigureAwait(false)).Where(account => account.BankContactId == bankContactId && account.AccountNumber != null && account.AccountNumber.Equals(accountNumber)).ToList();
                if (accounts.Count != 1) {
                    if (accounts.Count > 1) {
                        Mvx.TaggedWarning(LogTag, "Found multiple accounts with the same account-number '{0}' and bank-contact-id '{1}'! That shouldn't happen. Only the first one is returned", accountNumber, bankContactId);
                        return accounts[0];
                    }
                    return null;
                }
                return accounts[0];
            } catch (Exception e) {
                // Unlike the other messages, this one also includes the inner exception's type and
                // message.
                throw new UnexpectedDatabaseException(string.Format("Failed to get account with account-number '{0}' and bank-contact-id '{1}'. ({2})", accountNumber, bankContactId, e.GetType() + ":" + e.Message), e);
            }
        }
 
        public async Task<IList<Account>> GetAllAccounts() {
            try {
                // Starting from an empty list means a null result from GetAll reaches the caller
                // as an empty list instead of null.
                IList<Account> accounts = new List<Account>();
                var storedAccounts = await _databaseService.GetAll<Account>().ConfigureAwait(false);
                if (storedAccounts != null) {
                    accounts = storedAccounts;
                }
                return accounts;
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to get suggested account for new remittance"), e);
            }
        }
 
        public async Task<IList<Account>> GetAccountsByBankContactId(int bankContactId) {
            try {
                // The result is returned as is. Unlike GetAccountsForOrdersByBankContactId, a null
                // result is not replaced with an empty list.
                IList<Account> contacts = await _databaseService.GetAll<Account>(account => account.BankContactId == bankContactId).ConfigureAwait(false);
                return contacts;
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to get accounts for bank-contact with id '{0}'", bankContactId), e);
            }
        }
 
        public async Task<IList<Account>> GetAccountsForOrdersByBankContactId(int bankContactId) {
            try {
                var contacts = await _databaseService.GetAll<Account>(account => account.BankContactId == bankContactId).ConfigureAwait(false);
 
                if (contacts != null) {
                    // Keeps only the accounts whose Characteristics report CanBeUsedForAnyOrder.
                    return contacts.Where(account => account.Characteristics.CanBeUsedForAnyOrder).ToList();
                } else {
                    return new List<Account>();
                }
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to get accounts for transfers."), e);
            }
        }
 
        public async Task UpdateAccounts(IList<Account> accounts) {
            // The check sits outside the try, so ArgumentNullException reaches the caller
            // unwrapped and accounts.Count in the catch message can be read.
            if (accounts == null) {
                throw new ArgumentNullException("accounts");
            }
            try {
                await _databaseService.InsertOrReplaceAll(accounts).ConfigureAwait(false);
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to update {0} accounts", accounts.Count), e);
            }
        }
 
        public async Task RemoveAccountsAndRelatedData(int bankContactId) {
            try {
                var accounts = await _databaseService.GetAll<Account>(account => account.BankContactId == bankContactId).ConfigureAwait(false);
                // A null or empty result skips both calls. Related data is removed before the
                // accounts, so if that step throws, the accounts stay stored.
                if (accounts != null && accounts.Count > 0) {
                    await _accountRelatedDataService.RemoveDataRelatedToAccounts(accounts).ConfigureAwait(false);
                    await _databaseService.DeleteAll(accounts).ConfigureAwait(false);
                }
            } catch (Exception e) {
                throw new UnexpectedDatabaseException(string.Format("Failed to remove accounts for bank-contact with id '{0}'", bankContactId), e);
            }
        }
    }
}
