/*
 * Wraps an injected reachability check so that callers await one call that throws, rather than
 * getting false back, when no internet connection is available.
 */
using System.Threading.Tasks;
using QuasaDex.Network.Core;
using QuasaDex.Network.Core.Reachability;

namespace NormeTo.Core
{
    public class ReachabilityService : IReachabilityService
    {
        protected readonly INMReachabilityService _reachabilityService;

        public ReachabilityService(INMReachabilityService reachabilityService)
        {
            _reachabilityService = reachabilityService;
        }

        public async Task EnsureReachability()
        {
            // A true result lets the task finish with no value.
            if (!await _reachabilityService.IsInternetConnectionAvailableAsync())
            {
                throw new InternetConnectionNotAvailableException();
            }
        }
    }
}
