/*
 * Appointment counts for a provider, one per category plus an other count, with a Header status
 * block. Every count is nullable, so a missing count stays null instead of reading as zero.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAppointmentsCount
    {
        public int? IECount { get; set; }
        public int? FUPCount { get; set; }
        public int? ProceduresCount { get; set; }
        public int? DepositionsCount { get; set; }
        public int? NarrativesCount { get; set; }
        public int? AssessmentsCount { get; set; }
        public int? ClaimsCount { get; set; }
        public int? DictationsCount { get; set; }
        public int? ReportsCount { get; set; }
        public int? OtherAppointmentCount { get; set; }

        public Header header { get; set; }
    }
}
