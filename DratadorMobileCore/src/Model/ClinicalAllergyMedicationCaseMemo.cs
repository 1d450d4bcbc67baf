/*
 * Groups case memo, allergy, medication and external office text with a Header value.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ClinicalAllergyMedicationCaseMemo
    {
        public string CaseMemo { get; set; }
        public string Allergy { get; set; }
        public string Medication { get; set; }
        public string ExternallyPtOfficeNameAndAddress { get; set; }
        public Header header { get; set; }
    }
}
