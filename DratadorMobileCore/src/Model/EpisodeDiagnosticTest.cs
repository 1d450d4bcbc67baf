/*
 * Describes one diagnostic test entry: optional id, status and order date, a total count, body
 * part and side objects, a care team Member, report status, comments, name and test type.
 */
using Dratador.Mobile.Core.Model.Superbill;
using System;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeDiagnosticTest
    {
        public long? EpisodeDiagnosticTestId { get; set; }
        public int? StatusId { get; set; }
        public DateTime? DateOfOrder { get; set; }
        public int TotalCount { get; set; }
        public ChiefComplaintBodyPart BodyPart { get; set; }
        public ChiefComplaintBodyPartSide PartSide { get; set; }
        public Member CareTeamMember { get; set; }
        public string ReportStatus { get; set; }
        public string Comments { get; set; }
        public string EpisodeDiagnosticTestName { get; set; }
        public EpisodeDiagnosticTestType EpisodeDiagnosticTestType { get; set; }
    }
}
