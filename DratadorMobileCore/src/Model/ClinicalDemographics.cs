/*
 * Holds patient demographics: id, full, first and last names, sex, DOB and DOA dates, case and
 * injury type, episode status, RefsourceMemberName, active days, work status and a compliance
 * number.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ClinicalDemographics : APIResponse
    {
        public long? PatientId { get; set; }
        public string PatientName { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string Sex { get; set; }
        public DateTime? DOB { get; set; }
        public DateTime? DOA { get; set; }
        public string LynxId { get; set; }
        public string CASETYPE { get; set; }
        public string InjuryType { get; set; }
        public string EpisodeStatus { get; set; }
        public string RefsourceMemberName { get; set; }
        public long? ActiveSinceDays { get; set; }
        public string WorkStatus { get; set; }
        /// <summary>
        /// A nullable long, so an absent compliance value stays null rather than 0.
        /// </summary>
        public long? Compliance { get; set; }
    }
}
