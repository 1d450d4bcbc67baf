/*
 * Provider search criteria: location, specialities, body parts, appointment reason, date and time
 * slot, the searching Member and map coordinates.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.App
{
    public class ProviderListModelParams
    {
        public string LocationName { get; set; }
        public string SpecialityIds { get; set; }
        public string SpecialityNames { get; set; }
        public string BodyPartIds { get; set; }
        public string BodyPartsNames { get; set; }
        /// <summary>
        /// LocationId and PracticeLocationId are separate nullable ids; setting one does not set
        /// the other.
        /// </summary>
        public int? LocationId { get; set; }
        public string ReasonForAppointment { get; set; }
        public List<AppointmentDateTime> AppointmentDateTimeList { get; set; }
        public Member Member { get; set; }
        public string AppointmentDate { get; set; }
        public string AppointmentStartTime { get; set; }
        public string AppointmentEndTime { get; set; }
        /// <summary>
        /// Latitude and longitude are non-nullable doubles, so an unset location reads as 0, 0.
        /// </summary>
        public double LocationLatitude { get; set; }
        public double LocationLongitude { get; set; }
        public int? PracticeLocationId { get; set; }
        public string AppointmentTimeSlot { get; set; }
    }
}
