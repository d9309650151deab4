/*
 * Stores and looks up accounts locally: by local id, by IBAN, by account number within one bank
 * contact, or by backend id, with bulk updates and removal of a bank contact's accounts and
 * related data.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;
	
	public interface IAccountDataService
	{
		void Initialize();

		Task<Account> GetOrCreateAccount(string backendId);

		Task<Account> GetAccountById(int accountId);

		Task<Account> GetAccountByIban(string iban);

		Task<Account> GetAccountByAccountNumber(string accountNumber, int bankContactId);

		Task<IList<Account>> GetAllAccounts();

		Task<IList<Account>> GetAccountsByBankContactId(int bankContactId);

		Task<IList<Account>> GetAccountsForOrdersByBankContactId(int bankContactId);

		Task UpdateAccounts(IList<Account> accounts);

		Task RemoveAccountsAndRelatedData(int bankContactId);
	}
}
