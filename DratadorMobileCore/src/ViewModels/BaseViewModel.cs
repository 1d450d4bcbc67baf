/*
 * Base class for view models that take no navigation parameter. It keeps the messenger and
 * provides ReloadDataAsync, which calls the overridable InitializeAsync and reports failures. It
 * ties the internet connectivity timer in Utilities to the view's visibility, and it sends
 * exceptions to the IMainService resolved from the container.
 */
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class BaseViewModel : MvxViewModel, IDisposable
    {
        protected IMvxMessenger Messenger;

        public BaseViewModel(IMvxMessenger messenger)
        {
            Messenger = messenger;
        }

        /// <summary>
        /// Any exception from InitializeAsync is reported and not rethrown, so a failed reload leaves
        /// the old data in place.
        /// </summary>
        protected async Task ReloadDataAsync()
        {
            try
            {
                await InitializeAsync();
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// The default does nothing and finishes at once. A subclass overrides it to give
        /// ReloadDataAsync something to load.
        /// </summary>
        protected virtual Task InitializeAsync()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Virtual here, so subclasses can extend disposal; it only drops the messenger reference.
        /// </summary>
        public virtual void Dispose()
        {
            Messenger = null;
        }

        protected async Task<bool> IsNetworkConnected()
        {
            return await Utilities.IsNetworkConnected();
        }

        /// <summary>
        /// The timer runs while the view is on screen. ViewDisappeared stops it, so every
        /// appearance is paired with a stop.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            Utilities.StartInternetConnectivityTimer();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            Utilities.StopInternetConnectivityTimer();
        }

        /// <summary>
        /// IMainService is resolved from the IoC container on each call, so it has to be registered
        /// before any exception is posted.
        /// </summary>
        public void PostException(Exception Message)
        {
            MvvmCross.Mvx.IoCProvider.Resolve<Dratador.Mobile.Core.Contracts.Services.IMainService>().PostExceptionInfo(Message);
        }

    }
}
