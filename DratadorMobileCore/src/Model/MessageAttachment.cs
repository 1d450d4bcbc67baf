/*
 * Describes one message attachment: names, size, type, content string and download path. Every
 * field is nullable, so unset ones read null.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MessageAttachment
    {
        public int? AttachmentId { get; set; }
        public int? MessageId { get; set; }
        public string AttachmentName { get; set; }
        public string PhysicalName { get; set; }
        public int? AttachmentSizeBytes { get; set; }
        public string AttachmentType { get; set; }
        public string AttachmentContent { get; set; }
        public string DownloadPath { get; set; }
    }
}
