// Stand-in for MvvmCross's Android setup (MvvmCross.Platforms.Android.Core, MvxAppCompatSetup, the converter registry, the top activity): compile shapes only, the host is not rebuilt.
using System;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Logging { internal static class Placeholder { } }

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class;
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
    }
}

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        global::Android.App.Activity Activity { get; }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup<TApplication> : MvvmCross.Core.MvxSetup<TApplication> where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxViewPresenter CreateViewPresenter() => null;
        protected virtual void FillTargetFactories(MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry registry) { }
        protected virtual void FillValueConverters(MvvmCross.Converters.IMvxValueConverterRegistry registry) { }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatSetup<TApplication> : MvvmCross.Platforms.Android.Core.MvxAndroidSetup<TApplication> where TApplication : class, IMvxApplication, new() { }
}
