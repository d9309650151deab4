/*
 * Keeps bank-contact view configurations in an in-memory list keyed by BankContactId, with nothing
 * persisted, and Initialize does nothing. GetOrCreateBankContactViewConfig returns the stored
 * entry or adds a new one. The two save methods then copy only Weight or only ShowsAccounts onto
 * entries already stored that way. Every method finishes synchronously and returns an already
 * completed task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class MockBankContactViewConfigDataService : IBankContactViewConfigDataService
    {
        /// <summary>
        /// Shared by every method; each lookup scans it in order and matches on BankContactId.
        /// </summary>
        private readonly IList<BankContactViewConfig> _bankContactViewConfigs;

        public MockBankContactViewConfigDataService()
        {
            _bankContactViewConfigs = new List<BankContactViewConfig>();
        }

        public void Initialize()
        {
        }

        public Task<BankContactViewConfig> GetOrCreateBankContactViewConfig(BankContact bankContact)
        {
            var ret = _bankContactViewConfigs.FirstOrDefault(e => e.BankContactId == bankContact.Id);
            if (ret != null)
                return Task.FromResult(ret);
            ret = new BankContactViewConfig();
            // Requires bankContact.Id to hold a value, because Nullable.Value throws when it is
            // null.
            ret.BankContactId = bankContact.Id.Value;
            _bankContactViewConfigs.Add(ret);

            return Task.FromResult(ret);
        }

        public Task SaveUpdatedWeightFromBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs)
        {
            foreach(var bankContactViewConfig in bankContactViewConfigs)
            {
                var ret = _bankContactViewConfigs.FirstOrDefault(e => e.BankContactId == bankContactViewConfig.BankContactId);
                // Configs never created through GetOrCreateBankContactViewConfig are skipped, not
                // added.
                if (ret == null)
                    continue;
                ret.Weight = bankContactViewConfig.Weight;
            }
            return Task.FromResult(true);
        }

        public Task SaveUpdatedAccountVisibilityFromBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs)
        {
            foreach (var bankContactViewConfig in bankContactViewConfigs)
            {
                var ret = _bankContactViewConfigs.FirstOrDefault(e => e.BankContactId == bankContactViewConfig.BankContactId);
                if (ret == null)
                    continue;
                ret.ShowsAccounts = bankContactViewConfig.ShowsAccounts;
            }
            return Task.FromResult(true);
        }

        public Task RemoveBankContactViewConfig(int bankContactId)
        {
            // ToList snapshots the matches so removal doesn't change the sequence being
            // enumerated; every duplicate is removed, and no match does nothing.
            foreach(var bankContactViewConfig in _bankContactViewConfigs.Where(e => e.BankContactId == bankContactId).ToList())
            {
                _bankContactViewConfigs.Remove(bankContactViewConfig);
            }

            return Task.FromResult(true);
        }
    }
}
