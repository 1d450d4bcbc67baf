/*
 * Describes a dictation record: ids, attachment content, size and type, file names, creation date,
 * upload flag, rejection comments, patient name, DOB and DOS as text, practice, location, type and
 * provider ids, photo attachments and names, and a Header.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Dictation
    {
        public int? Id { get; set; }
        public int? DictationId { get; set; }
        public int? EpisodeId { get; set; }
        public int? EpisodeAppointmentRequestId { get; set; }
        public string AttachmentName { get; set; }
        /// <summary>
        /// Content is a string while AttachmentSizeBytes is a separate nullable int; nothing here
        /// ties the two together.
        /// </summary>
        public string AttachmentContent { get; set; }
        public int? AttachmentSizeBytes { get; set; }
        public string AttachmentType { get; set; }
        public long? MemberId { get; set; }
        public int? StatusId { get; set; }
        public string FileName { get; set; }
        public string PhysicalFileName { get; set; }
        public DateTime? CreatedDate { get; set; }
        /// <summary>
        /// Plain bool, so a new instance reads as not uploaded until set.
        /// </summary>
        public bool UploadedToServer { get; set; }
        public string RejectionComments { get; set; }
        public int? MemberRoleId { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string PatientDOB { get; set; }
        public string DOS { get; set; }
        public int? PracticeId { get; set; }
        public int? LocationId { get; set; }
        public Header Header { get; set; }
        public int? AppointmentTypeId { get; set; }
        public string CPTCodeIds { get; set; }
        /// <summary>
        /// Not initialised here, so it is null until a list is assigned.
        /// </summary>
        public List<Attachment> memberPhotos { get; set; }
        public string PhotoNameList { get; set; }
        public int? DictationTypeId { get; set; }
        public string NBRMemberName { get; set; }
        public long? ProviderId { get; set; }
        public bool IsEmergencyAddOn { get; set; }
        public int? ExternalDocumentTypeId { get; set; }

        public string Description { get; set; }
        public string ProviderName { get; set; }
    }
}
