/*
 * One planned appointment entry: type id, appointments per week and number of weeks, all nullable.
 */
namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SuperBillPlannedAppointment : APIResponse
    {
        public int? AppointmentTypeId { get; set; }
        public long? NumberOfAppointmentsPerWeek { get; set; }
        public int? NumberOfWeeks { get; set; }
    }
}
