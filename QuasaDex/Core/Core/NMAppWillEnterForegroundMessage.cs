using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Published by <see cref="NMApp"/> when the app comes back to the foreground.
    /// </summary>
    public class NMAppWillEnterForegroundMessage : MvxMessage
    {
        public NMAppWillEnterForegroundMessage(object sender) : base(sender)
        {
        }
    }
}
