/*
 * Describes one member, with login, personal, contact, role and location fields, as settable
 * properties on top of APIResponse. The class has no logic, so names, age and role data are stored
 * as given and are not derived from each other here.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class Member :APIResponse
    {
        public int? MemberId { get; set; }
        public string LoginName { get; set; }
        public string LoginPassword { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public DateTime? DOB { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable flags such as this one have three states: null, true or false. Null is
        /// therefore not the same as false.
        /// </summary>
        public bool? IsActive { get; set; }
        public int? StatusId { get; set; }
        public string DisplayName { get; set; }
        public string ProfilePhoto { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// This is an array rather than a list, and it stays null until assigned.
        /// </summary>
        public MemberRole[] MemberRoles { get; set; }
        public string SpecialityName { get; set; }
        public bool? IsColleague { get; set; }
        public bool? IsMelmefenMember { get; set; }
        public string DirectEmailAddress { get; set; }
        public bool? IsGroupAccount { get; set; }
        public bool? IsDistributedList { get; set; }
        public bool? IsTeam { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Unlike most numbers here, ColleagueTypeId and LocationId are non-nullable and read as
        /// zero until set.
        /// </summary>
        public int ColleagueTypeId { get; set; }
        public string AppPhoneNo { get; set; }
        public string otp { get; set; }
        public int? countryId { get; set; }
        public string countrycode { get; set; }
        public int? MemberPracticeLocationId { get; set; }
        public string Title { get; set; }
        public int? Age { get; set; }
        public int LocationId { get; set; }
        public string LocationName { get; set; }
    }
}
