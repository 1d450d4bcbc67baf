/*
 * Carries one general appointment request: patient contact details, the requested provider,
 * location and episode, and a list of proposed date-times. The constructor creates that list
 * empty, and the class has no other logic.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GeneralAppointmentRequest : APIResponse
    {
        public GeneralAppointmentRequest()
        {
            AppointmentDateTimeList = new List<AppointmentDateTime>();
        }
        public int? Id { get; set; }
        public string PatientEmail { get; set; }
        public List<AppointmentDateTime> AppointmentDateTimeList { get; set; }
        public long? ProviderId { get; set; }
        public long? PatientId { get; set; }
        /// <summary>
        /// Speciality and body-part ids are each held as a single string rather than a list; this
        /// class does not parse them.
        /// </summary>
        public string SpecialityIds { get; set; }
        public string BodyPartIds { get; set; }
        public long? EpisodeId { get; set; }
        public int? LocationId { get; set; }
        public string ChiefComplaint { get; set; }
        public DateTime? CreatedDate { get; set; }
        public long? CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long? ModifiedBy { get; set; }
        public string PatienFirstName { get; set; }
        public string PatientLastName { get; set; }
        public int? GeneralAppointmentType { get; set; }
        public string DOB { get; set; }
        public string Contact { get; set; }
    }
}
