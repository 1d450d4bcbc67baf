namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the TeleMedicine view model, registered by App against the view model.
    /// </summary>
    public interface ITeleMedicineViewModel
    {
    }
}
