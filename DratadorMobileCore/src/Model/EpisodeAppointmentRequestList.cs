/*
 * Wraps appointment requests; the empty constructor leaves AppointmentList null until assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeAppointmentRequestList : APIResponse
    {
        public EpisodeAppointmentRequestList()
        {
        }
        public List<EpisodeAppointmentRequest> AppointmentList { get; set; }
    }
}
