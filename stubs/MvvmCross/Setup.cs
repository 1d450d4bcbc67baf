// Stand-in for MvvmCross's setup and app start (MvvmCross.Core): a new container with the
// navigation service and messenger, the host's registrations, the app's Initialize, then its start.
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        public IMvxApplication App { get; private set; }

        protected abstract IMvxApplication CreateApp();

        protected abstract IMvxViewPresenter CreateViewPresenter();

        /// <summary>Where the platform registers its own services, before the app's Initialize.</summary>
        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider) { }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider) { }

        public virtual void Initialize()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxViewPresenter>(CreateViewPresenter());
            ioc.RegisterSingleton<IMvxNavigationService>(() => new MvxNavigationService(ioc, ioc.Resolve<IMvxViewPresenter>()));
            InitializeFirstChance(ioc);
            App = CreateApp();
            App.Initialize();
            InitializeLastChance(ioc);
        }

        /// <summary>Runs the start the app registered.</summary>
        public Task StartAsync(object hint = null) => Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync(hint);
    }

    public abstract class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();
    }
}
