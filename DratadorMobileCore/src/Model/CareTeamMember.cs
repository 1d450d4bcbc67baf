/*
 * Describes a care team member for listing: name, speciality, photo, appointment total, two header
 * strings and an integer type.
 */
namespace Dratador.Mobile.Core.Model
{
    public class CareTeamMember
    {
        public string DisplayName { get; set; }
        public string Speciality { get; set; }
        public string ProfilePhoto { get; set; }
        public int TotalNumberOfAppointments { get; set; }
        public string CareTeamAlphabetHeader { get; set; }
        public string AlphabeticHeader { get; set; }
        public int type { get; set; }
    }
}
