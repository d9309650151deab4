// Stands in for MvvmCross 5 (MvvmCross.Platform.Core.IMvxMainThreadDispatcher): the platform runs the action
// on its main (UI) thread.
using System;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}
