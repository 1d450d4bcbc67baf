/*
 * Drives one screen for both login and sign-up through a single command, with IsLoginOrSignUp
 * choosing the path. A successful login loads the tab menu and goes to the main screen when a PIN
 * exists or was skipped, and otherwise goes to PIN creation. A successful sign-up deletes stored
 * credentials and goes to OTP verification with the details the server returned.
 * GetAppVersionUpdate copies the server's update flags, store link and alert text into the shared
 * Constants. Failures appear as alerts, and IsLoading is switched off on the failure paths.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.Net;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System.Collections.Generic;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using System.Text.RegularExpressions;

namespace Dratador.Mobile.Core.ViewModels
{
    public class LoginViewModel : BaseViewModel,ILoginViewModel
    {
        #region --------------- Member Variables ------------------
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IAuthService _loginService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        public readonly IMainService _mainService;

        #endregion
        #region ---------------- Constructors -----------------
        public LoginViewModel(IMvxMessenger messenger,IMvxNavigationService mvxNavigationService, IAuthService loginService, IDialogService dialogService, IConnectionService connectionService, IMainService mainService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _loginService = loginService;
            _dialogService = dialogService;
            _connectionService = connectionService;
            _mainService= mainService;
        }
        #endregion
        #region ---------------- Overrides --------------------
        public override async Task Initialize()
        {
            await base.Initialize();


        }
        #endregion



        #region  -------------Properties-----------------------
        /// <summary>
        /// Sends the current app version and platform id and stores the reply in AppUpdate. The
        /// reply's four update fields are copied into the static Constants so other screens can
        /// read them. A null reply leaves the earlier Constants values in place.
        /// </summary>
        public async Task GetAppVersionUpdate() 
        { 
            AppUpdate= await _mainService.GetAppVersionInfo(Constants.AppVersion, Constants.PlatformTypeId);
            if (AppUpdate != null) 
            {
                Constants.IsAppUpdate = AppUpdate.NeedAppUpdate;
                Constants.IsForceUpdate = AppUpdate.NeedForceUpdate;
                Constants.AppstoreUrl =AppUpdate.AppStoreUrl;
                Constants.AppStoreAlertMessage = AppUpdate.AlertMessage;
            }
        }
        public AppUpdate AppUpdate
        {
            get
            {
                return _appUpdate;
            }
            set

            {
                SetProperty(ref _appUpdate, value);
            }
        }
        AppUpdate _appUpdate;
        /// <summary>
        /// Filled from a successful sign-up reply and passed on to the OTP screen as memberId.
        /// </summary>
        public long? MemberId
        {
            get
            {
                return _memberId;
            }
            set

            {
                SetProperty(ref _memberId, value);
            }
        }

      
        long? _memberId;
        string _username;

        public string Username
        {
            get { return _username; }
            set { SetProperty(ref _username, value); }
        }
        string _password;
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }
        string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value); }
        }
        string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set { SetProperty(ref _lastName, value); }
        }
        string _phoneNumber;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { SetProperty(ref _phoneNumber, value); }
        }
        int _countryId;
        public int CountryId
        {
            get { return _countryId; }
            set { SetProperty(ref _countryId, value); }
        }
        string _countryCode;
        public string CountryCode
        {
            get { return _countryCode; }
            set { SetProperty(ref _countryCode, value); }
        }
        string _emailID;
        public string EmailID
        {
            get { return _emailID; }
            set { SetProperty(ref _emailID, value); }
        }
        bool _isLoading;

        public bool IsLoading { get { return _isLoading; } set { SetProperty(ref _isLoading, value); } }
        /// <summary>
        /// False selects login and true selects sign-up. AttemptLogin resets it to false after
        /// every login attempt.
        /// </summary>
        bool _isLoginOrSignUp;

        public bool IsLoginOrSignUp { get { return _isLoginOrSignUp; } set { SetProperty(ref _isLoginOrSignUp, value); } }

        private IMvxCommand _loginCommand;
        /// <summary>
        /// The command is created on first read and cached, so every later read returns the same
        /// instance. The async lambda is wrapped as a plain action, so Execute returns at the first
        /// await and the login carries on without the caller waiting for it.
        /// </summary>
        public virtual IMvxCommand LoginCommand
        {
            get
            {
                return _loginCommand = _loginCommand ?? new MvxCommand(
                        async () => await AttemptLogin()
                        , CanExecuteLogin);
            }
        }
        #endregion


        /// <summary>
        /// A connectivity check comes first. When offline, only a single alert is shown and
        /// IsLoading is left unchanged.
        /// </summary>
        private async Task AttemptLogin()
        {
            if (await _connectionService.CheckOnline())
            {
                // The loading flag is switched on for the duration of the request.
                IsLoading = true;
                IsLoginOrSignUp = IsLoginOrSignUp;
                bool res = false;
                bool isNetwork = true;
           
                    MemberSignUp response = null;
                if (!IsLoginOrSignUp)
                {
                    if (isNetwork)
                    {
                        // Username is trimmed before the call, and a null Username is sent as empty. The
                        // password is sent as entered.
                        res = await _loginService.Login((Username ?? string.Empty).Trim(), Password);
                    }
                    else if (!string.IsNullOrEmpty(UserAccount.UserName.Trim()) && UserAccount.UserName.Trim().Equals(Username) && !string.IsNullOrEmpty(UserAccount.Password) && UserAccount.Password.Equals(Crypto.EncodePassword(Password)))
                    {

                        res = true;
                    }

                    if (res)
                    {
                        // The app goes straight to the main screen when the user skipped PIN
                        // creation or already has a PIN. Otherwise the PIN screen opens in create
                        // mode with an empty PIN.
                        if (UserAccount.PINCreationSkipped || !string.IsNullOrEmpty(UserAccount.LoginPIN))
                        {
                            // The data store is cleared and the tab menu fetch is awaited before
                            // navigation, so the main screen starts from fresh data, with
                            // TabMenuList loaded if the fetch succeeded.
                            DataStore.ClearDataStore();
                            await GetTabMenuItems();
                            await _mvxNavigationService
                       .Navigate<MainViewModel>();
                        }
                        else
                        {
                            await _mvxNavigationService.Navigate<PinEntryViewModel, PINEntryViewModelParams>
                           (new PINEntryViewModelParams()
                           {
                               PINScreenType = Enumeration.PINScreenType.Create
                               ,
                               PIN = string.Empty
                           });
                        }
                    }
                    else
                    {
                        // The message is chosen only after the server has rejected the attempt. A
                        // blank username wins over a blank password, and the generic
                        // wrong-credentials alert appears only when both fields are filled.
                        if (string.IsNullOrEmpty(Username?.Trim()) || string.IsNullOrWhiteSpace(Username?.Trim()))
                            await _dialogService
                            .ShowAlertAsync("Please enter the UserId",
                                "Alert!",
                                "OK");
                        else
                        if (string.IsNullOrEmpty(Password) || string.IsNullOrWhiteSpace(Password))
                            await _dialogService
                            .ShowAlertAsync("Please enter the password",
                                "Alert!",
                                "OK");
                        else
                            await _dialogService
                            .ShowAlertAsync("Username or password is wrong. Please try again!",
                                "Login Failed",
                                "OK");
                        IsLoading = false;
                    }
                    // Reset after every login attempt, whether it succeeded or failed, so the next
                    // command runs login unless the view sets sign-up again.
                    IsLoginOrSignUp = false;
                }
                else
                {
                    bool isValid = false;
                    if (isNetwork)
                        isValid = await Validation();
                    // The request is built only from a form that passed Validation. The reply
                    // counts as success only when it has a header with status code 200.
                    if (isValid)
                        {
                            MemberSignUp user = new MemberSignUp()
                            {
                                FirstName = FirstName,
                                LastName = LastName,
                                countryId = CountryId,
                                countrycode = CountryCode,
                                Email = EmailID,
                                AppPhoneNo = PhoneNumber,
                            };
                          
                                response = await _loginService.SignUp(user);
                                if (response.Header!= null )
                                {
                                if (response.Header.StatusCode.Equals((int)(HttpStatusCode.OK)))
                                {
                                    res = true;
                                    // This id from the reply is what the OTP screen receives; the
                                    // other OTP fields also come from the reply, not from the
                                    // form.
                                    MemberId = response.MemberId;
                                }
                            }
                        }
                    if (res)
                    {
                        // Any saved login account is deleted before OTP verification starts, so no
                        // earlier account's stored credentials remain.
                        if (UserAccount.LoginAccount != null)
                        {
                            UserAccount.DeleteCredentials();
                        }
                        await _mvxNavigationService
                            .Navigate<UserOTPViewModel, OTPViewModelParams>
                           (new OTPViewModelParams()
                           {
                               memberId = MemberId,
                               FirstName = response.FirstName,
                               LastName = response.LastName,
                               countryId = response.countryId,
                               countrycode = response.countrycode,
                               Email = response.Email,
                               AppPhoneNo = response.AppPhoneNo,
                           });
                    }
                    else
                    {
                        // The form is validated only once: an invalid form has already shown its
                        // own field alert, so the generic failure alert appears only for a valid form
                        // that the server rejected.
                        if (isValid)
                        {
                            await _dialogService
                            .ShowAlertAsync("Please try again!",
                                "SignUp Failed",
                                "OK");
                            IsLoading = false;

                        }
                    }

                }
            }
            else
            {
                // Neither branch runs when offline, and IsLoading is not touched.
                await _dialogService
                           .ShowAlertAsync("Network Unavailable. Please try again!",
                               "Login Failed",
                               "OK");
            }
           

        }

        /// <summary>
        /// Always returns true, so this check never disables the command.
        /// </summary>
        private bool CanExecuteLogin()
        {
            return true;
        }

        /// <summary>
        /// Checks first name, last name, country code, phone and email in that order. The first
        /// failure shows its alert, switches IsLoading off and returns false. Email is optional,
        /// and CountryId is not checked.
        /// </summary>
        public async Task<bool> Validation()
        {
                if (string.IsNullOrEmpty(FirstName) || string.IsNullOrWhiteSpace(FirstName))
                {
                    await _dialogService
                        .ShowAlertAsync("Please enter the FirstName",
                            "Alert!",
                            "OK");
                    IsLoading = false;
                    return false;
                }
                if (string.IsNullOrEmpty(LastName) || string.IsNullOrWhiteSpace(LastName))
                {
                    await _dialogService
                    .ShowAlertAsync("Please enter the LastName",
                        "Alert!",
                        "OK");
                    IsLoading = false;
                    return false;
                }
                if (string.IsNullOrEmpty(CountryCode) || string.IsNullOrWhiteSpace(CountryCode))
                {
                    await _dialogService
                        .ShowAlertAsync("Please enter the CountryCode",
                            "Alert!",
                            "OK");
                    IsLoading = false;
                    return false;
                }
                if (string.IsNullOrEmpty(PhoneNumber) || string.IsNullOrWhiteSpace(PhoneNumber))
                {
                    await _dialogService
                        .ShowAlertAsync("Please enter the PhoneNumber",
                            "Alert!",
                            "OK");
                    IsLoading = false;
                    return false;
                }
                // Only a minimum length is enforced here, with no digit-only or maximum check, so
                // values like "12345678901" or "555-123-4567" pass this step.
                if(PhoneNumber.Length<10)
                {
                    await _dialogService
                    .ShowAlertAsync("Please enter the 10 digit PhoneNumber",
                        "Alert!",
                        "OK");
                    IsLoading = false;
                    return false;
                }
                // Any value containing ten consecutive zeros is rejected, such as "0000000000" or
                // "10000000000".
                if (PhoneNumber.Contains("0000000000"))
                {
                    await _dialogService
                    .ShowAlertAsync("Please enter the valid PhoneNumber",
                        "Alert!",
                        "OK");
                    IsLoading = false;
                    return false;
                }
                if (!string.IsNullOrEmpty(EmailID))
                {
                    Regex BaseregExpression = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
                    if (!BaseregExpression.Match(EmailID.Trim())
                           .Success)
                    {
                        await _dialogService
                        .ShowAlertAsync("Please enter the valid Email",
                            "Alert!",
                            "OK");
                        IsLoading = false;
                        return false;
                    }
                }
                return true;
        }

        #region ---------------- TabMenuList  ------------
        public List<TabMenuItem> TabMenuList
        {
            get
            {
                return _tabMenuList;
            }
            set
            {
                SetProperty(ref _tabMenuList, value);
            }
        }
        List<TabMenuItem> _tabMenuList;
        #endregion
        /// <summary>
        /// Loads the tab menu for the signed-in member. TabMenuList changes only on a reply with a
        /// header and status 200, so any other reply keeps the previous list. Exceptions go to
        /// PostException and are not rethrown, so a caller continues to its navigation.
        /// </summary>
        public async Task GetTabMenuItems()
        {
            try
            {
                TabMenuItemList res = await _mainService.GetTabMenuItems(Convert.ToInt64(UserAccount.MemberId));
                if (res != null && res.Header != null)
                {
                    if (res.Header.StatusCode.Equals((int)HttpStatusCode.OK))
                    {
                        TabMenuList = res.TabMenuItems;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

    }
    /// <summary>
    /// Passes the messenger to the base class and adds no state or behavior of its own.
    /// </summary>
    public class LogoutViewModel: BaseViewModel
    {
        public LogoutViewModel(IMvxMessenger messenger) : base(messenger)
        {
        }
    }
}
