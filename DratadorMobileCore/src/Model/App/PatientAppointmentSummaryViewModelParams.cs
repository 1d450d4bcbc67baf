/*
 * Holds a past response wrapper, an episode appointment request and a pending request; each is
 * null until set.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class PatientAppointmentSummaryViewModelParams
    {
        public PastResponseWrapper pastResponseWrapper { get; set; }
        public EpisodeAppointmentRequest episodeAppointmentRequest { get; set; }
        public AppointmentPendingRequest appointmentPendingRequest { get; set; }
    }
}
