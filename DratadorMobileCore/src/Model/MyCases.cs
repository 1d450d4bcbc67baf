/*
 * Summarises one case for a patient, with case number, name, gender, birth date, age and info. The
 * ids are non-nullable ints, while DOB and Age are strings.
 */
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class MyCases
    {

        public int PatientId { get; set; }
        public int EpisodeId { get; set; }
        public string CaseNumber { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string Gender { get; set; }
        public string DOB { get; set; }
        public string Age { get; set; }
        public string CaseInfo { get; set; }
        public Header Header { get; set; }
    }
}
