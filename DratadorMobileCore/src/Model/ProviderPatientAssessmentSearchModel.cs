/*
 * Query for one page of assessments, filtered by member, episode, appointment date string, body
 * part and side, with page size and number.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAssessmentSearchModel
    {
        public long MemberId { get; set; }
        public long EpisodeId { get; set; }
        public string AppointmentDate { get; set; }
        public long BodyPartId { get; set; }
        public long BodyPartSideId { get; set; }
        public int ItemsPerPage { get; set; }
        public int Page { get; set; }
    }
}
