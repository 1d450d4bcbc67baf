/*
 * Verifies a one-time code for a member whose details arrive as OTPViewModelParams in Prepare, and
 * also offers a resend and a way back to login. SubmitWithOTPDetails joins the four bound digits,
 * builds a MemberSignUp from the prepared parameters and the device details in Constants, and asks
 * the auth service to check it. A true result clears the device-token flag and opens the main
 * screen. Wrong codes are counted against userSubmitAttempts, with an alert and a cleared code
 * after each one, and a successful ResendOtp requests a new code and resets the count. Members
 * that read oTPViewModelParams depend on Prepare having run first.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class UserOTPViewModel : BaseViewModelT<OTPViewModelParams>,IUserOTPViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        protected readonly IMainService _mainService;
        protected readonly IAuthService _authService;

        private bool _clearOnInvalidPIN = false;
        public OTPViewModelParams oTPViewModelParams;
        private int? _code1;

        private int? _code2;

        private int? _code3;

        private int? _code4;
        /// <summary>
        /// These hold the number of wrong codes allowed before a resend is needed, and the running
        /// count of wrong codes since the view model was created or since the last successful
        /// resend.
        /// </summary>
        private int? _userSubmitAttempts =3;

        private int? _userAttemptCounts=0;

        private string _message;
        public UserOTPViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IMasterDataService masterDataService, IMainService mainService, IDialogService dialogService, IAuthService authService)
            : base(messenger)
        {

            _mvxNavigationService = mvxNavigationService;
            _mainService = mainService;
            _dialogService = dialogService;
            _authService = authService;
        }
        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public override void Prepare(OTPViewModelParams parameter)
        {
            base.Prepare(parameter);
            // The parameters are stored in a public field that the submit, resend and display
            // members all read.
            oTPViewModelParams = parameter;
        }



        public async Task<bool> SubmitWithOTPDetails()
        {
            // Concat drops null digits, so the code is empty only when all four digits are null. A
            // partly filled code such as "47" is still sent.
            string enteredPin = string.Concat(Code1, Code2, Code3, Code4);
            if (!string.IsNullOrEmpty(enteredPin))
            {

                MemberSignUp memberSignUpResendModel = new MemberSignUp
                {
                    MemberId = oTPViewModelParams.memberId,
                    FirstName = oTPViewModelParams.FirstName,
                    LastName = oTPViewModelParams.LastName,
                    Email = oTPViewModelParams.Email,
                    AppPhoneNo = oTPViewModelParams.AppPhoneNo,
                    otp = enteredPin,
                    countryId = oTPViewModelParams.countryId,
                    countrycode = oTPViewModelParams.countrycode,
                    DeviceInfo = new DeviceInfo()
                    {
                        DeviceName = Constants.DeviceName,
                        DeviceToken = Constants.DeviceToken,
                        MemberId = (long)oTPViewModelParams.memberId,
                        OSVersion = Constants.DeviceOSVersion,
                        PlatformTypeId = Constants.PlatformTypeId
                    },
                    DOB = DateTime.Now
                };

                // The request is sent before the attempt count is checked. Once the limit is
                // reached it is still sent, but its result is not acted on.
                var response = await _authService.UserOTPPIN(memberSignUpResendModel);

                // Once the count reaches the limit, every further submit returns false with no
                // alert until a successful ResendOtp resets the count.
                if (userAttemptCounts < userSubmitAttempts)
                {
                    if (response)
                    {
                        Constants.IsDeviceTokenChanged = false;
                        await _mvxNavigationService.Navigate<MainViewModel>();
                        return true;
                    }
                    else
                    {
                        // With the limit of 3, the first and second wrong codes raise the count to
                        // 1 and 2 and show the retry alert. The third raises it to 3, equal to the
                        // limit, and shows the resend alert. A fourth submit fails the check above
                        // and ends at the final return false.
                        userAttemptCounts = userAttemptCounts + 1;
                        if (userAttemptCounts == userSubmitAttempts)
                        {
                            // The alert text says 3 whatever value userSubmitAttempts holds.
                            await _dialogService.ShowAlertAsync("You enter invalid OTP 3 times please enter resend button", " ", " ");
                            ClearPIN();
                            return false;
                        }
                        else
                        {
                            await _dialogService.ShowAlertAsync("Please enter a valid OTP", " ", " ");
                            ClearPIN();
                            return false;
                        }

                    }
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please enter OTP", " ", " ");
                return false;
            }
            // This line is reached when a code was entered but the attempt check above failed, for
            // example once the limit has been hit.
            return false;
        }

        public async Task<bool> ResendOtp()
        {
            // Convert.ToInt64 returns 0 for a null memberId. Resend does not clear the entered
            // code; a successful resend resets the attempt count.
            var detail = await _authService.GetResendOTP(Convert.ToInt64(oTPViewModelParams.memberId), oTPViewModelParams.AppPhoneNo);
            if (detail == false)
            {
                await _dialogService.ShowAlertAsync("OTP Request failed due to some problem. Please Try Again.", "", "OK");
                return false;
            }
            else
            {
                userAttemptCounts = 0;
                await _dialogService.ShowAlertAsync("OTP Request has been sent successfully.", "", "OK");

                return true;
            }
        }
        public int? Code1
        {
            get { return _code1; }
            set
            {
                SetProperty(ref _code1, value);
            }
        }

        public int? Code2
        {
            get { return _code2; }
            set
            {
                SetProperty(ref _code2, value);
            }
        }

        public int? Code3
        {
            get { return _code3; }
            set
            {
                SetProperty(ref _code3, value);
            }
        }

        public int? Code4
        {
            get { return _code4; }
            set
            {
                SetProperty(ref _code4, value);

            }
        }
        public int? userSubmitAttempts
        {
            get { return _userSubmitAttempts; }
            set
            {
                SetProperty(ref _userSubmitAttempts, value);
            }
        }
        public int? userAttemptCounts
        {
            get { return _userAttemptCounts; }
            set
            {
                SetProperty(ref _userAttemptCounts, value);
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
        public string Message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }


        /// <summary>
        /// ClearOnInvalidPIN reads true only while the four digits are being set to null.
        /// </summary>
        public void ClearPIN()
        {
            _clearOnInvalidPIN = true;
            Code4 = Code3 = Code2 = Code1 = null;
            _clearOnInvalidPIN = false;
        }

        public string AppPhoneNumber
        {
            get
            {
                // This reads the prepared parameters, so binding to it before Prepare has run
                // throws a NullReferenceException.
                return oTPViewModelParams.AppPhoneNo;
            }
        }

        public string CountryCode
        {
            get
            {
                return oTPViewModelParams.countrycode;
            }

        }

        /// <summary>
        /// Returns true once the navigation to login has been awaited; if the navigation throws,
        /// the exception propagates instead.
        /// </summary>
        public async Task<bool> NavigateBacktoLoginViewModel()
        {
            await _mvxNavigationService.Navigate<LoginViewModel>();
            return true;
        }
    }
}
