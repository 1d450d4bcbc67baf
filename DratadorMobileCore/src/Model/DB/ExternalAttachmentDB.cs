/*
 * sqlite-net row for an external attachment, tracking upload state, patient and visit details and
 * file names in the ExternalAttachmentDB table.
 */
using System;
using SQLite;

namespace Dratador.Mobile.Core.Model.DB
{
    [Table("ExternalAttachmentDB")]
    public class ExternalAttachmentDB
    {
        /// <summary>
        /// Assigned by SQLite on insert; ExternalAttachmentId is a separate nullable id.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int? ExternalAttachmentId { get; set; }
        public Int64? MemberId { get; set; }
        public int? StatusId { get; set; }
        public bool? UploadedToServer { get; set; }
        public DateTime? CreatedDate { get; set; }

        //Surgical Plan / ERx Details
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string PatientDOB { get; set; }
        /// <summary>
        /// DOS is a nullable DateTime column here, not a string as in Dictation.
        /// </summary>
        public DateTime? DOS { get; set; }
        public int? PracticeId { get; set; }
        public int? LocationId { get; set; }
        public Int64? ProviderId { get; set; }
        public int? AppointmentTypeId { get; set; }
        public String PhotoNameList { set; get; }
        //End Surgical Plan / ERx Details        
        public Boolean IsEmergencyAddOn { get; set; }
        public int? ExternalDocumentTypeId { get; set; }

        /// <summary>
        /// Unique index: a second row with the same non-null FileName fails on insert or update.
        /// </summary>
        [Unique]
        public String FileName { set; get; }
        public String DisplayFileName { set; get; }
        public String Description { set; get; }
        public string ExternalDocumentTypeName { get; set; }



    }
}
