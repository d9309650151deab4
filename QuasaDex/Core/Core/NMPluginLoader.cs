using System;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Loads one QuasaDex part's plugin: the platform hands its plugin for that part over with
    /// <see cref="RegisterPlatformPlugin"/> before the plugin bootstrap runs; <see cref="EnsureLoaded"/> loads it once after each hand-over.
    /// </summary>
    public abstract class NMPluginLoader<TLoader> : IMvxPluginLoader where TLoader : NMPluginLoader<TLoader>
    {
        private static readonly object LoadLock = new object();
        private static IMvxPlugin _platformPlugin;
        private static bool _isLoaded;

        public static void RegisterPlatformPlugin(IMvxPlugin platformPlugin)
        {
            lock (LoadLock)
            {
                _platformPlugin = platformPlugin;
                // a platform plugin handed over (again, as by a new start of the app) is loaded by the next bootstrap
                _isLoaded = false;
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
                    throw new InvalidOperationException("No platform plugin is registered for " + typeof(TLoader).Namespace);
                }

                RegisterPortableServices();

                _platformPlugin.Load();
                _isLoaded = true;
            }
        }

        protected virtual void RegisterPortableServices()
        {
        }
    }
}
