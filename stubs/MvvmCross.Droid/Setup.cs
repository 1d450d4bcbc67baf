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
        protected override IMvxViewPresenter CreateViewPresenter() => new MvvmCross.Platforms.Android.Presenters.MvxAndroidViewPresenter();
        protected virtual void FillTargetFactories(MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry registry) { }
        protected virtual void FillValueConverters(MvvmCross.Converters.IMvxValueConverterRegistry registry) { }

        /// <summary>The binding registries the app fills; kept in the container for the views.</summary>
        protected override void InitializeLastChance(MvvmCross.IoC.IMvxIoCProvider iocProvider)
        {
            var registry = new MvxRegistries();
            FillTargetFactories(registry);
            FillValueConverters(registry);
            iocProvider.RegisterSingleton<MvvmCross.Converters.IMvxValueConverterRegistry>(registry);
            iocProvider.RegisterSingleton<MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry>(registry);
            base.InitializeLastChance(iocProvider);
        }
    }

    public class MvxRegistries : MvvmCross.Converters.IMvxValueConverterRegistry, MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactoryRegistry
    {
        public System.Collections.Generic.Dictionary<string, object> Entries { get; } = new System.Collections.Generic.Dictionary<string, object>();
        public void AddOrOverwrite(string name, MvvmCross.Converters.IMvxValueConverter converter) => Entries[name] = converter;
        public void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class => Entries[customName] = creator;
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    /// <summary>Android shows the views; here showing and closing only succeed.</summary>
    public class MvxAndroidViewPresenter : IMvxViewPresenter
    {
        public System.Threading.Tasks.Task<bool> Show(IMvxViewModel viewModel) => System.Threading.Tasks.Task.FromResult(true);
        public System.Threading.Tasks.Task<bool> Close(IMvxViewModel viewModel) => System.Threading.Tasks.Task.FromResult(true);
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatSetup<TApplication> : MvvmCross.Platforms.Android.Core.MvxAndroidSetup<TApplication> where TApplication : class, IMvxApplication, new() { }
}
