namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the PatientAppointments view model, registered by App against the view model.
    /// </summary>
    public interface IPatientAppointmentsViewModel
    {
    }
}
