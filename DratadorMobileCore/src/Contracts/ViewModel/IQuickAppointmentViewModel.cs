namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the QuickAppointment view model, registered by App against the view model.
    /// </summary>
    public interface IQuickAppointmentViewModel
    {
    }
}
