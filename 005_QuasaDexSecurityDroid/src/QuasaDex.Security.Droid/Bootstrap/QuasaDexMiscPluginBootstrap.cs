/*
 * Lets MvvmCross bootstrapping load the QuasaDex.Misc plugin through its PluginLoader.
 */
using QuasaDex.Misc;

namespace QuasaDex.Security.Droid.Bootstrap
{
	public class QuasaDexMiscPluginBootstrap : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<PluginLoader>
	{
	}
}
