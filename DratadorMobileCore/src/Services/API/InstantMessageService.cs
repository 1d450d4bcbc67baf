/*
 * Reads a member's chat contacts, call history, friends and account existence, and posts device
 * contacts, all through the injected IRESTService. The GET calls format the member id into a
 * MobileServices.InstantMessageServices template. The one POST serializes its argument to JSON
 * first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    public class InstantMessageService : IInstantMessageService
    {
        protected readonly IRESTService _restService;

        public InstantMessageService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }

        public async Task<List<ChatContact>> GetChatContacts(long MemberId, bool IsBackgroupdProcess = false)
        {
            // IsBackgroupdProcess is passed unchanged as GetData's second argument and defaults to
            // false. GetCallHistory forwards it the same way.
            return await _restService.GetData<List<ChatContact>>(string.Format(MobileServices.InstantMessageServices.GetChatContacts, MemberId), IsBackgroupdProcess);
        }

        public async Task<SignalRHubConnectionInfo> GetSignalRHubConnectionInfo()
        {
            // The template is passed as it is, without string.Format, since this call takes no
            // arguments.
            return await _restService.GetData<SignalRHubConnectionInfo>(MobileServices.InstantMessageServices.GetSignalRHubConnectionInfo);
        }

        public async Task<List<CallHistory>> GetCallHistory(long MemberId, bool IsBackgroupdProcess = false)
        {
            return await _restService.GetData<List<CallHistory>>(string.Format(MobileServices.InstantMessageServices.GetCallHistory, MemberId), IsBackgroupdProcess);
        }

        public async Task<Friends> PostDeviceContact(ContactList contactList)
        {
            string requestString = Newtonsoft.Json.JsonConvert.SerializeObject(contactList);
            // Passes false and true as extra positional arguments to PostData, the same pair that
            // PostExitChatGroup passes.
            return await _restService.PostData<Friends>(MobileServices.InstantMessageServices.PostDeviceContact, requestString, false, true);
        }

        public async Task<Friends> GetFriendsChatContactList(long MemberId)
        {
            return await _restService.GetData<Friends>(string.Format(MobileServices.InstantMessageServices.GetFriendsChatContactList, MemberId));
        }

        public async Task<APIResponse> IsUserAccountExsists(long MemberId)
        {
            return await _restService.GetData<APIResponse>(string.Format(MobileServices.InstantMessageServices.IsUserAccountExsists, MemberId));
        }
    }
}
