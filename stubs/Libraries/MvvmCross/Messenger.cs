// Stand-in for MvvmCross 7 (MvvmCross.Plugin.Messenger): the messenger hub. Messages go to the subscriptions of their exact type.
// A subscription holds its action only weakly (MvvmCross's default); the token keeps the action alive, so a subscriber whose
// token is dropped stops receiving, and disposing the token unsubscribes. Subscribe delivers on the publisher's thread,
// SubscribeOnMainThread through MvxMainThread.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        /// <summary>
        /// This stub neither checks nor keeps the sender. MvvmCross throws ArgumentNullException
        /// for a null sender and exposes it as the message's Sender property.
        /// </summary>
        protected MvxMessage(object sender)
        {
        }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _disposeMe;
        private readonly object _dependentObject;

        public MvxSubscriptionToken(Action disposeMe, object dependentObject)
        {
            _disposeMe = disposeMe;
            _dependentObject = dependentObject;
        }

        public void Dispose() => _disposeMe();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
            => Add(deliveryAction, false);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
            => Add(deliveryAction, true);

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            Dictionary<Guid, Subscription> subscriptions;
            KeyValuePair<Guid, Subscription>[] targets;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out subscriptions))
                    return;
                targets = subscriptions.ToArray();
            }
            foreach (var target in targets)
            {
                if (!(target.Value.Action is Action<TMessage> action))
                {
                    lock (_subscriptions)
                        subscriptions.Remove(target.Key);
                }
                else if (target.Value.OnMainThread)
                    MvxMainThread.Run(() => action(message));
                else
                    action(message);
            }
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, bool onMainThread)
        {
            var id = Guid.NewGuid();
            Dictionary<Guid, Subscription> subscriptions;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out subscriptions))
                    _subscriptions[typeof(TMessage)] = subscriptions = new Dictionary<Guid, Subscription>();
                subscriptions[id] = new Subscription(deliveryAction, onMainThread);
            }
            return new MvxSubscriptionToken(() =>
            {
                lock (_subscriptions)
                    subscriptions.Remove(id);
            }, deliveryAction);
        }

        private sealed class Subscription
        {
            private readonly WeakReference<Delegate> _action;

            public Subscription(Delegate action, bool onMainThread)
            {
                _action = new WeakReference<Delegate>(action);
                OnMainThread = onMainThread;
            }

            public bool OnMainThread { get; }

            public Delegate Action => _action.TryGetTarget(out var action) ? action : null;
        }
    }
}
