using QuasaDex.Core.Core;

namespace QuasaDex.Misc
{
    /// <summary>
    /// Loads the QuasaDex Misc plugin: the platform's plugin that registers INMDeviceInfoService, INMAlertService,
    /// INMVersionService, INMUrlHelperService and INMBackupService.
    /// </summary>
    public class PluginLoader : NMPluginLoader<PluginLoader>
    {
    }
}
