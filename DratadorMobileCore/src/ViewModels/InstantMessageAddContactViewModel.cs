/*
 * Builds the instant-message contact list, grouped under initial-letter headers, and lets the user
 * open a chat, start a new group, upload device contacts or filter contacts by name. Initialize
 * loads the contacts, validates the chat hub connection and hooks the hub's app-activation event,
 * so the list reloads in the background when the app becomes active again. Each time the view
 * appears, the subscription to IMContactSearch messages is renewed. Every search text received
 * reruns the name filter over ChatUsers into IMContactSearchedList. The navigation parameter is
 * kept only to be handed on to the chat screen.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class InstantMessageAddContactViewModel : BaseViewModelT<InstantMessageContactViewModel>, IInstantMessageAddContactViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IInstantMessageService _instantMessageService;
        protected readonly IInstantMessageSettingsService _instantMessageSettingsService;
        private readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        /// <summary>
        /// Passed on unchanged as IMContactViewModel when opening a chat.
        /// </summary>
        private InstantMessageContactViewModel _viewParameters;
        private ChatHubClient _chatHub = ChatHubClient.Instance;
        private MvxSubscriptionToken _IMContactMessageToken;
        private List<ChatContact> _chatUsers;
        private List<ChatContact> _chatUsersSource;
        public InstantMessageAddContactViewModel(IMvxMessenger messenger,
            IMvxNavigationService mvxNavigationService,
            IInstantMessageService instantMessageService,
            IConnectionService connectionService,
            IDialogService dialogService,
            IInstantMessageSettingsService instantMessageSettingsService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _instantMessageService = instantMessageService;
            _connectionService = connectionService;
            _dialogService = dialogService;
            _instantMessageSettingsService = instantMessageSettingsService;
        }

        private async Task PrepareChat(bool IsBackgroundProcess)
        {
            await GetChatContacts(IsBackgroundProcess);
            await _chatHub.ValidateConnection();
            // Removing the handler before adding it keeps a single subscription even if
            // PrepareChat runs more than once on this instance.
            _chatHub.appActivationChangedEvent -= _chatHub_appActivationChangedEvent;
            _chatHub.appActivationChangedEvent += _chatHub_appActivationChangedEvent;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await PrepareChat(false);
        }

        public override void Prepare(InstantMessageContactViewModel Parameters)
        {
            base.Prepare();
            try
            {
                base.Prepare(Parameters);
                _viewParameters = Parameters;
            }
            catch (Exception) { }
            
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ClearMessageSubcriptions();
            SubscribeToMessages();
        }

        private void _chatHub_appActivationChangedEvent(object sender, EventArgs e)
        {
            // Reloads on a thread-pool task as a background process, so the event handler returns
            // immediately.
            Task.Run(async () =>
            {
                await GetChatContacts(true);
            });
        }

        private List<GroupedIMContacts> _groupedIMContacts = new List<GroupedIMContacts>();
        public List<GroupedIMContacts> GroupedIMContacts
        {
            get { return _groupedIMContacts; }
            set { SetProperty(ref _groupedIMContacts, value); }
        }
        public async Task GetChatContacts(bool IsBackgroundProcess)
        {
            
            // Nothing loads unless a login account exists and a user name is set.
            if (UserAccount.LoginAccount != null && !string.IsNullOrEmpty(UserAccount.UserName))
            {
                List<GroupedIMContacts> updatedGroupedContactList = new List<GroupedIMContacts>();
                var chatContact = await _instantMessageService.GetChatContacts(Convert.ToInt64(UserAccount.MemberId), IsBackgroundProcess);
                // With no list from the service, the contacts shown stay as they were.
                if (chatContact == null)
                    return;
                // Chat times are converted to local time once, before the lists are assigned; a
                // null time stays null.
                chatContact.ForEach(c => c.LastChatDatetime = c.LastChatDatetime?.ToLocalTime());
                ChatUsers = chatContact;
                // ChatUsers and ChatUsersSource are set to the same list object.
                ChatUsersSource = chatContact;
                // Headers come from the first character of NameInitials, while members are picked
                // by a case-sensitive match on the first letter of FirstName: a contact with
                // initials "JD" and first name "John" is listed under "J", and a contact with no
                // first name is listed under no header.
                foreach (var GroupImList in ChatUsers.GroupBy(chatuser => chatuser.NameInitials[0]))
                {
                    var contactlist = ChatUsers.Where(c => !string.IsNullOrEmpty(c.FirstName) && c.FirstName.Substring(0, 1).Equals(GroupImList.Key.ToString())).ToList();
                    updatedGroupedContactList.Add(new GroupedIMContacts { HeaderName = GroupImList.Key.ToString(), ContactsList = contactlist });
                }


                // Headers are sorted by name before the grouped list replaces the old one in a
                // single assignment.
                GroupedIMContacts = updatedGroupedContactList.OrderBy(o => o.HeaderName).ToList();
            }

        }

        public List<ChatContact> ChatUsers
        {
            get { return _chatUsers; }
            set { SetProperty(ref _chatUsers, value); }
        }
        public List<ChatContact> ChatUsersSource
        {
            get { return _chatUsersSource; }
            set { SetProperty(ref _chatUsersSource, value); }
        }

        private IMvxCommand<ChatContact> _chatUserCommand;
        public virtual IMvxCommand<ChatContact> ChatUserCommand
        {
            get
            {
                _chatUserCommand = _chatUserCommand ?? new MvxCommand<ChatContact>(async (cUser) =>
                   {
                       await NavigateToChat(cUser);
                   });
                return _chatUserCommand;
            }
        }

        public async Task NavigateToChat(ChatContact ChatUser)
        {
            await _mvxNavigationService.Navigate<InstantMessageViewModel, InstantMessageViewModelParams>(new InstantMessageViewModelParams
            {
                ChatUser = ChatUser, IMContactViewModel = _viewParameters
            });
            // Unread counts are cleared only after navigation completes, for every contact sharing
            // that member id.
            ChatUsers.Where(c => c.MemberId.Equals(ChatUser.MemberId)).ToList().ForEach(u =>
            {
                u.UnreadMessageCount = 0;
            });
        }

        public async Task NavigateToCreatingNewGroup()
        {
            if (await _connectionService.CheckOnline())
            {
                // An empty parameter object starts a group with no existing members.
                await _mvxNavigationService.Navigate<InstantMessageNewGroupViewModel, InstantMessageNewGroupViewModelParams>
                (new InstantMessageNewGroupViewModelParams { });
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please check the Internet Connectivity", "No", "Yes");
            }

        }
        public async Task PostDeviceContacts(List<string> contactList)
        {
            ContactList contacts = new ContactList { memberId = Convert.ToInt64(Utility.UserAccount.MemberId), contacts = contactList };

            // The server's friends list replaces ChatUsers; GroupedIMContacts is not rebuilt from
            // it.
            FriendsList = await _instantMessageService.PostDeviceContact(contacts);
            ChatUsers = FriendsList.FriendsList;
        }
        private Friends _friendsList;
        public Friends FriendsList
        {
            get { return _friendsList; }
            set { SetProperty(ref _friendsList, value); }
        }

        #region IMContact Search
        public void ClearMessageSubcriptions()
        {
            // Unsubscribes the token from the last appearance so repeated appearances do not stack
            // subscriptions.
            if (_IMContactMessageToken != null) Messenger.Unsubscribe<IMContactSearch>(_IMContactMessageToken);
        }
        protected void SubscribeToMessages()
        {
            _IMContactMessageToken = Messenger.Subscribe<IMContactSearch>(OnIMProviderSerachMessage);
        }
        private void OnIMProviderSerachMessage(IMContactSearch message)
        {
            // Each search message sets the property, whose setter performs the filtering.
            ContactNameSearch = message.UsernameSearch;
        }

        private string _contactNameSearch = "";
        public string ContactNameSearch
        {
            get
            {
                return _contactNameSearch;
            }
            set
            {
                // The filter reruns on every assignment, even when the text is unchanged.
                SetProperty(ref _contactNameSearch, value);
                IMSearchContacts();
            }
        }

        

        private void IMSearchContacts()
        {
            // With no contacts loaded yet, the previous search result is left as it is.
            if (ChatUsers != null)
            {
                // A blank or whitespace search keeps every contact; otherwise matching is a
                // trimmed, case-insensitive substring test on DisplayName, so "  an " matches
                // "Ann" and "Dan".
                var SearchedImContactList = ChatUsers.Where(s => String.IsNullOrEmpty(ContactNameSearch.Trim()) || s.DisplayName.ToLower().Contains(ContactNameSearch.Trim().ToLower())).ToList();
                IMContactSearchedList = SearchedImContactList;
            }
        }

        private List<ChatContact> _imContactSearchedList;
        public List<ChatContact> IMContactSearchedList
        {
            get { return _imContactSearchedList; }
            set { SetProperty(ref _imContactSearchedList, value); }
        }



        #endregion


    }
}
