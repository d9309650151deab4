/*
 * Removes data tied to one account, or to a whole list of accounts.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface IAccountRelatedDataService
	{
		Task RemoveDataRelatedToAccount(int accountId);
		Task RemoveDataRelatedToAccounts(IList<Account> accounts);
	}
}
