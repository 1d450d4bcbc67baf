/*
 * Carries messages with unread total, paging info, label lists, an optional label id and a Header;
 * no list is created here, so each starts null.
 */
using System.Collections.Generic;
namespace Dratador.Mobile.Core.Model
{
    public class DraftResponse
    {
        public List<Messages> Messages { get; set; }
        public int? TotalUnRead { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public List<MemberMessageLabel> MemberMessageLabels { get; set; }
        public int? LabelId { get; set; }
        public List<MessageMultipleLabel> MessageMultipleLabels { get; set; }
        public Header Header { get; set; }
    }
}
