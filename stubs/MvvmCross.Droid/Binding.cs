// Stand-in for MvvmCross's Android binding layer (MvvmCross.Binding.*, MvvmCross.Platforms.Android.Binding.*): compile shapes only, no behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Binding { internal static class Placeholder { } }
namespace MvvmCross.Binding.Extensions { internal static class Placeholder { } }
namespace MvvmCross.Binding.Attributes { internal static class Placeholder { } }
namespace MvvmCross.Binding.Droid.BindingContext { internal static class Placeholder { } }
namespace MvvmCross.BindingContext { internal static class Placeholder { } }

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        void SetValue(object value);
    }
}

namespace MvvmCross.Platforms.Android.Binding { internal static class Placeholder { } }

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding : MvvmCross.Binding.Bindings.Target.IMvxTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) { Target = target; }
        protected object Target { get; }
        public abstract Type TargetType { get; }
        public void SetValue(object value) => SetValueImpl(Target, value);
        protected abstract void SetValueImpl(object target, object value);
        public void Dispose() { }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    using MvvmCross.Platforms.Android.Binding.BindingContext;

    public class MvxAdapter : global::Android.Widget.BaseAdapter
    {
        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext) { Context = context; BindingContext = bindingContext; }
        protected Context Context { get; }
        protected IMvxAndroidBindingContext BindingContext { get; }
        public virtual IEnumerable ItemsSource { get; set; }
        public override int Count => 0;
        public override Java.Lang.Object GetItem(int position) => null;
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => null;
    }
    public class MvxAdapter<TItem> : MvxAdapter where TItem : class
    {
        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext) { }
        public new IEnumerable<TItem> ItemsSource { get => (IEnumerable<TItem>)base.ItemsSource; set => base.ItemsSource = value; }
    }
    public class MvxListView : global::Android.Widget.ListView
    {
        protected MvxListView() { }
    }
    public class MvxSpinner : global::Android.Widget.Spinner
    {
        protected MvxSpinner() { }
    }
}
