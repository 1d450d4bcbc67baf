using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Compose message service.
    /// </summary>
    public interface IComposeMessageService
    {
        /// <summary>
        /// Composes the mail.
        /// </summary>
        /// <returns>The mail.</returns>
        /// <param name="ComposeRequest">Compose request.</param>
        Task<Compose> ComposeMail(Compose ComposeRequest);
    }
}
