/*
 * Drives a four-digit PIN screen that can create, confirm or check a PIN. Prepare sets the mode,
 * the prompt and the skip button from PINEntryViewModelParams. The view fills Code1 to Code4, and
 * setting Code4 starts ValidatePIN in the background unless ClearPIN is resetting the digits.
 * ValidatePIN moves Create mode to CreateConfirm, sends a matching confirmation to
 * IAuthService.CreatePIN, or logs in with the PIN in Login mode, and navigates to MainViewModel on
 * success. Separate methods load the app version check into Constants and the tab menu into
 * TabMenuList.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.Utility;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Xamarin.Essentials;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PinEntryViewModel : BaseViewModelT<PINEntryViewModelParams>, IPinEntryViewModel
    {
        #region Field
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IAuthService _loginService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        /// <summary>
        /// While true, changes to Code4 do not start validation; ClearPIN sets it only for as long
        /// as it takes to null the four digits.
        /// </summary>
        private bool _clearOnInvalidPIN;
        private bool _showSkip;
        private PINScreenType _screenType;
        /// <summary>
        /// In Create mode this receives the first entry. In CreateConfirm mode it is the PIN the
        /// confirmation must equal, whether ValidatePIN set it or Prepare passed it in.
        /// </summary>
        private string _createPIN;
        private List<TabMenuItem> _tabMenuList;
        public readonly IMainService _mainService;

        private AppUpdate _appUpdate;
        private int? _code1;
        private int? _code2;
        private int? _code3;
        private int? _code4;
        private string _message;
        private IMvxCommand _skipPinCreation;
        private IMvxCommand _loginWithDifferentAccount;

        public PinEntryViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IAuthService loginService
                                    , IDialogService dialogService, IConnectionService connectionService, IMainService mainService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _loginService = loginService;
            _connectionService = connectionService;
            Message = "Enter PIN";
            ShowSkip = false;
            _mainService = mainService;
        }
        #endregion
        #region Prepare Method
        /// <summary>
        /// Any screen type other than Create or CreateConfirm shows "Enter PIN" with the skip
        /// option hidden; both creation modes show the skip option.
        /// </summary>
        public override void Prepare(PINEntryViewModelParams PINEntryInfo)
        {
            _createPIN = PINEntryInfo.PIN;
            _screenType = PINEntryInfo.PINScreenType;
            if (_screenType.Equals(PINScreenType.Create))
            {
                Message = "Create PIN";
                ShowSkip = true;
            }
            else if (_screenType.Equals(PINScreenType.CreateConfirm))
            {
                Message = "Confirm PIN";
                ShowSkip = true;
            }
            else
            {
                Message = "Enter PIN";
                ShowSkip = false;
            }
        }
        #endregion
        /// <summary>
        /// When the service returns null, the static update fields in Constants keep their previous
        /// values.
        /// </summary>
        public async Task GetAppVersionUpdate()
        {
            AppUpdate = await _mainService.GetAppVersionInfo(Constants.AppVersion, Constants.PlatformTypeId);
            if (AppUpdate != null)
            {
                Constants.IsAppUpdate = AppUpdate.NeedAppUpdate;
                Constants.IsForceUpdate = AppUpdate.NeedForceUpdate;
                Constants.AppstoreUrl = AppUpdate.AppStoreUrl;
                Constants.AppStoreAlertMessage = AppUpdate.AlertMessage;
            }
        }

        /// <summary>
        /// TabMenuList is replaced only for a non-null response with a header and status 200. Any
        /// exception from the call is handed to PostException and is not rethrown.
        /// </summary>
        public async Task GetTabMenuItems()
        {
            try
            {
                TabMenuItemList tabItemsList = await _mainService.GetTabMenuItems(Convert.ToInt64(UserAccount.MemberId));
                if (tabItemsList != null)
                {
                    if (tabItemsList.Header != null)
                    {
                        if (tabItemsList.Header.StatusCode.Equals(200))
                        {
                            TabMenuList = tabItemsList.TabMenuItems;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
        #region public

        public List<TabMenuItem> TabMenuList
        {
            get => _tabMenuList;
            set
            {
                SetProperty(ref _tabMenuList, value);
            }
        }

        public AppUpdate AppUpdate
        {
            get => _appUpdate;
            set
            {
                SetProperty(ref _appUpdate, value);
            }
        }

        public int? Code1
        {
            get => _code1;
            set
            {
                SetProperty(ref _code1, value);
            }
        }
        public int? Code2
        {
            get => _code2;
            set
            {
                SetProperty(ref _code2, value);
            }
        }
        public int? Code3
        {
            get => _code3;
            set
            {
                SetProperty(ref _code3, value);
            }
        }
        public int? Code4
        {
            get => _code4;
            set
            {
                SetProperty(ref _code4, value);
                // Validation starts on a thread-pool task that is not awaited, so ValidatePIN runs
                // after the setter returns and raises its property changes from that task.
                if (!_clearOnInvalidPIN)
                {
                    Task.Run(async () => await ValidatePIN());
                }
            }
        }
        public bool ClearOnInvalidPIN
        {
            get => _clearOnInvalidPIN;
            set
            {
                _clearOnInvalidPIN = value;
            }
        }
        public bool ShowSkip
        {
            get => _showSkip;
            set
            {
                SetProperty(ref _showSkip, value);
            }
        }
        public string Message
        {
            get => _message;
            set
            {
                SetProperty(ref _message, value);
            }
        }
        /// <summary>
        /// The command is created on first read and cached in the field, so later reads return the
        /// same instance.
        /// </summary>
        public virtual IMvxCommand SkipPinCreation => _skipPinCreation = _skipPinCreation ?? new MvxCommand(async () => await _mvxNavigationService.Navigate<MainViewModel>());

        public virtual IMvxCommand LoginWithDifferentAccount => _loginWithDifferentAccount = _loginWithDifferentAccount ?? new MvxCommand(async () => await Logout());
        #endregion

        private async Task Logout()
        {
            isDifferentUserLogin = true;
            await _mvxNavigationService.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Validate whether enter pin is sucess or not
        /// </summary>
        public async Task ValidateFingerPrint()
        {
            Message = "Processing...";
            if (await _loginService.LoginWitPIN(UserAccount.LoginPIN, true))
            {
                DataStore.ClearDataStore();
                InvokeOnMainThread(() => { _mvxNavigationService.Navigate<MainViewModel>(); });
            }
            else if (await _connectionService.CheckOnline())
            {
                Message = "Invalid PIN!,Please try with login credentials";
            }
        }

        /// <summary>
        /// Validate Entered pin based on the flow type
        /// </summary>
        /// <returns>Async</returns>
        public async Task ValidatePIN()
        {
            // A null nullable digit concatenates as an empty string, so digits 1, 2, 3, 4 give
            // "1234", while a missing digit gives a shorter string.
            string enteredPin = Code1.ToString() + Code2 + Code3 + Code4;

            if (_screenType.Equals(PINScreenType.Create))
            {
                // Keeps the first entry, switches to confirmation mode and clears the digits so
                // the same four fields take the second entry.
                _createPIN = enteredPin;
                _screenType = PINScreenType.CreateConfirm;
                Message = "Confirm PIN";
                ClearPIN();
            }
            else if (_screenType.Equals(PINScreenType.CreateConfirm))
            {
                // On a mismatch the mode stays CreateConfirm, so the next entry is compared with
                // the same first PIN again.
                if (_createPIN.Equals(enteredPin))
                {
                    Message = "Processing...";
                    MemberPin pin = await _loginService.CreatePIN(UserAccount.MemberId, enteredPin);
                    if (pin != null && pin.Header != null)
                    {
                        // Success needs status 200 and a non-empty Pin in the response. The
                        // entered PIN is then stored in UserAccount.LoginPIN before the move to
                        // MainViewModel.
                        if (pin.Header.StatusCode.Equals(200) && !string.IsNullOrEmpty(pin.Pin))
                        {
                            DataStore.ClearDataStore();
                            UserAccount.LoginPIN = enteredPin;
                            await _mvxNavigationService.Navigate<MainViewModel>();
                        }
                        else
                        {
                            Message = "Could not create PIN. Please try again.";
                        }
                    }
                    else
                    {
                        Message = "Could not create PIN. Please try again.";
                    }
                }
                else
                {
                    Message = "PIN and Confirm PIN does not match";
                    ClearPIN();
                }
            }
            else if (_screenType.Equals(PINScreenType.Login))
            {
                Message = "Processing...";
                bool isValidPIN = false;
                isValidPIN = await _loginService.LoginWitPIN(enteredPin);

                if (isValidPIN)
                {
                    DataStore.ClearDataStore();
                    // Navigation is posted to the main thread because this method can run on the
                    // background task that the Code4 setter starts.
                    InvokeOnMainThread(() => { _mvxNavigationService.Navigate<MainViewModel>(); });
                }
                else
                {
                    // The fields are cleared before the message is set, so "Invalid PIN!" replaces
                    // "Processing..." only after the digits are empty.
                    ClearPIN();
                    Message = "Invalid PIN!";
                }
            }
        }

        /// <summary>
        /// Clear PIN Stored Data.
        /// </summary>
        public void ClearPIN()
        {
            // Raising the flag around the assignment keeps the null written to Code4 from starting
            // another validation. The flag is lowered again once all four digits are null.
            _clearOnInvalidPIN = true;
            Code1 = Code2 = Code3 = Code4 = null;
            _clearOnInvalidPIN = false;
        }

        public bool isDifferentUserLogin { get; set; }
    }
}
