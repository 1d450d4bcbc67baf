/*
 * Holds one message in full, with sender, recipients, attachments, flags and header. It has no
 * logic, so both lists stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class MessageCentreDetailResponse
    {
        /// <summary>
        /// MessageId is a non-nullable int, so it reads zero until set.
        /// </summary>
        public int MessageId { get; set; }
        public int? MessageCreatedBy { get; set; }
        public string MessageSubject { get; set; }
        public string MessageBody { get; set; }
        public string MessageTO { get; set; }
        public string MessageTODirectEmails { get; set; }
        public string MessageFrom { get; set; }
        /// <summary>
        /// This is a nullable DateTime, whereas the Messages class stores the created date as a
        /// string and uses arrays for attachments and receivers.
        /// </summary>
        public DateTime? MessageCreatedDate { get; set; }
        /// <summary>
        /// Nullable flags here are three-state, so null does not mean false.
        /// </summary>
        public bool? HasAttachment { get; set; }
        public string AttachmentTemplate { get; set; }
        public bool? IsRead { get; set; }
        public bool? IsDraft { get; set; }
        public bool? RequestForReceipt { get; set; }
        public string CustomMessageForNonMelmefenMember { get; set; }
        public string MessageToTemplate { get; set; }
        public Member Member { get; set; }
        public List<MessageAttachment> MessageAttachments { get; set; }
        public List<MessageReceiver> MessageReceivers { get; set; }

        public bool? IsUrgent { get; set; }
        public Header Header { get; set; }
    }
}
