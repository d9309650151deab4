/*
 * Lets MvvmCross bootstrapping load the QuasaDex.Data plugin through its PluginLoader.
 */
using QuasaDex.Data;

namespace QuasaDex.Security.Droid.Bootstrap
{
	public class QuasaDexDataPluginBootstrap : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<PluginLoader>
	{
	}
}
