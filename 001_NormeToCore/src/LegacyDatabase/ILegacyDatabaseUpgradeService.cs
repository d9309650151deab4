/*
 * Runs the legacy database upgrade and reports progress through a float callback.
 */
using System;
using System.Threading.Tasks;

namespace NormeTo.Core.LegacyDatabase
{
    public interface ILegacyDatabaseUpgradeService
    {
        Task Upgrade(Action<float> progress);
    }
}
