/*
 * Orders weightables by ascending Weight; for example, weights 2 and 5 give -3.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class WeightComparer: IComparer<IWeightable>
    {
        public int Compare(IWeightable x, IWeightable y)
        {
            return x.Weight - y.Weight;
        }
    }
}
