namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the Dictation view model, registered by App against the view model.
    /// </summary>
    public interface IDictationViewModel
    {
    }
}
