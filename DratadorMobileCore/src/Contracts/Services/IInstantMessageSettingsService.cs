using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Instant message settings service.
    /// </summary>
    public interface IInstantMessageSettingsService
    {
        /// <summary>
        /// Gets the IM settings.
        /// </summary>
        /// <returns>The IM settings.</returns>
        /// <param name="MemberId">Member identifier.</param>
        Task<IMSettings> GetIMSettings(long MemberId);

        /// <summary>
        /// Saves the IM settings.
        /// </summary>
        /// <returns>The IM settings.</returns>
        /// <param name="Settings">Settings.</param>
        Task<IMSetting> SaveIMSettings(IMSetting Settings);

        /// <summary>
        /// Gets the chat group members.
        /// </summary>
        /// <returns>The chat group members.</returns>
        /// <param name="GroupId">Group identifier.</param>
        Task<List<ChatContact>> GetChatGroupMembers(int GroupId);

        /// <summary>
        /// Createes the or update chat group members.
        /// </summary>
        /// <returns>The or update chat group members.</returns>
        /// <param name="GroupInfo">Group info.</param>
        Task<ChatGroup> CreateOrUpdateChatGroupMembers(ChatGroup GroupInfo);

        /// <summary>
        /// Deletes the chat group member.
        /// </summary>
        /// <returns>The chat group member.</returns>
        /// <param name="GroupInfo">Group info.</param>
        Task<ChatGroupMember> DeleteChatGroupMember(ChatGroupMember GroupInfo);

        /// <summary>
        /// Deletes the chat group.
        /// </summary>
        /// <returns>The chat group.</returns>
        /// <param name="GroupInfo">Group info.</param>
        Task<ChatGroupMember> DeleteChatGroup(ChatGroupMember GroupInfo);

        /// <summary>
        /// Updates the chat group info.
        /// </summary>
        /// <returns>The chat group info.</returns>
        /// <param name="GroupInfo">Group info.</param>
        Task<ChatGroup> UpdateChatGroupInfo(ChatGroup GroupInfo);

        /// <summary>
        /// Posts the exit chat group.
        /// </summary>
        /// <returns>The exit chat group.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="GroupId">Group identifier.</param>
        Task<APIResponse> PostExitChatGroup(long MemberId, int GroupId);
    }
}
