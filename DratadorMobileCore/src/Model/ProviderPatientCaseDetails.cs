/*
 * Case details for one episode: accident date and state, case number, attorney, several counts and
 * insurance entries. Derives from APIResponse.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientCaseDetails : APIResponse
    {
        public ProviderPatientCaseDetails()
        {
            // The insurance list starts empty, so a case without insurance shows an empty list
            // rather than null.
            ProviderPatientInsuranceList = new List<ProviderPatientInsurance>();
        }
        public long EpisodeId { get; set; }
        public DateTime? DOA { get; set; }
        public string CaseNumber { get; set; }
        public string AccidentState { get; set; }
        public string AttorneyName { get; set; }
        public string AttorneyContact { get; set; }
        /// <summary>
        /// The counts are nullable, so a count the response leaves out stays null rather than 0.
        /// </summary>
        public int? CompletedAppointmentsCount { get; set; }
        public int? AllAppointmentsCount { get; set; }
        public int? AssessmentsCount { get; set; }
        public int? DocumentsCount { get; set; }
        public int? ReferralsCounts { get; set; }
        public int? CareTeamCounts { get; set; }

        public List<ProviderPatientInsurance> ProviderPatientInsuranceList { get; set; }
    }
}
