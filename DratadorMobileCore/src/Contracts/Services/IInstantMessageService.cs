using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Instant message service.
    /// </summary>
    public interface IInstantMessageService
    {
        /// <summary>
        /// Gets the SignalR hub connection info.
        /// </summary>
        /// <returns>The SignalR hub connection info.</returns>
        Task<SignalRHubConnectionInfo> GetSignalRHubConnectionInfo();

        /// <summary>
        /// Gets the chat contacts.
        /// </summary>
        /// <returns>The chat contacts.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="IsBackgroupdProcess">If set to <c>true</c> is backgroupd process.</param>
        Task<List<ChatContact>> GetChatContacts(long MemberId, bool IsBackgroupdProcess = false);

        /// <summary>
        /// Gets the call history.
        /// </summary>
        /// <returns>The call history.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="IsBackgroupdProcess">If set to <c>true</c> is backgroupd process.</param>
        Task<List<CallHistory>> GetCallHistory(long MemberId, bool IsBackgroupdProcess = false);

        /// <summary>
        /// Posts the device contact.
        /// </summary>
        /// <returns>The device contact.</returns>
        /// <param name="contactList">Contact list.</param>
        Task<Friends> PostDeviceContact(ContactList contactList);

        /// <summary>
        /// Gets the friends chat contact list.
        /// </summary>
        /// <returns>The friends chat contact list.</returns>
        /// <param name="MemberId">Member identifier.</param>
        Task<Friends> GetFriendsChatContactList(long MemberId);

        /// <summary>
        /// Determines whether this instance is user account exsists.
        /// </summary>
        /// <returns><c>true</c> if this instance is user account exsists; otherwise, <c>false</c>.</returns>
        /// <param name="MemberId">Member identifier.</param>
        Task<APIResponse> IsUserAccountExsists(long MemberId);
    }
}
