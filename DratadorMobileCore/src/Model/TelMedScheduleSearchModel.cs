/*
 * Holds one page of schedule search results together with its PagerInfo and a Header.
 */
using System.Collections.Generic;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Model
{
    public class TelMedScheduleSearchModel
    {
        public List<TelMedScheduleDetails> ScheduleList { get; set; }
        public PagerInfo PagingInfo { get; set; }
        public Header Header { get; set; }

        /// <summary>
        /// ScheduleList starts as an empty list so callers can add rows at once, while PagingInfo
        /// and Header stay null until set.
        /// </summary>
        public TelMedScheduleSearchModel()
        {
            ScheduleList = new List<TelMedScheduleDetails>();
        }
    }
}
