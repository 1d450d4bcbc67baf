/*
 * Reads and saves a member's IM settings and manages chat groups: listing members, creating or
 * updating a group, removing a member or a group, and leaving a group. Reads format ids into
 * MobileServices.InstantMessageServices templates. Writes serialize a model to JSON and post it.
 * Every call awaits the injected IRESTService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Newtonsoft.Json;

namespace Dratador.Mobile.Core.Services.API
{
    public class InstantMessageSettingsService : IInstantMessageSettingsService
    {
        protected readonly IRESTService _restService;

        public InstantMessageSettingsService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }

        public async Task<IMSettings> GetIMSettings(long MemberId)
        {
            return await _restService.GetData<IMSettings>(string.Format(MobileServices.InstantMessageServices.InstantMessageSettings,MemberId));
        }

        /// <summary>
        /// Takes a single IMSetting, while GetIMSettings returns an IMSettings, and posts it to the
        /// validity settings endpoint.
        /// </summary>
        public async Task<IMSetting> SaveIMSettings(IMSetting Settings)
        {
            string requestString = JsonConvert.SerializeObject(Settings);
            return await _restService.PostData<IMSetting>(MobileServices.InstantMessageServices.SaveIMValiditySettings, requestString);
        }

        public async Task<List<ChatContact>> GetChatGroupMembers(int GroupId)
        {
            return await _restService.GetData<List<ChatContact>>(string.Format(MobileServices.InstantMessageServices.GetChatGroupMembers, GroupId));
        }

        public async Task<ChatGroup> CreateOrUpdateChatGroupMembers(ChatGroup GroupInfo)
        {
            string requestString = JsonConvert.SerializeObject(GroupInfo);
            return await _restService.PostData<ChatGroup>(MobileServices.InstantMessageServices.CreateOrUpdateChatGroupMembers, requestString);
        }

        /// <summary>
        /// Both delete calls send a ChatGroupMember body. DeleteChatGroup uses that same type and
        /// differs only in its endpoint.
        /// </summary>
        public async Task<ChatGroupMember> DeleteChatGroupMember(ChatGroupMember GroupInfo)
        {
            string requestString = JsonConvert.SerializeObject(GroupInfo);
            return await _restService.PostData<ChatGroupMember>(MobileServices.InstantMessageServices.DeleteChatGroupMember, requestString);
        }

        public async Task<ChatGroupMember> DeleteChatGroup(ChatGroupMember GroupInfo)
        {
            string requestString = JsonConvert.SerializeObject(GroupInfo);
            return await _restService.PostData<ChatGroupMember>(MobileServices.InstantMessageServices.DeleteChatGroup, requestString);
        }

        public async Task<ChatGroup> UpdateChatGroupInfo(ChatGroup GroupInfo)
        {
            string requestString = JsonConvert.SerializeObject(GroupInfo);
            return await _restService.PostData<ChatGroup>(MobileServices.InstantMessageServices.UpdateChatGroupInfo, requestString);
        }
        public async Task<APIResponse> PostExitChatGroup(long MemberId, int GroupId)
        {
            // Only MemberId and GroupId are set. Every other property keeps its default value and
            // is serialized with it.
            var requestParams = new ChatGroupMember { MemberId = MemberId, GroupId = GroupId };
            string requestString = JsonConvert.SerializeObject(requestParams);
            // The trailing false and true match the extra arguments that PostDeviceContact passes.
            return await _restService.PostData<APIResponse>(MobileServices.InstantMessageServices.ExitGroupChatMember, requestString, false, true);
        }
    }
}
