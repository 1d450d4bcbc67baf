/*
 * Holds one chat message with sender and recipient ids as strings, text, optional timestamp, read
 * flag, group fields and header text.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ChatMessage
    {
        public long? ChatId { get; set; }
        public string FromId { get; set; }
        public string ToId { get; set; }
        public string Displayname { get; set; }
        public string Message { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Nullable, so a message may carry no date at all.
        /// </summary>
        public DateTime? MessageDate { get; set; }
        public bool IsRead { get; set; }
        public string ChatGroupId { get; set; }
        public bool IsGroupChat { get; set; }
        public string Header { get; set; }
        public string ReadMessages { get; set; }
    }
}
