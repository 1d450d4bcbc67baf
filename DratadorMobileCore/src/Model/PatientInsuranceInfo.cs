/*
 * Holds a patient's insurance card images as name and content string pairs for front and back.
 * PatientId is non-nullable and reads zero until set.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PatientInsuranceInfo
    {
        public long? Id { get; set; }
        public long PatientId { get; set; }
        public string FrontImage { get; set; }
        public string BackImage { get; set; }
        public string InsuranceFrontContent { get; set; }
        public string InsuranceBackContent { get; set; }
        public long? CreatedBy { get; set; }
        public int? RemovePhotoType { get; set; }
        public Header Header { get; set; }
    }
}
