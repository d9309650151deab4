/*
 * Orders account items so that every visible item sorts ahead of every hidden one, and items with
 * the same visibility are ordered by the weight comparison.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class AccountItemComparer : IComparer<AccountItem>
    {
        private WeightComparer mWeightComparer = new WeightComparer();
        public int Compare(AccountItem x, AccountItem y)
        {
            if (x.IsVisible && !y.IsVisible)
            {
                return -1;
            }
            else if (!x.IsVisible && y.IsVisible)
            {
                return 1;
            }
            else
            {
                return mWeightComparer.Compare(x, y);
            }
        }
    }
}
