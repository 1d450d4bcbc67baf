/*
 * Time slots available in a provider's schedule, held as plain strings. The list starts empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderAvailableScheduleList
    {
        public ProviderAvailableScheduleList()
        {
            TimeSlots = new List<string>();
        }
        public List<string> TimeSlots { get; set; }
    }
}
