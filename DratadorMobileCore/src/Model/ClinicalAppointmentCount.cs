/*
 * Tallies appointments per type as total and completed counts, plus a list type that starts empty
 * and carries a Header.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ClinicalAppointmentCount
    {
        public string AppointmentType { get; set; }
        public int AppointmentCount { get; set; }
        /// <summary>
        /// Nothing here keeps this count at or below AppointmentCount.
        /// </summary>
        public int AppointmentCompletedCount { get; set; }
    }

    public class ClinicalAppointmentCountList
    {
        public ClinicalAppointmentCountList()
        {
            this.ClinicalAppointmentCounts = new List<ClinicalAppointmentCount>();
        }
        public List<ClinicalAppointmentCount> ClinicalAppointmentCounts { get; set; }
        public Header header { get; set; }
    }
}
