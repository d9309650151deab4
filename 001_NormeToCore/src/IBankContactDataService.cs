/*
 * Stores bank contacts locally, with lookups by id, by a list of ids, by login data and by related
 * accounts; the two broad lookups take an includeBlockedContacts flag that defaults to false.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface IBankContactDataService
	{
		void Initialize();

		Task<IList<BankContact>> GetBankContacts(bool includeBlockedContacts = false);

		Task<IList<BankContact>> GetBankContacts(IList<int> bankContactIds, bool includeBlockedContacts = false);

		/// <summary>
		/// Matches on bank code, user id and customer id, filtered by setup state.
		/// </summary>
		Task<IList<BankContact>> GetBankContacts(string bankCode, string userId, string customerId, bool setupFinished);

		Task<IList<BankContact>> GetRdhBankContactsWithSavedAppPasswordAsPassphrase();

		Task<IList<BankContact>> GetBankContactsRelatedToAccounts(IList<Account> accounts);

		Task<BankContact> GetBankContact(int bankContactId);

		Task<BankContact> CreateBankContact();

		Task UpdateBankContacts(IList<BankContact> bankContacts);


		Task<int> GetNumberOfBankContacts();

		Task RemoveBankContact(int bankContactId);
	}
}
