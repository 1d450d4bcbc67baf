/*
 * Carries a patient id, start and end date-times held as plain strings, an optional practice
 * location id, and speciality and body part ids kept as strings.
 */
namespace Dratador.Mobile.Core.Model
{
    public class AppMember
    {
        public long PatientId { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public long? PracticeLocId { get; set; }
        public string SpecialityIds { get; set; }
        public string BodyPartIds { get; set; }
    }
}
