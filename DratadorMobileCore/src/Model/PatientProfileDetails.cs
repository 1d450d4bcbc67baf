/*
 * Patient name, profile photo reference, optional birth date and a Header status block.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class PatientProfileDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ProfilePhoto { get; set; }
        public DateTime? DOB { get; set; }
        public Header Header { get; set; }
    }
}
