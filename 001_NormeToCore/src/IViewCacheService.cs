/*
 * Clears the views the app keeps cached, through a single call.
 */
namespace NormeTo.Core
{
    public interface IViewCacheService
    {
        void ClearCachedViews();
    }
}
