/*
 * Handles the sign-up step: its one command navigates to UserOTPViewModel and passes no data
 * along.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;

namespace Dratador.Mobile.Core.ViewModels
{
    public class SignUpViewModel : BaseViewModel, ISignUpViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IAuthService _loginService;
        private readonly IDialogService _dialogService;
        private IMvxCommand _signUpNewUserCommand;

        public SignUpViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IConnectionService connectionService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        public virtual IMvxCommand SignUpNewUserCommand
        {
            get
            {
                // The command is built on the first read and reused, so every binding gets the
                // same command instance.
                _signUpNewUserCommand = _signUpNewUserCommand ?? new MvxCommand(async
                    () => { await SubmitNewUserDetails(); });
                return _signUpNewUserCommand;
            }
        }

        private async Task SubmitNewUserDetails()
        {
            // No parameters are sent, so nothing entered on this screen reaches UserOTPViewModel
            // through navigation.
            await _mvxNavigationService.Navigate<UserOTPViewModel>();
        }
    }
}
