/*
 * Patient search results for quick appointments.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// A page of QuickAppointmentPatient entries with PagerInfo, deriving from APIResponse. Each
    /// entry holds patient and episode ids, name parts, sex, birth date as text, case type details,
    /// accident date, and account and case numbers. The list starts empty, but PagingInfo starts
    /// null.
    /// </summary>
    public class QuickAppointmentPatientList : APIResponse
    {
        public QuickAppointmentPatientList()
        {
            PatientList = new List<QuickAppointmentPatient>();
        }
        public List<QuickAppointmentPatient> PatientList { get; set; }
        public PagerInfo PagingInfo { get; set; }
    }

    /// <summary>
    /// One patient entry in a search page, with patient and episode ids.
    /// </summary>
    public class QuickAppointmentPatient
    {
        public long? PatientId { get; set; }
        public long? EpisodeId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Sex { get; set; }
        public string DOB { get; set; }
        /// <summary>
        /// Given next to the name parts. Nothing here builds it from them.
        /// </summary>
        public string FullName { get; set; }
        public string CaseType { get; set; }
        public int? CaseTypeId { get; set; }
        public int? CaseTypeStateId { get; set; }
        public DateTime? DOA { get; set; }
        public string AccountNumber { get; set; }
        public string CaseNumber { get; set; }
    }
}
