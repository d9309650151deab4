/*
 * Persists per-account view settings: get-or-create from an Account, saving updated weights, full
 * updates and removal by account id.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface IAccountViewConfigDataService
	{
		void Initialize();

		Task<AccountViewConfig> GetOrCreateAccountViewConfig(Account account);

		Task SaveUpdatedWeightFromAccountViewConfigs(IList<AccountViewConfig> accountViewConfigs);

		Task RemoveAccountViewConfig(int accountId);
		Task UpdateAccountViewConfigs(IList<AccountViewConfig> accountViewConfigs);
	}
}
