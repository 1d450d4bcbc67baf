using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using System;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core
{
    public class App : MvvmCross.ViewModels.MvxApplication
    {
        public App() { }

        public override void Initialize()
        {
            // Every concrete creatable type whose name ends in "Service" is registered against its
            // interfaces, created on first resolve and shared from then on.
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            CreatableTypes()
               .EndingWith("Repository")
               .AsInterfaces()
               .RegisterAsLazySingleton();

            CreatableTypes()
               .EndingWith("ViewModel")
               .AsInterfaces()
               .RegisterAsLazySingleton();


            // The messenger is registered as one shared hub, so every view model that takes
            // IMvxMessenger publishes and subscribes on the same instance.
            Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(() =>
            {
                return new MvxMessengerHub();
            });

            // A stored account with a user name and a saved PIN starts at PIN entry; one without a
            // user name (registered by phone) starts at RegisterViewModel, which asks for its
            // token; every other case, including no account at all, starts at the password login.
            if (Utility.UserAccount.LoginAccount != null)
            {
                if (!String.IsNullOrEmpty(Utility.UserAccount.UserName))
                {
                    if (!string.IsNullOrEmpty(Utility.UserAccount.LoginPIN))
                    {
                        RegisterAppStart<PinEntryViewModel>();
                        return;
                    }
                    RegisterAppStart<LoginViewModel>();
                    return;
                }
                RegisterAppStart<RegisterViewModel>();
                return;
            }
            RegisterAppStart<LoginViewModel>();

        }
    }
}
