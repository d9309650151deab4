namespace QuasaDex.Misc.Core.Url
{
    /// <summary>
    /// Opens URLs outside the app (implemented by the platform).
    /// </summary>
    public interface INMUrlHelperService
    {
        bool CanOpenUrl(string url);

        void OpenUrl(string url);
    }
}
