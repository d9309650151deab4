using System;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Misc
{
    /// <summary>
    /// Loads the QuasaDex Misc plugin: the platform's plugin that registers INMDeviceInfoService, INMAlertService,
    /// INMVersionService, INMUrlHelperService and INMBackupService.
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
                    throw new InvalidOperationException("No platform plugin is registered for QuasaDex.Misc");
                }

                _platformPlugin.Load();
                _isLoaded = true;
            }
        }
    }
}
