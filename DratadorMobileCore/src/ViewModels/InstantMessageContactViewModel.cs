using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Instant messaging home: the member's chat contacts and groups; opens a chat, the contact
    /// search (add contact) and the call history.
    /// </summary>
    public class InstantMessageContactViewModel : BaseViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IInstantMessageService _instantMessageService;
        protected readonly IInstantMessageSettingsService _instantMessageSettingsService;
        private List<ChatContact> _chatUsers;

        public InstantMessageContactViewModel(IMvxMessenger messenger,
            IMvxNavigationService mvxNavigationService,
            IInstantMessageService instantMessageService,
            IInstantMessageSettingsService instantMessageSettingsService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _instantMessageService = instantMessageService;
            _instantMessageSettingsService = instantMessageSettingsService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            var chatContacts = await _instantMessageService.GetChatContacts(Convert.ToInt64(UserAccount.MemberId));
            chatContacts?.ForEach(c => c.LastChatDatetime = c.LastChatDatetime?.ToLocalTime());
            ChatUsers = chatContacts;
            // the expiry settings a chat's settings screen opens with
            DataStore.IMSettings = await _instantMessageSettingsService.GetIMSettings(Convert.ToInt64(UserAccount.MemberId));
        }

        /// <summary>
        /// The chat list; a chat window updates the contact's last message in it.
        /// </summary>
        public List<ChatContact> ChatUsers
        {
            get { return _chatUsers; }
            set { SetProperty(ref _chatUsers, value); }
        }

        public async Task NavigateToChat(ChatContact ChatUser)
        {
            await _mvxNavigationService.Navigate<InstantMessageViewModel, InstantMessageViewModelParams>(new InstantMessageViewModelParams
            {
                ChatHub = ChatHubClient.Instance,
                ChatUser = ChatUser,
                IMContactViewModel = this
            });
            ChatUser.UnreadMessageCount = 0;
        }

        public async Task NavigateToAddContact()
        {
            await _mvxNavigationService.Navigate<InstantMessageAddContactViewModel, InstantMessageContactViewModel>(this);
        }

        public async Task NavigateToCalls()
        {
            await _mvxNavigationService.Navigate<InstantMessageCallsViewModel, InstantMessageContactViewModel>(this);
        }
    }
}
