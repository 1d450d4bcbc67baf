/*
 * Describes a chat contact: member and friend ids, favourite and online flags, last chat time and
 * text, several name forms, photo, unread count, optional group id and admin flag, selection flag,
 * a header string and an integer type.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ChatContact : APIResponse
    {
        public long MemberId { get; set; }
        public long FriendId { get; set; }
        public bool IsFavourite { get; set; }
        public DateTime? LastChatDatetime { get; set; }
        public string LastChatMessage { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string LoginName { get; set; }
        public string ProfilePhoto { get; set; }
        public string FullName { get; set; }
        public int UnreadMessageCount { get; set; }
        public bool IsOnline { get; set; }
        public string NameInitials { get; set; }
        public int? GroupId { get; set; }
        public bool Selected { get; set; }
        public string UserName { get; set; }
        public bool isactive { get; set; }
        /// <summary>
        /// Nullable, so null is a third state apart from true and false.
        /// </summary>
        public bool? IsGroupAdmin { get; set; }
        public string ItemcHeader { get; set; }
        public int type { get; set; }
    }
}
