/*
 * Generic version of BaseViewModel for view models that receive a navigation parameter of class
 * type T. It offers the same messenger field, ReloadDataAsync with exception reporting, a
 * connectivity check, and a connectivity timer that runs while the view is visible. Prepare is
 * overridden with an empty body, so subclasses that call base.Prepare then keep the parameter
 * themselves.
 */
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class BaseViewModelT<T> : MvxViewModel<T>, IDisposable
        where T : class
    {
        protected IMvxMessenger Messenger;

        public BaseViewModelT(IMvxMessenger messenger)
        {
            Messenger = messenger;
        }

        /// <summary>
        /// Empty on purpose. Each subclass stores its own copy of the parameter after calling this.
        /// </summary>
        public override void Prepare(T parameter)
        {
        }

        /// <summary>
        /// Errors from InitializeAsync are reported through PostException.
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

        protected virtual Task InitializeAsync()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Unlike the one in BaseViewModel, this Dispose is not virtual, so subclasses cannot
        /// override it.
        /// </summary>
        public void Dispose()
        {
            Messenger = null;
        }

        /// <summary>
        /// Delegates to Utilities and returns its result unchanged.
        /// </summary>
        protected async Task<bool> IsNetworkConnected()
        {
            return await Utilities.IsNetworkConnected();
        }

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
        /// Resolves IMainService from the container on each call, so that service must be
        /// registered before any error is posted.
        /// </summary>
        public void PostException(Exception Message)
        {
            MvvmCross.Mvx.IoCProvider.Resolve<Dratador.Mobile.Core.Contracts.Services.IMainService>().PostExceptionInfo(Message);
        }

    }
}
