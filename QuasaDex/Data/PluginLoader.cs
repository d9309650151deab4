using System;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Data.Sqlite;

namespace QuasaDex.Data
{
    /// <summary>
    /// Loads the QuasaDex Data plugin: registers the portable <see cref="INMDatabaseService"/> and loads the platform's
    /// Data plugin (the one that registers INMUserPreferencesService, INMDatabaseHelperService and INMDatabaseFileService).
    /// The platform hands its plugin over with <see cref="RegisterPlatformPlugin"/> before the plugin bootstrap runs.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        private static readonly object LoadLock = new object();
        private static IMvxPlugin _platformPlugin;
        private static bool _isLoaded;

        public static void RegisterPlatformPlugin(IMvxPlugin platformPlugin)
        {
            lock (LoadLock)
            {
                _platformPlugin = platformPlugin;
            }
        }

        public void EnsureLoaded()
        {
            lock (LoadLock)
            {
                if (_isLoaded)
                {
                    return;
                }

                if (_platformPlugin == null)
                {
                    throw new InvalidOperationException("No platform plugin is registered for QuasaDex.Data");
                }

                Mvx.LazyConstructAndRegisterSingleton<INMDatabaseService, NMDatabaseService>();

                _platformPlugin.Load();
                _isLoaded = true;
            }
        }
    }
}
