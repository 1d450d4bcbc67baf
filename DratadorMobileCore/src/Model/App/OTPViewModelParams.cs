/*
 * One-time-password data: member ids, names, email, phone, country id and code, the code itself
 * and a device token.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class OTPViewModelParams
    {
        /// <summary>
        /// memberId and MemberId are separate properties; setting one leaves the other null.
        /// </summary>
        public long? memberId { get; set; }
        public long? MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string AppPhoneNo { get; set; }
        public string otp { get; set; }
        public int? countryId { get; set; }
        public string countrycode { get; set; }
        public string DeviceToken { get; set; }
    }
}
