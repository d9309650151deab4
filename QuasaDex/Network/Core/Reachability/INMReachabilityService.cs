using System;
using System.Threading.Tasks;

namespace QuasaDex.Network.Core.Reachability
{
    /// <summary>
    /// Whether the internet can be reached (implemented by the platform).
    /// </summary>
    public interface INMReachabilityService
    {
        /// <summary>
        /// The event argument is the new availability.
        /// </summary>
        event EventHandler<bool> InternetConnectionAvailabilityChanged;

        Task<bool> IsInternetConnectionAvailableAsync();
    }
}
