/*
 * Holds one patient's demographics, contact details and account number as settable properties with
 * no logic. Birth date is a string and age is a separate non-nullable int, so the two are not kept
 * in agreement here.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class Patient
    {
        public int? ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string DisplayName { get; set; }
        public String Sex { get; set; }
        public string DOB { get; set; }
        public string City { get; set; }
        public string EmailAddress { get; set; }
        public int? MemberId { get; set; }
        public string AccountNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public long? ModifiedBy { get; set; }
        public string CellPhone { get; set; }
        public string WorkPhone { get; set; }
        public string Extension { get; set; }
        public string ProfilePhotoName { get; set; }
        /// <summary>
        /// Unlike the nullable ids above, this reads zero until set.
        /// </summary>
        public int Age { get; set; }
        public Header Header { get; set; }
    }
}
