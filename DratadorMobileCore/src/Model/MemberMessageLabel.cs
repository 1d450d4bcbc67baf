/*
 * Describes one message label owned by a member, with its color and tagged message count. Creation
 * and update times are held as strings, not dates.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MemberMessageLabel
    {
        public long? CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public long? Id { get; set; }
        public bool? IsActive { get; set; }
        public string Label { get; set; }
        public string LabelColor { get; set; }
        public long? MemberId { get; set; }
        public long? TotalTaggedMessages { get; set; }
        public long? UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
    }
}
