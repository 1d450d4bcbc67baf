namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the ExternalDictation view model, registered by App against the view model.
    /// </summary>
    public interface IExternalDictationViewModel
    {
    }
}
