namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the InstantMessageNewGroup view model, registered by App against the view model.
    /// </summary>
    public interface IInstantMessageNewGroupViewModel
    {
    }
}
