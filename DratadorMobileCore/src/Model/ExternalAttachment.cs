/*
 * Represents one external document upload with its attachments and the practice, location,
 * provider and patient it concerns. There is no constructor or logic, so the attachment list
 * starts null and both boolean flags start false.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ExternalAttachment
    {
        /// <summary>
        /// This is separate from the long Id further down, and nothing in this class links the two.
        /// </summary>
        public int? ExternalAttachmentId { get; set; }
        public long? MemberId { get; set; }
        public int? StatusId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool UploadedToServer { get; set; }
        public int? MemberRoleId { get; set; }
        /// <summary>
        /// This is a nullable DateTime, whereas DOB below is a plain string.
        /// </summary>
        public DateTime? DOS { get; set; }
        public Header Header { get; set; }
        public int? AppointmentTypeId { get; set; }
        public List<Attachment> Attachments { get; set; }
        public string PhotoNameList { get; set; }
        public bool IsEmergencyAddOn { get; set; }
        public int? ExternalDocumentTypeId { get; set; }
        public long? CreatedBy { get; set; }
        public long? Id { get; set; }
        public long? PracticeId { get; set; }
        public long? LocationId { get; set; }
        public long? ProviderId { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string DOB { get; set; }
        public string Description { get; set; }
        public string DisplayFileName { get; set; }
        public string PracticeName { get; set; }
        public string LocationName { get; set; }
        public string ProviderName { get; set; }
        public string ExternalDocumentTypeName { get; set; }

    }
}
