// Stand-in for MvvmCross's Android views (MvvmCross.Droid.Support.*, MvvmCross.Platforms.Android.*): compile shapes only, no behaviour.
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views { internal static class Placeholder { } }
namespace MvvmCross.Droid.Support.V7.RecyclerView { internal static class Placeholder { } }

namespace MvvmCross.Droid.Support.V4
{
    public class MvxFragment : global::Android.Support.V4.App.Fragment, IMvxBindingContextOwner
    {
        public MvxFragment() { }
        public virtual IMvxViewModel ViewModel { get; set; }
        public IMvxAndroidBindingContext BindingContext { get; set; }
        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get => BindingContext; set => BindingContext = (IMvxAndroidBindingContext)value; }
        public View BindingInflate(int resourceId, ViewGroup viewGroup) => null;
    }
    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }
    public class MvxDialogFragment : global::Android.Support.V4.App.DialogFragment, IMvxBindingContextOwner
    {
        public MvxDialogFragment() { }
        public virtual IMvxViewModel ViewModel { get; set; }
        public IMvxAndroidBindingContext BindingContext { get; set; }
        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get => BindingContext; set => BindingContext = (IMvxAndroidBindingContext)value; }
        public View BindingInflate(int resourceId, ViewGroup viewGroup) => null;
    }
    public class MvxDialogFragment<TViewModel> : MvxDialogFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity, IMvxBindingContextOwner
    {
        public virtual IMvxViewModel ViewModel { get; set; }
        public IMvxAndroidBindingContext BindingContext { get; set; }
        IMvxBindingContext IMvxBindingContextOwner.BindingContext { get => BindingContext; set => BindingContext = (IMvxAndroidBindingContext)value; }
    }
    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }
}
