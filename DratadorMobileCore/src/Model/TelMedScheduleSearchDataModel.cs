/*
 * Filters for a schedule search: member, start and end dates kept as strings, patient search text,
 * page number, display mode and visit status ids.
 */
namespace Dratador.Mobile.Core.Model
{
    public class TelMedScheduleSearchDataModel
    {
        public long? MemberId { get; set; }
        public string AppointmentStartDate { get; set; }
        public string PatientSearchString { get; set; }
        public int Page { get; set; }
        public int? DisplayMode { get; set; }
        public string AppointmentEndDate { get; set; }
        public string VirtualVisitStatusIds { get; set; }
    }
}
