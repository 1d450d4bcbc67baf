using System.Threading.Tasks;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Dialog service.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows the alert async.
        /// </summary>
        /// <returns>The alert async.</returns>
        /// <param name="message">Message.</param>
        /// <param name="title">Title.</param>
        /// <param name="buttonText">Button text.</param>
        Task ShowAlertAsync(string message, string title, string buttonText);
    }
}
