// Stand-in for MvvmCross 7 (MvvmCross.Plugin.Messenger): the messenger hub. Messages go to the subscriptions of their exact type.
// A weak subscription (the default) holds its action only weakly; the token keeps the action alive, so a subscriber whose token
// is dropped stops receiving, and disposing the token unsubscribes. Subscribe delivers on the publisher's thread,
// SubscribeOnMainThread through MvxMainThread.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _disposeMe;
        private readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; }

        public void Dispose() => _disposeMe();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
            => Add(deliveryAction, reference, false);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
            => Add(deliveryAction, reference, true);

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

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, bool onMainThread)
        {
            var id = Guid.NewGuid();
            Dictionary<Guid, Subscription> subscriptions;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out subscriptions))
                    _subscriptions[typeof(TMessage)] = subscriptions = new Dictionary<Guid, Subscription>();
                subscriptions[id] = new Subscription(deliveryAction, reference == MvxReference.Weak, onMainThread);
            }
            return new MvxSubscriptionToken(id, () =>
            {
                lock (_subscriptions)
                    subscriptions.Remove(id);
            }, deliveryAction);
        }

        private sealed class Subscription
        {
            private readonly Delegate _strong;
            private readonly WeakReference<Delegate> _weak;

            public Subscription(Delegate action, bool weak, bool onMainThread)
            {
                if (weak)
                    _weak = new WeakReference<Delegate>(action);
                else
                    _strong = action;
                OnMainThread = onMainThread;
            }

            public bool OnMainThread { get; }

            public Delegate Action => _strong ?? (_weak.TryGetTarget(out var action) ? action : null);
        }
    }
}
