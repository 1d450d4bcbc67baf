/*
 * Carries sign-up data for a new member, including a one-time code and country, on top of
 * APIResponse. The constructor creates the device info object so it can be filled without a null
 * check.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class MemberSignUp : APIResponse
    {
        public MemberSignUp()
        {
            DeviceInfo = new DeviceInfo();
        }
        public long? MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string AppPhoneNo { get; set; }
        public string otp { get; set; }
        public int? countryId { get; set; }
        public string countrycode { get; set; }
        public string ProfilePhoto { get; set; }
        public DateTime? DOB { get; set; }
        public string Gender { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
    }
}
