/*
 * Summarises one message as listed in an inbox page, with sender, body, flags and recipients.
 * There is no constructor, so the attachment and receiver arrays start null.
 */
namespace Dratador.Mobile.Core.Model
{
    public class Messages
    {
        public string AttachmentTemplate { get; set; }
        public string CustomMessageForNonMelmefenMember { get; set; }
        public bool? HasAttachment { get; set; }
        public Header Header { get; set; }
        public bool? IsDraft { get; set; }
        public bool? IsRead { get; set; }
        public bool? IsUrgent { get; set; }
        public Member Member { get; set; }
        public MessageAttachment[] MessageAttachments { get; set; }
        public string MessageBody { get; set; }
        public long? MessageCreatedBy { get; set; }
        /// <summary>
        /// The created date is kept as a string, so any date handling happens outside this class.
        /// </summary>
        public string MessageCreatedDate { get; set; }
        public string MessageFrom { get; set; }
        /// <summary>
        /// This is the only non-nullable number in the class, so it reads zero until set.
        /// </summary>
        public int MessageId { get; set; }
        public MessageReceiver[] MessageReceivers { get; set; }
        public string MessageSubject { get; set; }
        public string MessageTO { get; set; }
        public string MessageTODirectEmails { get; set; }
        public string MessageToTemplate { get; set; }
        public bool? RequestForReceipt { get; set; }
    }
}
