/*
 * Records one call entry: member and friend ids, duration text, optional time, display data,
 * optional group id, selection flag and an integer call type.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class CallHistory
    {
        public long MemberId { get; set; }
        public long FriendId { get; set; }
        public string CallDuration { get; set; }
        public DateTime? CallTime { get; set; }
        public string DisplayName { get; set; }
        public string ProfilePhoto { get; set; }
        public string NameInitials { get; set; }
        public int? GroupId { get; set; }
        public bool Selected { get; set; }
        public int CallType { get; set; }
    }
}
