/*
 * Holds a composed message: ids, subject, body, recipient and sender text, dates, flags for
 * attachment, read, draft, receipt and urgency, templates, a Member, attachment and receiver
 * arrays, and a Header.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class Compose
    {
        public int? MessageId { get; set; }
        public int? MessageCreatedBy { get; set; }
        public string MessageSubject { get; set; }
        public string MessageBody { get; set; }
        public string MessageTO { get; set; }
        public string MessageTODirectEmails { get; set; }
        public string MessageFrom { get; set; }
        public DateTime? MessageCreatedDate { get; set; }
        public bool? HasAttachment { get; set; }
        public string AttachmentTemplate { get; set; }
        public bool? IsRead { get; set; }
        /// <summary>
        /// Flags are nullable, so each can be unset as well as true or false.
        /// </summary>
        public bool? IsDraft { get; set; }
        public bool? RequestForReceipt { get; set; }
        public string CustomMessageForNonShifoxMember { get; set; }
        public string MessageToTemplate { get; set; }
        public Member Member { get; set; }
        /// <summary>
        /// Arrays are not created here and stay null until assigned.
        /// </summary>
        public MessageAttachment[] MessageAttachments { get; set; }
        public MessageReceiver[] MessageReceivers { get; set; }
        public bool? IsUrgent { get; set; }
        public Header Header { get; set; }
    }
}
