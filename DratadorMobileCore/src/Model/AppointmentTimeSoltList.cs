/*
 * Wraps a list of time slots in an APIResponse.
 */
using System.Collections.Generic;
namespace Dratador.Mobile.Core.Model
{
    public class AppointmentTimeSoltList : APIResponse
    { 
        public AppointmentTimeSoltList()
        {
            // Starting with an empty list means a new instance can be iterated without a null
            // check.
            AppointmentTimeSlots = new List<AppointmentTimeSolt>();
        }
        public List<AppointmentTimeSolt> AppointmentTimeSlots { get; set; }
    }
}
