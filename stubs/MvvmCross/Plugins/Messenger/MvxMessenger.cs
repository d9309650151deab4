// Stands in for MvvmCross 5 (MvvmCross.Plugins.Messenger): publish/subscribe of messages by message type.
// A weak subscription keeps only a weak reference to its action: it lives as long as the returned token
// (which holds the action) is kept. Delivery happens on the publishing thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugins.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong
    }

    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _unsubscribe;
        readonly object _keepAlive;

        internal MvxSubscriptionToken(Guid id, Action unsubscribe, object keepAlive)
        {
            Id = id;
            _unsubscribe = unsubscribe;
            _keepAlive = keepAlive;
        }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            _unsubscribe();
        }
    }

    /// <summary>
    /// This stub's interface declares only Subscribe, Unsubscribe and Publish, unlike the MvvmCross
    /// interface, which also offers main-thread and thread-pool subscriptions and subscription
    /// queries such as HasSubscriptionsFor.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        class Subscription
        {
            public Guid Id;
            public Action<object> Strong;
            public WeakReference<Action<object>> Weak;

            public Action<object> Action
            {
                get
                {
                    if (Strong != null)
                        return Strong;
                    Action<object> action;
                    return Weak.TryGetTarget(out action) ? action : null;
                }
            }
        }

        readonly object _lock = new object();
        readonly Dictionary<Type, List<Subscription>> _subscriptions = new Dictionary<Type, List<Subscription>>();

        /// <summary>
        /// The tag argument is never stored or read in this stub, unlike MvvmCross, which keeps the
        /// tag with the subscription so it can be queried by tag.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));

            Action<object> action = message => deliveryAction((TMessage)message);
            var subscription = new Subscription { Id = Guid.NewGuid() };
            if (reference == MvxReference.Strong)
                subscription.Strong = action;
            else
                subscription.Weak = new WeakReference<Action<object>>(action);

            lock (_lock)
            {
                List<Subscription> list;
                if (!_subscriptions.TryGetValue(typeof(TMessage), out list))
                    _subscriptions[typeof(TMessage)] = list = new List<Subscription>();
                list.Add(subscription);
            }

            // the token holds the wrapper action: a weak subscription lives as long as its token
            return new MvxSubscriptionToken(subscription.Id, () => Unsubscribe(typeof(TMessage), subscription.Id), new object[] { action, deliveryAction });
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            if (subscriptionToken != null)
                Unsubscribe(typeof(TMessage), subscriptionToken.Id);
        }

        void Unsubscribe(Type messageType, Guid id)
        {
            lock (_lock)
            {
                List<Subscription> list;
                if (_subscriptions.TryGetValue(messageType, out list))
                    list.RemoveAll(s => s.Id == id);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            List<Action<object>> actions;
            lock (_lock)
            {
                List<Subscription> list;
                if (!_subscriptions.TryGetValue(typeof(TMessage), out list))
                    return;
                list.RemoveAll(s => s.Action == null);
                actions = list.Select(s => s.Action).Where(a => a != null).ToList();
            }

            foreach (var action in actions)
                action(message);
        }
    }
}
