/*
 * Describes one episode document: id, physical and display file names, type, description, creation
 * data, folder and document type names and objects, provider, case and accident details, referrer
 * and completer names, Base64 content, a file URL and a Header.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeDocument
    {
        public long Id { get; set; }
        public string PhysicalFileName { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string Description { get; set; }
        public DateTime CreatedDate { get; set; }
        public string CreatedByMember { get; set; }
        public string DocumentTypeName { get; set; }
        public string EpisodeDocumentFolderName { get; set; }
        public string ProviderDisplayName { get; set; }
        public DateTime? TreatmentDate { get; set; }
        public string CaseTypeName { get; set; }
        public string LynxId { get; set; }
        public DateTime? AccidentDate { get; set; }
        public string ReferredByMemberName { get; set; }
        public string CompletedByMemberName { get; set; }
        /// <summary>
        /// Content travels as Base64 text beside FileAttachmentUrl; both are strings and start
        /// null.
        /// </summary>
        public string Base64Content { get; set; }
        public EpisodeDocumentFolder EpisodeDocumentFolder { get; set; }
        public DocumentType DocumentType { get; set; }
        public Header Header { get; set; }
        public string FileAttachmentUrl { get; set; }
    }
}
