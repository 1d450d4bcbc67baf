/*
 * Pairs a header name with two independent lists, schedules and provider patients. No constructor
 * creates them, so both start null.
 */
using Dratador.Mobile.Core.ViewModels;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GroupedSchedules
    {
        public string HeaderName { get; set; }
        public List<ScheduleResponseWrapper> Schedules { get; set; }
        public List<ProviderPatient> providerPatient { get; set; }

    }
}
