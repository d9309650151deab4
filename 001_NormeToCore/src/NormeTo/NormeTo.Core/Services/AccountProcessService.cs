using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NormeTo.Core.Util;
using DDBAC.Net.FinTS;
using DDBAC.Net;
using QuasaDex.Core.LogConnector;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Extensions;
using QuasaDex.Misc.Core.Formatter;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        #region Private functions

        async Task<List<Account>> GetVisibleAccounts(IList<Account> accounts)
        {
            var verifiedAccounts = new List<Account>();

            foreach (var account in accounts)
            {
                var accountViewConfig = await dao.GetOrCreateAccountViewConfig(account).ConfigureAwait(false);
                if (accountViewConfig.IsVisible)
                    verifiedAccounts.Add(account);
            }

            return verifiedAccounts;
        }
        #endregion
    }
}
