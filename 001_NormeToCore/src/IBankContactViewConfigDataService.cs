/*
 * Persists per-bank-contact view settings: get-or-create from a BankContact, bulk saves of updated
 * weights or account visibility, and removal by id.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface IBankContactViewConfigDataService
	{
		void Initialize();

		Task<BankContactViewConfig> GetOrCreateBankContactViewConfig(BankContact bankContact);

		Task SaveUpdatedWeightFromBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs);

		Task SaveUpdatedAccountVisibilityFromBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs);

		Task RemoveBankContactViewConfig(int bankContactId);
	}
}
