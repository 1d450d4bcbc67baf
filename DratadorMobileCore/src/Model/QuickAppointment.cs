/*
 * Quick-appointment form data deriving from APIResponse: patient name, birth date and gender, case
 * type and state, accident date, appointment type, provider, location, service date and time. All
 * dates and the time are kept as strings.
 */
namespace Dratador.Mobile.Core.Model
{
    public class QuickAppointment : APIResponse
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public int? CaseTypeId { get; set; }
        public int? CaseTypeStateId { get; set; }
        public string DateOfAccident { get; set; }
        public int? AppointmentTypeId { get; set; }
        public int? ProviderId { get; set; }
        public int? PracticeLocationId { get; set; }
        public string DateOfService { get; set; }
        public string AppointmentTime { get; set; }
        public long? CreatedBy { get; set; }
    }
}
