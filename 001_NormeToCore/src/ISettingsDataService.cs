using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// GetOrCreateSettings creates defaults when none exist, so callers need not handle a missing
    /// settings object.
    /// </summary>
    public interface ISettingsDataService
    {
        // initializes the cache, must be called after the database has been initialized
        void Initialize();

        // gets the settings object.
        // if none exists, a new one is created with default values.
        Task<Settings> GetOrCreateSettings();

        // creates or updates the settings object
        Task InsertOrReplace(Settings settings);
    }
}
