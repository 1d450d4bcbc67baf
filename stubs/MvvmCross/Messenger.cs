// Stand-in for MvvmCross's messenger plugin (MvvmCross.Plugin.Messenger): a working hub with
// subscribe, publish, unsubscribe and tokens; weak subscriptions live as long as their token.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _disposeMe;
        readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; private set; }

        public void Dispose() => _disposeMe();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        void Publish(MvxMessage message);
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        class Subscription
        {
            public Guid Id;
            public Action<object> Strong;
            public WeakReference<Action<object>> Weak;

            public Action<object> Target
            {
                get
                {
                    if (Strong != null)
                        return Strong;
                    Weak.TryGetTarget(out var action);
                    return action;
                }
            }
        }

        readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();
        readonly object _lock = new object();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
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
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var forType))
                    _subscriptions[typeof(TMessage)] = forType = new Dictionary<Guid, Subscription>();
                forType[subscription.Id] = subscription;
            }
            // The token holds the delivery action, so a weak subscription lives as long as its token.
            return new MvxSubscriptionToken(subscription.Id, () => Unsubscribe(typeof(TMessage), subscription.Id), action, deliveryAction);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            if (mvxSubscriptionId != null)
                Unsubscribe(typeof(TMessage), mvxSubscriptionId.Id);
        }

        void Unsubscribe(Type messageType, Guid id)
        {
            lock (_lock)
                if (_subscriptions.TryGetValue(messageType, out var forType))
                    forType.Remove(id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage => Publish(message, typeof(TMessage));

        public void Publish(MvxMessage message) => Publish(message, message.GetType());

        void Publish(MvxMessage message, Type messageType)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            List<Subscription> targets;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(messageType, out var forType))
                    return;
                foreach (var dead in forType.Values.Where(s => s.Target == null).Select(s => s.Id).ToList())
                    forType.Remove(dead);
                targets = forType.Values.ToList();
            }
            foreach (var subscription in targets)
            {
                var action = subscription.Target;
                if (action != null)
                    action(message);
            }
        }
    }
}
