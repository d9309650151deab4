using System;

namespace NormeTo.Core
{
    public static class EventHandlerExtensionMethods
    {
        /// <summary>
        /// This extension methods raises the event if a subscriber is not null [...].
        /// </summary>
        public static void SaveCall(this EventHandler handler, object sender, EventArgs e)
        {
            // if handler has subscribers, raise the event
            if (handler != null)
            {
                // The handler is a copy of the delegate, so an unsubscribe after the null check
                // cannot make this call throw a NullReferenceException.
                handler(sender, e);
            }
        }

        /// <summary>
        /// This extension methods raises the event if a subscriber is not null [...].
        /// </summary>
        public static void SaveCall<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs e)
        {
            // if handler has subscribers, raise the event
            if (handler != null)
            {
                // The same copy semantics apply here.
                handler(sender, e);
            }
        }
    }
}
