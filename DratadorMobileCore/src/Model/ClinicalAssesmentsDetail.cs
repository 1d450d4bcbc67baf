/*
 * Describes one assessment entry: problem codes and names, treatment level, body part and side,
 * progress, provider, last and next appointment text, test type, pain scale, statuses, test ids
 * and dates, and days since reported.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class ClinicalAssesmentsDetail
    {
        public string ProblemCodes { get; set; }
        public string ProblemNames { get; set; }
        public DateTime? AppointmentCreatedDateTime { get; set; }
        public string TreatmentLevel { get; set; }
        public string BodyPart { get; set; }
        public string BodyPartSide { get; set; }
        public string Progress { get; set; }
        public string ProviderName { get; set; }
        /// <summary>
        /// Last and next appointments are strings, not DateTime values.
        /// </summary>
        public string LastAppt { get; set; }
        public string NextAppt { get; set; }
        public string Diagtesttype { get; set; }
        public string PainScale { get; set; }
        public string BodyPartStatus { get; set; }
        public string verificationstatus { get; set; }
        public string authorizationstatus { get; set; }
        public long? EpisodeDiagnosticTestid { get; set; }
        public DateTime? DateOrdered { get; set; }
        /// <summary>
        /// Plural string kept next to the single nullable EpisodeDiagnosticTestid above.
        /// </summary>
        public string EpisodeDiagnosticTestids { get; set; }
        public DateTime? StatusDate { get; set; }
        public int? DaysSinceReported { get; set; }
    }
}
