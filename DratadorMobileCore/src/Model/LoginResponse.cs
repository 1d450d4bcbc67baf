/*
 * Captures what a login returns: user identity, token, pin, roles, contact numbers and birth date.
 * With no constructor, the role list starts null and the flag starts false.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class LoginResponse
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Token { get; set; }
        public string MemberPin { get; set; }
        public string PhoneNumber { get; set; }
        public List<MemberRole> MemberRole { get; set; }
        public Header Header { get; set; }
        public string AppPhoneNo { get; set; }
        public string ProfilePhoto { get; set; }
        public long? PatientId { get; set; }
        public DateTime? DOB { get; set; }
        public bool IsErxMember { get; set; }
    }
}
