// Stands in for MvvmCross 5 (MvvmCross.Platform.Plugins): plugins, their loaders and the bootstrap action
// that makes sure a plugin loader has run.
using System;
using System.Reflection;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction where TPluginLoader : IMvxPluginLoader
    {
        public virtual void Run()
        {
            GetLoader().EnsureLoaded();
        }

        static IMvxPluginLoader GetLoader()
        {
            // A plugin loader by MvvmCross's convention offers a static Instance; otherwise one is created.
            var type = typeof(TPluginLoader);
            var field = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
            if (field != null && field.GetValue(null) is IMvxPluginLoader fromField)
                return fromField;
            var property = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
            if (property != null && property.GetValue(null) is IMvxPluginLoader fromProperty)
                return fromProperty;
            return (IMvxPluginLoader)Activator.CreateInstance(type);
        }
    }
}
