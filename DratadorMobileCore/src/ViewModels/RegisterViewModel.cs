/*
 * Routes the user at start-up: as soon as it is constructed, it sends the user to either the login
 * view or the main view, based on the stored account.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Utility;
using static Dratador.Mobile.Core.Utility.Constants;

namespace Dratador.Mobile.Core.ViewModels
{
    public class RegisterViewModel : BaseViewModel, IRegisterViewModel
    {
        #region Private
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IAuthService _loginService;
        private readonly IDialogService _dialogService;
        bool IsLoginOrSignUp;
        #endregion // Private

        #region Constructor
        public RegisterViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IAuthService loginService, IDialogService dialogService, IConnectionService connectionService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _loginService = loginService;
            _dialogService = dialogService;
            // The routing runs on a thread-pool task that is not awaited, so the constructor
            // returns before any navigation happens.
            _ = Task.Run(async () =>
            {
                await showStartUpPage();
            });
        }
        /// <summary>
        /// With a stored login account and an empty UserName, it requests a user token from
        /// MemberId, AppPhoneNo and DeviceToken. Success opens MainViewModel and failure opens
        /// LoginViewModel. Any other account state goes straight to LoginViewModel.
        /// </summary>
        public async Task showStartUpPage()
        {
            if (UserAccount.LoginAccount != null && string.IsNullOrEmpty(UserAccount.UserName))
            {
                var IsAuthenticated = await _loginService.GetUserToken(Convert.ToInt64(UserAccount.MemberId), UserAccount.AppPhoneNo, DeviceToken);
                if (!IsAuthenticated)
                {
                    await _mvxNavigationService.Navigate<LoginViewModel>();
                    return;
                }
                else
                {
                    // Cleared only after the token request succeeds, and before navigating.
                    IsDeviceTokenChanged = false;
                    await _mvxNavigationService.Navigate<MainViewModel>();
                }
            }
            else
            {
                await _mvxNavigationService.Navigate<LoginViewModel>();
                return;
            }

        }

        #endregion
    }
}
