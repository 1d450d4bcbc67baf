/*
 * Models a pending appointment request as an APIResponse, so it carries the inherited Header along
 * with the patient's contact details, complaint, time slots, body parts, location, status and
 * provider names.
 */
using System;

namespace Dratador.Mobile.Core.Model
{ 
    public class AppointmentPendingRequest : APIResponse
    {
        public int? Id { get; set; }//Appointment Pending Id
        public string PatientEmail { get; set; }
        public string ChiefComplaint { get; set; }
        public string Contact { get; set; }
        public int? Sex { get; set; }
        /// <summary>
        /// Nullable, so an unknown birth date stays null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DOB { get; set; }
        public string PatienFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string TimeSlots { get; set; }
        public string BodyPartIds { get; set; }
        public string BodyPartsName { get; set; }
        /// <summary>
        /// Unlike the nullable Id, Sex and GeneralAppointmentType, this is a plain int, so an unset
        /// location reads as 0.
        /// </summary>
        public int LocationId { get; set; }
        public string LocationName { get; set; }
        public string AppointmentStatusesName { get; set; }
        public string ProviderName { get; set; }
        public int? GeneralAppointmentType { get; set; }
        public AppointmentPendingRequest()
        {

        }
    }

}
