/*
 * Groups telemedicine schedule details under a header title; the list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GroupedTelemedicineScheduleList
    {
        public string HeaderTitle { get; set; }
        public List<TelMedScheduleDetails> telMedScheduleList { get; set; }
    }
}
