/*
 * Ties one message to one label, holding both ids, the nested label object and two XML strings.
 * Nothing here keeps LabelId in step with that object.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MessageMultipleLabel
    {
        public long? ID { get; set; }
        public bool? IsActive { get; set; }
        public long? LabelId { get; set; }
        public string LabelXml { get; set; }
        public MemberMessageLabel MemberMessageLabel { get; set; }
        public long? MessageId { get; set; }
        public string MessageXml { get; set; }
        public long? UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
    }
}
