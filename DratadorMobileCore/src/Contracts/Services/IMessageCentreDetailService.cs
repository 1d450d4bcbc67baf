using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Message centre detail service.
    /// </summary>
    public interface IMessageCentreDetailService
    {
        /// <summary>
        /// Gets the message centre detail.
        /// </summary>
        /// <returns>The message centre detail.</returns>
        /// <param name="MessageId">Message identifier.</param>
        /// <param name="MemberId">Member identifier.</param>
        Task<MessageCentreDetailResponse> GetMessageCentreDetail(int MessageId,string MemberId);
    }
}
