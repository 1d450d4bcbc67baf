using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.IoC;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Bindings;
using Dratador.Mobile.Droid.Converters;
using Dratador.Mobile.Droid.Services.Dialog;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid
{
    /// <summary>
    /// Starts the core App on Android: the platform's paths and values, its dialog service, custom bindings and converters.
    /// </summary>
    public class Setup : MvxAppCompatSetup<Dratador.Mobile.Core.App>
    {
        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            FileAccessHelper.SetCorePaths();
            var context = Application.Context;
            Constants.PlatformTypeId = "1";
            Constants.AppVersion = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
            Constants.DeviceName = Build.Model;
            Constants.DeviceOSVersion = Build.VERSION.Release;
            var dialogService = new DialogService();
            iocProvider.RegisterSingleton<IDialogService>(dialogService);
            iocProvider.RegisterSingleton<IAlertToasterService>(dialogService);
            base.InitializeFirstChance(iocProvider);
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<ImageView>("TintColor", view => new MvxImageViewTintColorBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("TextColor", view => new MvxTextViewTextColorBinding(view));
            base.FillTargetFactories(registry);
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            registry.AddOrOverwrite("MenuItemToTextColor", new MenuItemToTextColorConverter());
            registry.AddOrOverwrite("MenuOptionToIconAssetName", new MenuOptionToIconAssetNameConverter());
            registry.AddOrOverwrite("ProfileOptionsToMenuIcon", new ProfileOptionsToMenuIconConverter());
            registry.AddOrOverwrite("SettingOptionsToMenuIcon", new SettingOptionsToMenuIconConverter());
        }
    }
}
