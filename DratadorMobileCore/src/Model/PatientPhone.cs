
/*
 * Describes one phone number with its type id, an other-type label and an extension.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PatientPhone
    {
        public long? id { get; set; }
        public int? PhoneTypeId { get; set; }
        public string OtherType { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneExtension { get; set; }
    }
}
