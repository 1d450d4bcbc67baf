namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the PatientProfileHistory view model, registered by App against the view model.
    /// </summary>
    public interface IPatientProfileHistoryViewModel
    {
    }
}
