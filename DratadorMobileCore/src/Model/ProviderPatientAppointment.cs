namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// One upcoming or past appointment of a provider's patient.
    /// </summary>
    public class ProviderPatientAppointment
    {
        public System.DateTime? AppointmentDate { get; set; }
        public string AppointmentTime { get; set; }
        public string AppointmentType { get; set; }
        public string LocationName { get; set; }
        public string ProviderName { get; set; }
        public string ProviderPhoto { get; set; }
    }
}
