using System.Threading.Tasks;
namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Alert toaster service.
    /// </summary>
    public interface IAlertToasterService
    {
        /// <summary>
        /// Shows the toast.
        /// </summary>
        /// <returns>The toast.</returns>
        /// <param name="message">Message.</param>
        /// <param name="title">Title.</param>
        Task ShowToast(string message, string title);
    }
}
