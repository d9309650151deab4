using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace NormeTo.Core {
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService {
        /// <summary>
        /// Returns the preset accountForAccountSuggestion when it is set; otherwise it walks bank
        /// contacts in ascending weight order and returns the first contact's visible account that
        /// can be used for any order and has the smallest view weight, or null if no contact has
        /// one.
        /// </summary>
        public async Task<Account> GetSuggestedAccountForNewRemittanceAsync() {
            Account suggested = accountForAccountSuggestion;

            if (suggested == null) {
                try {
                    IList<BankContact> contacts = await bankContactDataService.GetBankContacts(false);

                    if (contacts.Count > 0) {
                        // Weights are keyed by Id.Value, so a contact with a null Id throws, and
                        // that exception is wrapped below.
                        Dictionary<int, int> weightsDictionary = new Dictionary<int, int>(contacts.Count);
                        List<BankContact> sortedContacts = new List<BankContact>(contacts.Count);

                        foreach (BankContact contact in contacts) {
                            sortedContacts.Add(contact);
                            weightsDictionary[contact.Id.Value] = (await bankContactViewConfigDataService.GetOrCreateBankContactViewConfig(contact)).Weight;
                        }

                        // Ascending order: with contact A at weight 2 and B at weight 1, B is
                        // searched first; List.Sort is unstable, so contacts with equal weights
                        // have no fixed order.
                        sortedContacts.Sort(delegate(BankContact lhs, BankContact rhs) {
                            return weightsDictionary[lhs.Id.Value].CompareTo(weightsDictionary[rhs.Id.Value]);
                        });

                        suggested = null;

                        foreach (BankContact contact in sortedContacts) {
                            IList<Account> accounts = await accountDataService.GetAccountsByBankContactId((int)contact.Id).ConfigureAwait(false);

                            // Reset for each contact; the strict less-than keeps the earlier
                            // account when two qualifying accounts share a weight.
                            int minimumDisplayOrderWeight = int.MaxValue;
                            foreach (Account account in accounts) {
                                AccountViewConfig viewConfig = await accountViewConfigDataService.GetOrCreateAccountViewConfig(account).ConfigureAwait(false);
                                if (viewConfig.IsVisible && viewConfig.Weight < minimumDisplayOrderWeight && account.Characteristics.CanBeUsedForAnyOrder) {
                                    minimumDisplayOrderWeight = viewConfig.Weight;
                                    suggested = account;
                                }
                            }

                            // The first contact that yields any candidate ends the search, even if
                            // a later contact has a lower-weighted account.
                            if (suggested != null) {
                                break;
                            }
                        }
                    }
                }
                catch (Exception e) {
                    // Any failure, including one from creating a view config, surfaces as this
                    // exception.
                    throw new UnexpectedDatabaseException(String.Format("Failed to get suggested account for new remittance"), e);
                }
            }

            return suggested;
        }

        /// <summary>
        /// Any exception from the lookup is reported as not valid rather than propagated.
        /// </summary>
        public async Task<bool> IsValid(int id) {
            try {
                return await accountDataService.GetAccountById(id).ConfigureAwait(false) != null;
            }
            catch {
                return false;
            }
        }
    }
}
