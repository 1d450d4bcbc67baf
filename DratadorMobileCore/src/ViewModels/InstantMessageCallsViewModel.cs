using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Instant messaging call history; from here the member calls back, goes to the chats or adds
    /// a contact. The contact list it was opened from goes on to the add contact screen, whose chats
    /// update that list.
    /// </summary>
    public class InstantMessageCallsViewModel : BaseViewModelT<InstantMessageContactViewModel>
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IInstantMessageService _instantMessageService;
        private List<CallHistory> _callHistory;
        private InstantMessageContactViewModel _contactViewModel;

        public InstantMessageCallsViewModel(IMvxMessenger messenger,
            IMvxNavigationService mvxNavigationService,
            IInstantMessageService instantMessageService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _instantMessageService = instantMessageService;
        }

        public override void Prepare(InstantMessageContactViewModel contactViewModel)
        {
            _contactViewModel = contactViewModel;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            CallHistory = await _instantMessageService.GetCallHistory(Convert.ToInt64(UserAccount.MemberId));
        }

        public List<CallHistory> CallHistory
        {
            get { return _callHistory; }
            set { SetProperty(ref _callHistory, value); }
        }

        public async Task NavigateToChat()
        {
            await _mvxNavigationService.Navigate<InstantMessageContactViewModel>();
        }

        public async Task NavigateToAddContact()
        {
            await _mvxNavigationService.Navigate<InstantMessageAddContactViewModel, InstantMessageContactViewModel>(_contactViewModel);
        }

        /// <summary>
        /// Calls the member (or group) of the history entry back through the chat hub.
        /// </summary>
        public async Task NavigateToVideoCall(CallHistory CallUser)
        {
            Constants.IsVideoChatActive = false;
            var isGroupChat = CallUser.GroupId.HasValue;
            await ChatHubClient.Instance.StartVideoChat(isGroupChat ? CallUser.GroupId.ToString() : CallUser.FriendId.ToString(), isGroupChat, CallUser.DisplayName);
        }
    }
}
