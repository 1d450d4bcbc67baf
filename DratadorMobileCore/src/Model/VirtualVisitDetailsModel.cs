/*
 * Records a virtual visit event for an appointment: connected members as one string, status,
 * creator, event name and video session id.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class VirtualVisitDetailsModel : APIResponse
    {
        public Nullable<long> AppointmentId { get; set; }
        public string ConnectedMembers { get; set; }
        public Nullable<int> StatusId { get; set; }
        public Nullable<long> CreatedBy { get; set; }
        public string eventName { get; set; }
        public string SessionId { get; set; }
    }
}
