using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Message centre service interface
    /// </summary>
    public interface IMessageCentreService
    {
        /// <summary>
        /// Gets the inbox.
        /// </summary>
        /// <returns>The inbox.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="SearchString">Search string.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<InboxResponse> GetInbox(string MemberId, string SearchString, string PageIndex);
        /// <summary>
        /// Gets the sent.
        /// </summary>
        /// <returns>The sent.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="SearchString">Search string.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<SentResponse> GetSent(string MemberId, string SearchString, string PageIndex);
        /// <summary>
        /// Gets the draft.
        /// </summary>
        /// <returns>The draft.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="SearchString">Search string.</param>
        /// <param name="Page">Page.</param>
        Task<DraftResponse> GetDraft(string MemberId, string SearchString, string Page);
    }
}
