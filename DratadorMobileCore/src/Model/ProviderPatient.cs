using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// A patient of the provider's patient list, with the patient's episodes (cases).
    /// </summary>
    public class ProviderPatient
    {
        public long? PatientId { get; set; }
        public string PatientName { get; set; }
        public string PatientAlphabetHeader { get; set; }
        public string DOB { get; set; }
        public int Age { get; set; }
        public string Gender { get; set; }
        public string ContactNumber { get; set; }
        public string Email { get; set; }
        public string Adderess { get; set; }
        public string AccountNumber { get; set; }
        public int NumberOfCases { get; set; }
        public string PatientPhoto { get; set; }
        public List<ProviderPatientEpisode> Epsiodes { get; set; }
        public int type { get; set; }
    }
}
