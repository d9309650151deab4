/*
 * Offers one awaitable step that ensures reachability; it returns no value.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IReachabilityService
    {
        Task EnsureReachability();
    }
}
