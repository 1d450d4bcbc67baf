/*
 * Collects claim search filters: member id, date range, location, patient text, status ids,
 * provider and page number.
 */
namespace Dratador.Mobile.Core.Model
{
    public class BillingClaimsSearch
    {
        public long LoggedInMemberId { get; set; }
        /// <summary>
        /// Dates are strings, so their format is set by whoever fills them in.
        /// </summary>
        public string AppointmentStartDate { get; set; }
        public string AppointmentEndDate { get; set; }
        public string LocationId { get; set; }
        public string PatientSearchString { get; set; }
        public string ClaimStatusIds { get; set; }
        public string ProviderId { get; set; }

        public int Page { get; set; }
   }
}
