using MvvmCross.Platform;
using QuasaDex.Core.Core;
using QuasaDex.Data.Sqlite;

namespace QuasaDex.Data
{
    /// <summary>
    /// Loads the QuasaDex Data plugin: registers the portable <see cref="INMDatabaseService"/> and loads the platform's
    /// Data plugin (the one that registers INMUserPreferencesService, INMDatabaseHelperService and INMDatabaseFileService).
    /// </summary>
    public class PluginLoader : NMPluginLoader<PluginLoader>
    {
        protected override void RegisterPortableServices()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMDatabaseService, NMDatabaseService>();
        }
    }
}
