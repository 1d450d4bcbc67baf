/*
 * Defines an attachment with content, name and type strings, and a collection type whose
 * constructor starts with an empty Attachments list.
 */
namespace Dratador.Mobile.Core.Model
{
    public class Attachment : APIResponse
    {
        public string Content { get; set; }
        public string Name { get; set; }
        public string AttachmentType { get; set; }
   }

    public class AttachmentList : APIResponse
    {
        public AttachmentList()
        {
            this.Attachments =new System.Collections.Generic.List<Attachment>();
        }
        public System.Collections.Generic.List<Attachment> Attachments { get; set; }
    }

}
