/*
 * Bundles one page of messages with their labels, paging data, unread count and header. No
 * constructor runs, so every list and nested object starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class InboxResponse
    {
        public List<Messages> Messages { get; set; }
        public long? LabelId { get; set; }
        public List<MemberMessageLabel> MemberMessageLabels { get; set; }
        public List<MessageMultipleLabel> MessageMultipleLabels { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public long? TotalUnRead { get; set; }
        public Header Header { get; set; }
    }
}
