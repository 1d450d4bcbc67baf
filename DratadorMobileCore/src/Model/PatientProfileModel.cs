using System;

namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// The patient's demographics as the profile endpoint returns them.
    /// </summary>
    public class PatientProfileModel
    {
        public Header Header { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? DOB { get; set; }
        public string SSN { get; set; }
        public string Email { get; set; }
        public string CellNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }
}
