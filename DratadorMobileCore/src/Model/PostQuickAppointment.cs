/*
 * Request body for booking a quick appointment, deriving from APIResponse. Birth, accident and
 * appointment dates are all carried as strings, so no date parsing happens here.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PostQuickAppointment : APIResponse
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string DOB { get; set; }
        /// <summary>
        /// Marks which group below is expected to be filled: the existing-patient ids or the
        /// new-patient case fields.
        /// </summary>
        public bool IsNewPatient { get; set; }
        public string ReasonForNewPatient { get; set; }

        //For existing patient
        public long? PatientId { get; set; }
        public long? EpisodeId { get; set; }

        //For new patient
        public int? CaseTypeId { get; set; }
        public int? CaseTypeStateId { get; set; }
        public string DateOfAccident { get; set; }
        public bool IsNewCase { get; set; }

        /// <summary>
        /// Provider, location and appointment type are nullable, so an unchosen value is sent as
        /// null rather than 0.
        /// </summary>
        public long? ProviderId { get; set; }
        public long? PracticeLocationId { get; set; }
        public int? AppointmentTypeId { get; set; }
        public string AppointmentDate { get; set; }


        /// <summary>
        /// Non-nullable, so it serializes as 0 when it is not set.
        /// </summary>
        public long CreatedBy { get; set; }

    }
}
