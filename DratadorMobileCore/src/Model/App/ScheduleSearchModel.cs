/*
 * Schedule search criteria, with dates, location, patient text, dictation status and provider all
 * held as strings, plus a member id and a page number.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class ScheduleSearchModel
    {
        /// <summary>
        /// Strings start empty rather than null; MemberId and Page stay 0 until set.
        /// </summary>
        public ScheduleSearchModel()
        {
            AppointmentStartDate= string.Empty;
            AppointmentEndDate= string.Empty;
            LocationId = string.Empty;
            PatientSearchString = string.Empty;
            DictationStatusId = string.Empty;
            ProviderId = string.Empty;
        }
        public long MemberId { get; set; }
        public string AppointmentStartDate { get; set; }
        public string AppointmentEndDate { get; set; }
        public string LocationId { get; set; }
        public string PatientSearchString { get; set; }
        public string DictationStatusId { get; set; }
        public string ProviderId { get; set; }
        public Int32 Page { get; set; }
    }
}
