/*
 * Bundles attachments for a patient document post with a session id, creator, description and
 * header. The constructor creates the attachment list empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientDocumentPostData
    {
        public PatientDocumentPostData()
        {
            AttachmentList = new List<Attachment>();
        }
        public string SessionId { get; set; }

        public List<Attachment> AttachmentList { get; set; }
        public long? CreatedBy { get; set; }
        public string Description { get; set; }
        public Header Header { get; set; }
    }
}
