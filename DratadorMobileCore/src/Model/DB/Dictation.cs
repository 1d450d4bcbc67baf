/*
 * sqlite-net row for one locally stored dictation file, with ids, upload state, patient and visit
 * details and display data; every public property, IsSelected included, becomes a column.
 */
using System;
using SQLite;

namespace Dratador.Mobile.Core.Model.DB
{
    [Table("Dictation")]
    public class Dictation
    {
        /// <summary>
        /// Local key assigned by SQLite on insert; DictationId is a distinct nullable id.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int? DictationId { get; set; }
        public int? EpisodeId { get; set; }
        public int? EpisodeAppointmentRequestId { get; set; }
        public String AttachmentName { get; set; }
        public int? AttachmentSizeBytes { get; set; }
        public string AttachmentType { get; set; }
        public Int64? MemberId { get; set; }
        public int? StatusId { get; set; }
        public bool? UploadedToServer { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string DisplayFileName { set; get; }
        /// <summary>
        /// Unique index: inserting or updating to a FileName another row already has fails with a
        /// constraint error, though SQLite allows many null values.
        /// </summary>
        [Unique]
        public string FileName { set; get; }
        /// <summary>
        /// The same unique rule applies to PhysicalFileName, independently of FileName.
        /// </summary>
        [Unique]
        public string PhysicalFileName { set; get; }

        //Surgical Plan / ERx Details
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string PatientDOB { get; set; }
        /// <summary>
        /// DOS is a string here, whereas ExternalAttachmentDB stores it as a DateTime?.
        /// </summary>
        public String DOS { get; set; }
        public int? PracticeId { get; set; }
        public int? LocationId { get; set; }
        public Int64? ProviderId { get; set; }
        public int? AppointmentTypeId { get; set; }
        public string CPTCodeIds { get; set; }
        public String PhotoNameList { set; get; }
        //End Surgical Plan / ERx Details        
        public Int32? DictationTypeId { get; set; }
        public Boolean IsEmergencyAddOn { get; set; }
        public int? ExternalDocumentTypeId { get; set; }
        public String Description { set; get; }
        public string AppointmentProvider { get; set; }
        public Boolean IsSelected { get; set; }

    }
}
