// Stand-in for MvvmCross's weak subscriptions (MvvmCross.WeakSubscription): a handler on a
// source's PropertyChanged (optionally one property) whose subscriber is held weakly.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.WeakSubscription
{
    public class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        readonly WeakReference<INotifyPropertyChanged> _source;
        readonly WeakReference _target;
        readonly MethodInfo _method;
        readonly string _propertyName;

        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> handler, string propertyName = null)
        {
            _source = new WeakReference<INotifyPropertyChanged>(source);
            // The handler's target (the subscriber) is held weakly, so the source does not keep it alive.
            _target = handler.Target == null ? null : new WeakReference(handler.Target);
            _method = handler.GetMethodInfo();
            _propertyName = propertyName;
            source.PropertyChanged += OnPropertyChanged;
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_propertyName != null && !string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != _propertyName)
                return;
            var target = _target?.Target;
            if (_target != null && target == null)
                Dispose();
            else
                _method.Invoke(target, new[] { sender, e });
        }

        public void Dispose()
        {
            if (_source.TryGetTarget(out var source))
                source.PropertyChanged -= OnPropertyChanged;
        }
    }

    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);

        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe<TProperty>(this INotifyPropertyChanged source, Expression<Func<TProperty>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNotifyPropertyChangedEventSubscription(source, eventHandler, ((MemberExpression)property.Body).Member.Name);

        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, string propertyName, EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNotifyPropertyChangedEventSubscription(source, eventHandler, propertyName);

        /// <summary>The form a view uses on itself: the source is the object that holds the property.</summary>
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe<TProperty>(this object owner, Expression<Func<TProperty>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            var member = (MemberExpression)property.Body;
            var source = (INotifyPropertyChanged)Expression.Lambda(member.Expression).Compile().DynamicInvoke();
            return source.WeakSubscribe(property, eventHandler);
        }

        /// <summary>The form a view uses with its view model as the source.</summary>
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe<TProperty>(this object owner, INotifyPropertyChanged source, Expression<Func<TProperty>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
            => source.WeakSubscribe(property, eventHandler);
    }
}
