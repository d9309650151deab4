using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net.FinTS;
using DDBAC.Net;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        #region Private functions

        /// <summary>
        /// Returns, in input order, only the accounts whose view config has IsVisible set; an empty
        /// input gives an empty list.
        /// </summary>
        async Task<List<Account>> GetVisibleAccounts(IList<Account> accounts)
        {
            var verifiedAccounts = new List<Account>();

            foreach (var account in accounts)
            {
                // Configs are fetched one account at a time, each awaited before the next, and
                // ConfigureAwait(false) lets the loop continue off the caller's context.
                var accountViewConfig = await accountViewConfigDataService.GetOrCreateAccountViewConfig(account).ConfigureAwait(false);
                if (accountViewConfig.IsVisible)
                    verifiedAccounts.Add(account);
            }

            return verifiedAccounts;
        }
        #endregion
    }
}
