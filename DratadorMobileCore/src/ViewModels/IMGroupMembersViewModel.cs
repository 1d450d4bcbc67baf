/*
 * Shows and edits one chat group. Prepare copies the group name and id from the navigation
 * parameter, and Initialize then uses that stored parameter to load the member list from the
 * settings service. Removing a member, renaming, deleting and leaving the group each send a
 * request stamped with the current user's member id. Removing, renaming and leaving change local
 * state or navigate only after the response reports success. ChatGroupInfo is the editable copy of
 * the group details, while ChatGroupName is what the view shows and is replaced only after a
 * rename succeeds.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.ViewModels
{
    public class IMGroupMembersViewModel : BaseViewModelT<IMGroupMembersViewModelParams>
    {
        /// <summary>
        /// Set in Prepare and read by every later call, so Prepare must run before Initialize or
        /// any action.
        /// </summary>
        private IMGroupMembersViewModelParams _viewParams;
        private readonly IInstantMessageSettingsService _instantMessageSettingsService;
        protected readonly IMvxNavigationService _mvxNavigationService;

        private string _chatGroupName;
        public string ChatGroupName
        {
            get { return _chatGroupName; }
            set { SetProperty(ref _chatGroupName, value); }
        }
        
        private List<ChatContact> _groupMembers;
        private ChatGroup _chatGroupInfo = new ChatGroup();

        public IMGroupMembersViewModel(IMvxMessenger messenger, 
            IInstantMessageSettingsService instantMessageSettingsService, 
            IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _instantMessageSettingsService = instantMessageSettingsService;
            _mvxNavigationService = mvxNavigationService;
        }
        public override void Prepare(IMGroupMembersViewModelParams parameter)
        {
            base.Prepare(parameter);
            _viewParams = parameter;
            ChatGroupName = parameter.ChatGroupName;
            ChatGroupInfo.GroupName = parameter.ChatGroupName;
            ChatGroupInfo.GroupId = parameter.ChatGroupId;
    }
        public override void Start()
        {
            base.Start();
        }
        public ChatGroup ChatGroupInfo
        {
            get { return _chatGroupInfo; }
            set { SetProperty(ref _chatGroupInfo, value); }

        }
        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            GroupMembers = await _instantMessageSettingsService.GetChatGroupMembers(_viewParams.ChatGroupId);
        }

        public List<ChatContact> GroupMembers
        {
            get { return _groupMembers; }
            set { SetProperty(ref _groupMembers, value); }
        }
        /// <summary>
        /// Opens the new-group screen for this group, turning each member's FriendId into a
        /// ChatGroupMember so the next screen knows who is already in; with no members loaded it
        /// passes an empty list.
        /// </summary>
        public async Task NavigateToCreatingNewGroup()
        {
            await _mvxNavigationService.Navigate<InstantMessageNewGroupViewModel, InstantMessageNewGroupViewModelParams>
                (
                new InstantMessageNewGroupViewModelParams
                {
                    GroupId = _viewParams.ChatGroupId,
                    GroupName = _viewParams.ChatGroupName,
                    ExistingMembers = GroupMembers == null ? new List<ChatGroupMember>() : GroupMembers.Select(m => new ChatGroupMember { GroupId = _viewParams.ChatGroupId, MemberId = m.FriendId }).ToList()
                });
        }

        public async Task DeleteGroupMember(long MemberId)
        {
            var chatMemberData = await _instantMessageSettingsService.DeleteChatGroupMember(new ChatGroupMember { GroupId = _viewParams.ChatGroupId, MemberId = MemberId, ModifiedBy = Convert.ToInt64(UserAccount.MemberId)});
            // Only a response whose header status equals HttpStatusCodes.Success removes the
            // member locally; a null response or header leaves the list untouched.
            if(chatMemberData != null && chatMemberData.Header != null && chatMemberData.Header.StatusCode == (int)HttpStatusCodes.Success)
            {
                // The list is changed in place, so SetProperty would not fire;
                // RaisePropertyChanged tells the view to refresh. First throws if no member has
                // that FriendId.
                GroupMembers.Remove(GroupMembers.Where(g => g.FriendId.Equals(MemberId)).First());
                RaisePropertyChanged(() => GroupMembers);
            }
            
        }
        public async Task DeleteGroup()
        {
            // The service response is not inspected, and no navigation follows.
            await _instantMessageSettingsService.DeleteChatGroup(new ChatGroupMember { GroupId = _viewParams.ChatGroupId, ModifiedBy = Convert.ToInt64(UserAccount.MemberId) });
        }

        public async Task NavigateToIMContactViewModel()
        {
            await _mvxNavigationService.Navigate<InstantMessageContactViewModel>();
        }
        public async Task<bool> UpdateChatGroupInfo()
        {
            // A name that is empty or only spaces, such as "   ", returns false without calling
            // the service.
            if (string.IsNullOrEmpty(ChatGroupInfo.GroupName.Trim()))
            {
                return false;
            }
            // The current user is recorded as both owner and modifier before the update is sent.
            ChatGroupInfo.GroupOwner = ChatGroupInfo.ModifiedBy = Convert.ToInt64(UserAccount.MemberId);
            ChatGroupInfo.GroupId = _viewParams.ChatGroupId;
            var chatGroupData = await _instantMessageSettingsService.UpdateChatGroupInfo(ChatGroupInfo);
            if (chatGroupData != null && chatGroupData.Header != null && chatGroupData.Header.StatusCode == (int)HttpStatusCodes.Success)
            {
                // The displayed name follows the edited one only after the server accepts it.
                ChatGroupName = ChatGroupInfo.GroupName;
                return true;
            }
            return false;
        }
        public async Task ExitChatGroup()
        {
            var chatResponse = await _instantMessageSettingsService.PostExitChatGroup(Convert.ToInt32(UserAccount.MemberId), _viewParams.ChatGroupId);
            if (chatResponse.Header != null)
            {
                // Leaving returns to the contact list only when the status code is exactly 200;
                // any other status stays on this screen.
                if (chatResponse.Header.StatusCode.Equals(200))
                {
                    await _mvxNavigationService.Navigate<InstantMessageContactViewModel>();
                }
            }
        }



    }
}
