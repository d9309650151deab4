namespace QuasaDex.Misc.Core.Version
{
    /// <summary>
    /// The version of the installed app (implemented by the platform).
    /// </summary>
    public interface INMVersionService
    {
        string CurrentVersionName { get; }

        string CurrentVersionCode { get; }

        string CurrentVersionString { get; }
    }
}
