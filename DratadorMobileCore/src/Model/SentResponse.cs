/*
 * Page of messages with an unread total, PagingInfo, member labels, a label id and per-message
 * labels, plus a Header. The lists start null, because no constructor fills them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Model
{
    public class SentResponse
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
