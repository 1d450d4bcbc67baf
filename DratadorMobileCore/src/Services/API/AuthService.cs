/*
 * Wraps the account endpoints of the backend. Each method builds a query URL or JSON body, sends
 * it through the injected IRESTService and checks the reply. Login, LoginWitPIN, UserOTPPIN and
 * GetUserToken also write the session into the static UserAccount store and replace
 * UserAccount.User, so later calls through RESTService carry the new token. LoginWitPIN reads
 * UserAccount.MemberId, so that value must already be set before it is called. RESTService returns
 * null on a failed call, and each method that checks its reply then returns false or null.
 */
using System; 
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Newtonsoft.Json;
using System.Net;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// Holds no state of its own beyond the REST wrapper; all session data goes to the static
    /// UserAccount.
    /// </summary>
    public class AuthService : IAuthService
    {
        protected readonly IRESTService _restService;

        public AuthService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// User name and password are URL-encoded, so an &amp; or = in a password cannot split the
        /// query. Success needs a non-null Header and a Header.StatusCode of 200, so an HTTP
        /// success whose body reports another code still returns false. Example: a reply with
        /// Header.StatusCode 401 leaves UserAccount untouched and returns false.
        /// </summary>
        public async Task<bool> Login(string UserName, string Password)
        {
            LoginResponse _LoginResponse = await _restService.GetData<LoginResponse>(string.Format("https://qaapi.dratador.example/api/Account/?UserName={0}&Password={1}", WebUtility.UrlEncode(UserName), WebUtility.UrlEncode(Password)));
            if (_LoginResponse != null && _LoginResponse.Header != null)
            {
                if (_LoginResponse.Header.StatusCode.Equals(200))
                {
                    // Only the value returned by Crypto.EncodePassword is kept, both in
                    // UserAccount and on the User object.
                    string EncryptedPwd = Crypto.EncodePassword(Password);
                    // Ids from the reply are turned into strings for UserAccount.Add, and the
                    // member PIN from the reply is stored with them. The empty string and the two
                    // false flags are fixed values here.
                    UserAccount.Add(Convert.ToString(_LoginResponse.UserId), UserName, (EncryptedPwd), _LoginResponse.Token, _LoginResponse.MemberPin, "", false, false, Convert.ToString(_LoginResponse.PatientId));
                    UserAccount.User = new User { DisplayName = _LoginResponse.DisplayName, Roles = _LoginResponse.MemberRole, UserId = _LoginResponse.UserId, UserName = _LoginResponse.UserName, Password = EncryptedPwd, ProfilePhoto = _LoginResponse.ProfilePhoto, PatientId = _LoginResponse.PatientId, DOB = _LoginResponse.DOB, IsErxMember = _LoginResponse.IsErxMember };
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Posts the request as JSON with the circular progress bar. The server's MemberSignUp
        /// comes back only when its Header.StatusCode is 200. Any other code, a missing header or a
        /// failed call all give null, so callers cannot tell these cases apart.
        /// </summary>
        public async Task<MemberSignUp> SignUp(MemberSignUp signUpRequest)
        {
            MemberSignUp _signUpResponse = await _restService.PostData<MemberSignUp>("https://qaapi.dratador.example/api/Account/SignUp", JsonConvert.SerializeObject(signUpRequest), false, true);
            if (_signUpResponse != null && _signUpResponse.Header != null)
            {
                if (_signUpResponse.Header.StatusCode.Equals(200))
                {
                    return _signUpResponse;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike Login, success here is judged by a non-empty Token in the reply, not by
        /// Header.StatusCode. Only the token and User are replaced, and the rest of UserAccount
        /// stays as it was. The fingerprint flag is written into the query by string.Format as True
        /// or False.
        /// </summary>
        public async Task<bool> LoginWitPIN(string PIN, bool IsFingerPrintValidation = false)
        {
            LoginResponse _LoginResponse = await _restService.GetData<LoginResponse>(string.Format("https://qaapi.dratador.example/api/Account/ValidatePin?MemberId={0}&Pin={1}&IsFingerPrintValidation={2}", UserAccount.MemberId, WebUtility.UrlEncode(PIN), IsFingerPrintValidation), false, true);
            if (_LoginResponse != null && !string.IsNullOrEmpty(_LoginResponse.Token))
            {
                UserAccount.Token = _LoginResponse.Token;
                UserAccount.User = new User { DisplayName = _LoginResponse.DisplayName, Roles = _LoginResponse.MemberRole, UserId = _LoginResponse.UserId, UserName = _LoginResponse.UserName, ProfilePhoto = _LoginResponse.ProfilePhoto, PatientId = _LoginResponse.PatientId, DOB = _LoginResponse.DOB, IsErxMember = _LoginResponse.IsErxMember };
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert.ToInt32 parses MemberId before any request is made, so a non-numeric or
        /// out-of-range id throws here. The reply is returned unchecked, and null means the call
        /// failed.
        /// </summary>
        public async Task<MemberPin> CreatePIN(string MemberId, string PIN)
        {
           MemberPin _createPinRequest = new MemberPin
            {
                MemberId = Convert.ToInt32(MemberId),
                Pin = PIN
            }; 

           string _pincreaterequest = JsonConvert.SerializeObject(_createPinRequest);
           return await _restService.PostData<MemberPin>("https://qaapi.dratador.example/api/Account/GenerateMemberPin", _pincreaterequest, false, true);
        }

        /// <summary>
        /// Passes the reply through unchecked, with the circular progress bar.
        /// </summary>
        public async Task<CountryList> GetCountryList()
        {
            CountryList _CountryResponse = await _restService.GetData<CountryList>(string.Format("https://qaapi.dratador.example/api/Admin/GetCountries"), false, true);           
            return _CountryResponse;
        }

        /// <summary>
        /// After a 200 status the session is keyed by user id and phone number. The user name,
        /// password and PIN slots are stored as empty strings, and the last UserAccount.Add
        /// argument is null.
        /// </summary>
        public async Task<bool> UserOTPPIN(MemberSignUp otpRequest)
        {

            LoginResponse _otpResponse = await _restService.PostData<LoginResponse>("https://qaapi.dratador.example/api/Account/ValidateOTP", JsonConvert.SerializeObject(otpRequest),false,true);

            if (_otpResponse != null && _otpResponse.Header != null)
            {
                if (_otpResponse.Header.StatusCode.Equals(200))
                {
                    UserAccount.Add(Convert.ToString(_otpResponse.UserId), string.Empty, string.Empty, _otpResponse.Token, string.Empty, _otpResponse.AppPhoneNo, false, false, null);
                    UserAccount.User = new User { DisplayName = _otpResponse.DisplayName, Roles = _otpResponse.MemberRole, UserId = _otpResponse.UserId,  ProfilePhoto = _otpResponse.ProfilePhoto };
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the same phone-based session as UserOTPPIN, using the token from the reply. The
        /// phone number and device token are URL-encoded, while MemberId is written as a number.
        /// </summary>
        public async Task<bool> GetUserToken(long MemberId, string AppPhoneNumber,string DeviceToken)
        {
            LoginResponse _tokenResponse = await _restService.GetData<LoginResponse>(string.Format("https://qaapi.dratador.example/api/Account/GetUserToken?MemberId={0}&AppPhoneNo={1}&DeviceToken={2}", MemberId, WebUtility.UrlEncode(AppPhoneNumber), WebUtility.UrlEncode(DeviceToken)), false, true);
            if (_tokenResponse != null && _tokenResponse.Header != null)
            {
                if (_tokenResponse.Header.StatusCode.Equals(200))
                {
                    System.Console.WriteLine("GetUserToken");
                    UserAccount.Add(Convert.ToString(_tokenResponse.UserId), string.Empty, string.Empty, _tokenResponse.Token, string.Empty, _tokenResponse.AppPhoneNo,false,false,null);
                    System.Console.WriteLine("After ADD");
                    UserAccount.User = new User { DisplayName = _tokenResponse.DisplayName, Roles = _tokenResponse.MemberRole, UserId = _tokenResponse.UserId, ProfilePhoto = _tokenResponse.ProfilePhoto };
                    return true;
                }
            }
            return false;
        }

        

        /// <summary>
        /// Only reports success: a 200 in the reply header gives true, and no session state is
        /// changed.
        /// </summary>
        public async Task<bool> GetResendOTP(long MemberId, string AppPhoneNumber)
        {
            APIResponse _otpResponse = await _restService.GetData<APIResponse>(string.Format("https://qaapi.dratador.example/api/Account/ResendOTP?memberId={0}&AppPhoneNo={1}", MemberId, WebUtility.UrlEncode(AppPhoneNumber)), false, true);
            if (_otpResponse != null && _otpResponse.Header != null)
            {
                if (_otpResponse.Header.StatusCode.Equals(200))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
