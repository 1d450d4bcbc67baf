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

        /// <summary>
        /// Asks a question with two answers.
        /// </summary>
        /// <returns>True when the user takes the first answer.</returns>
        /// <param name="message">Message.</param>
        /// <param name="title">Title.</param>
        /// <param name="yesText">The first answer's button text.</param>
        /// <param name="noText">The second answer's button text.</param>
        Task<bool> ShowConfirmAsync(string message, string title, string yesText, string noText);
    }
}
