using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Interface of menu view model
    /// </summary>
    public interface IMenuViewModel
    {
        /// <summary>
        /// Method called when an entry is selected
        /// </summary>
        /// <param name="item">Selected menu entry</param>
        void OnMenuEntrySelect(MenuItem item);
    }
}
