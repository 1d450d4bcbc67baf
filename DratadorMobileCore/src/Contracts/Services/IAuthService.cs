using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Interface to expose web service call for Login.
    /// </summary>
    public interface IAuthService
    {
        /// <summary>
        /// Login the specified UserName and Password.
        /// </summary>
        /// <returns>The login.</returns>
        /// <param name="UserName">User name.</param>
        /// <param name="Password">Password.</param>
        Task<bool> Login(string UserName, string Password);

        /// <summary>
        /// Logins the withh PIN.
        /// </summary>
        /// <returns>The withh PIN.</returns>
        /// <param name="PIN">PI.</param>
        /// <param name="IsFingerPrintValidation">If set to <c>true</c> is finger print validation.</param>
        Task<bool> LoginWitPIN(string PIN, bool IsFingerPrintValidation = false);

        /// <summary>
        /// Creates the P.
        /// IN.
        /// </summary>
        /// <returns>The P.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="PIN">PI.</param>
        Task<MemberPin> CreatePIN(string MemberId, string PIN);

        /// <summary>
        /// Signs up.
        /// </summary>
        /// <returns>The up.</returns>
        /// <param name="signUpResponse">Sign up response.</param>
        Task<MemberSignUp> SignUp(MemberSignUp signUpResponse);

        /// <summary>
        /// Users O.
        /// </summary>
        /// <returns>The O.</returns>
        /// <param name="otpRequest">Otp request.</param>
        Task<bool> UserOTPPIN(MemberSignUp otpRequest);

        /// <summary>
        /// Gets the country list.
        /// </summary>
        /// <returns>The country list.</returns>
        Task<CountryList> GetCountryList();

        /// <summary>
        /// Gets the user token.
        /// </summary>
        /// <returns>The user token.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="AppPhoneNumber">App phone number.</param>
        /// <param name="DeviceToken">Device token.</param>
        Task<bool> GetUserToken(long MemberId, string AppPhoneNumber,string DeviceToken);

        /// <summary>
        /// Gets the resend OT.
        /// P.
        /// </summary>
        /// <returns>The resend OT.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="AppPhoneNumber">App phone number.</param>
        Task<bool> GetResendOTP(long MemberId, string AppPhoneNumber);
    }
}
