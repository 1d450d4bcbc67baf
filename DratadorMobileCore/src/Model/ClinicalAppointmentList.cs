/*
 * Wraps ClinicalAppointment items in a list initialised empty, alongside a Header that stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ClinicalAppointmentList : APIResponse
    {
        public ClinicalAppointmentList()
        {
            this.ClinicalAppointments = new List<ClinicalAppointment>();
        }
        public List<ClinicalAppointment> ClinicalAppointments { get; set; }
        public Header header { get; set; }
    }
}
