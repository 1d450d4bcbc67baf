/*
 * Entry screen offering two routes: logging in to an existing account or starting sign-up. When a
 * saved account with a PIN exists, the login command sends the user to PIN entry; otherwise it
 * opens the full login screen. The new-user command opens SignUpViewModel. Both commands are
 * created lazily on first read and reused.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.ViewModels
{
    public class StartUpViewModel : BaseViewModel, IStartUpViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IAuthService _loginService;
        private readonly IDialogService _dialogService;
        private IMvxCommand _loginToDratadorAccount;
        private IMvxCommand _loginToNewUserCommand;

        public StartUpViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IConnectionService connectionService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        public virtual IMvxCommand LoginToDratadorAccountCommand
        {
            get
            {
                _loginToDratadorAccount = _loginToDratadorAccount ?? new MvxCommand(async
                    () =>
                {
                    await AttemptToDratadorAccountLogin();
                });
                return _loginToDratadorAccount;
            }
        }
        public virtual IMvxCommand LoginToNewUserCommand
        {
            get
            {
                _loginToNewUserCommand = _loginToNewUserCommand ?? new MvxCommand(async
                    () => { await AttemptToNewUserLogin(); });
                return _loginToNewUserCommand;
            }
        }

        private async Task AttemptToDratadorAccountLogin()
        {
            // PIN login needs both a stored LoginAccount and a non-empty LoginPIN; if either is
            // missing, the user goes to LoginViewModel.
            if (UserAccount.LoginAccount != null && !(string.IsNullOrEmpty(UserAccount.LoginPIN)))
            {
                // The navigation service is resolved from the IoC container at call time rather
                // than taken from the field. The target is given as a Type, with
                // PINScreenType.Login passed in its parameter object.
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PINEntryViewModelParams>(typeof(PinEntryViewModel), new PINEntryViewModelParams()
                {
                    PINScreenType = PINScreenType.Login

                });
            }
            else
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<LoginViewModel>();
            }
        }

        private async Task AttemptToNewUserLogin()
        {
            // Navigates by Type rather than by generic argument and passes no parameters.
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(typeof(SignUpViewModel));
        }
    }
}
