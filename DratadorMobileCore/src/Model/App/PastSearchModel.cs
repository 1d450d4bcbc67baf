/*
 * Search criteria for past appointments, held as strings for dates, patient text, type ids and
 * provider ids, plus an episode id.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class PastSearchModel
    {
        /// <summary>
        /// Every string starts empty rather than null; EpisodeId stays 0 until set.
        /// </summary>
        public PastSearchModel()
        {
            AppointmentStartDate = string.Empty;
            AppointmentEndDate = string.Empty;
            PatientSearchString = string.Empty;
            AppointmentTypeIds = string.Empty;
            ProviderIds = string.Empty;
        }
        public long EpisodeId { get; set; }
        public string AppointmentStartDate { get; set; }
        public string AppointmentEndDate { get; set; }
        public string PatientSearchString { get; set; }
        public string AppointmentTypeIds { get; set; }
        public string ProviderIds { get; set; }
    }
}
