/*
 * Groups planned appointments and specialist referrals for one superbill detail record, along with
 * its creator id.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SuperBillPlannedAppointments : APIResponse
    {
        /// <summary>
        /// Both lists start empty, so callers can add items directly.
        /// </summary>
        public SuperBillPlannedAppointments()
        {
            PlannedAppointments = new List<SuperBillPlannedAppointment>();
            SpecialistReferrals = new List<SpecialistReferrals>();
        }

        public long? SupBillDetailsId { get; set; }
        public long? CreatedBy { get; set; }
        public List<SuperBillPlannedAppointment> PlannedAppointments { get; set; }
        public List<SpecialistReferrals> SpecialistReferrals { get; set; }
    }
}
