/*
 * Builds a four-digit PIN from the bound Code1 to Code4 properties and submits it for the current
 * member through the auth service's CreatePIN. UpdatePinCommand runs UpdatePin, which first
 * rejects a PIN shorter than four characters and then branches on the response. A 200 status with
 * a returned Pin clears the data store, keeps the new PIN in UserAccount, marks success and opens
 * the login PIN screen. A 406 status shows the PIN-history message, and any other result shows a
 * generic failure. Both failure branches reset the four digits through ClearPIN.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;


namespace Dratador.Mobile.Core.ViewModels
{
    public class UpdatePinViewModel : BaseViewModel, IUpdatePinViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        private bool _clearOnInvalidPIN = false;
        protected readonly IMemberProfileService _memberProfileService;

        private IMvxCommand _updatePinCommand;
        private readonly IAuthService _loginService;

        public UpdatePinViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService, IAuthService loginService)
            : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _loginService = loginService;
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        #region Properties

        public virtual IMvxCommand UpdatePinCommand
        {
            get
            {
                // The command is built once and cached. Because the lambda is async, Execute
                // returns before UpdatePin completes.
                _updatePinCommand = _updatePinCommand ?? new MvxCommand(async ()=> await UpdatePin());
                return _updatePinCommand;
            }
        }

        /// <summary>
        /// This method has no exception handling, so if CreatePIN throws, the method exits before
        /// any alert is shown or any digit is reset.
        /// </summary>
        private async Task UpdatePin()
        {
            // Concat turns a null digit into an empty string, so digits 1, 2, null and 4 give
            // "124", which has length 3 and triggers the alert. Only the length is checked, so
            // values 12, 3, 4 and null also give "1234".
            string enteredPin = string.Concat(Code1, Code2, Code3, Code4);

            if (enteredPin.Length < 4)
            {
                await _dialogService.ShowAlertAsync("Please enter the pin", "Alert!", "OK");
            }
            else
            {
                var response = await _loginService.CreatePIN(UserAccount.MemberId, enteredPin);
                if (response != null && response.Header != null && response.Header.StatusCode.Equals(200) && !string.IsNullOrEmpty(response.Pin))
                {
                    // The data store is cleared and the new PIN is stored as typed, as PinEntryViewModel
                    // stores it (the fingerprint sign-in sends it), before the login PIN screen opens.
                    DataStore.ClearDataStore();
                    UserAccount.LoginPIN = enteredPin;

                    // This flag is set only on success, and nothing in this class resets it to
                    // false.
                    IsPinUpdatedSuccessfully = true;

                    // The navigation service is resolved from the IoC container here. The success
                    // alert appears only after this navigation has been awaited.
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PINEntryViewModelParams>(typeof(PinEntryViewModel), new PINEntryViewModelParams() { PINScreenType = PINScreenType.Login });
                    await _dialogService.ShowAlertAsync("Pin updated successfully.", "Alert!", "OK");
                }
                else if (response != null && response.Header != null && response.Header.StatusCode.Equals(406))
                {
                    await _dialogService.ShowAlertAsync("Latest PIN should not be same as last three pin.", "Alert!", "OK");
                    ClearPIN();
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Could not update PIN. Please try again.", "Alert!", "OK");
                    ClearPIN();
                }
            }
        }
        private int? _code1;

        public int? Code1
        {
            get { return _code1; }
            set
            {
                SetProperty(ref _code1, value);
                
            }
        }

        private int? _code2;
        public int? Code2
        {
            get { return _code2; }
            set
            {
                SetProperty(ref _code2, value);
                
            }
        }

        private int? _code3;
        public int? Code3
        {
            get { return _code3; }
            set
            {
                SetProperty(ref _code3, value);
                
            }
        }

        private int? _code4 ;
        public int? Code4
        {
            get { return _code4; }
            set
            {
                SetProperty(ref _code4, value);
                
            }
        }

        public bool ClearOnInvalidPIN
        {
            get { return _clearOnInvalidPIN; }
            set
            {
                _clearOnInvalidPIN = value;
            }
        }


        /// <summary>
        /// ClearOnInvalidPIN reads true only while the four codes are being set to null, Code1 to
        /// Code4, and reads false again once they are cleared.
        /// </summary>
        public void ClearPIN()
        {
            _clearOnInvalidPIN = true;
            Code4 = Code3 = Code2 = Code1 = null;
            _clearOnInvalidPIN = false;
        }

        public bool IsPinUpdatedSuccessfully { get; set; }

        #endregion

    }
}
