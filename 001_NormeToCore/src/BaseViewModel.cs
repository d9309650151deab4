/*
 * Gives derived view models one awaitable helper that delegates to the reachability service
 * resolved from the container.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class BaseViewModel : NMViewModel
    {
        protected async Task EnsureReachability()
        {
            await Mvx.Resolve<IReachabilityService>().EnsureReachability();
        }
    }
}
