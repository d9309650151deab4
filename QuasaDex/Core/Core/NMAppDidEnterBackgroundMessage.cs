using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Published by <see cref="NMApp"/> when the app has gone to the background.
    /// </summary>
    public class NMAppDidEnterBackgroundMessage : MvxMessage
    {
        public NMAppDidEnterBackgroundMessage(object sender) : base(sender)
        {
        }
    }
}
