/*
 * Builds the contact list for creating or editing an instant-message group, and saves that group.
 * Prepare copies the navigation parameters and seeds ChatGroupInfo with the group name and id.
 * Initialize then loads contacts, drops inactive entries, group entries and existing members, and
 * files the rest under letter headers. Each IMContactSearch message sets ContactNameSearch, which
 * refilters ChatUsers into IMContactSearchedList. SaveChatGroupInfo sends ChatGroupInfo to the
 * settings service and, on success, opens the group's member list or the contact list.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using static System.Convert;

#endregion

namespace Dratador.Mobile.Core.ViewModels
{
    public class InstantMessageNewGroupViewModel :
        BaseViewModelT<InstantMessageNewGroupViewModelParams>,
        IInstantMessageNewGroupViewModel
    {
        protected readonly IInstantMessageService _instantMessageService;

        protected readonly IInstantMessageSettingsService _instantMessageSettingsService;

        /// <summary>
        /// Set in Prepare and read through Parameters by GetChatContacts, which runs later from
        /// Initialize.
        /// </summary>
        private InstantMessageNewGroupViewModelParams _parameters;
        protected readonly IMvxNavigationService _mvxNavigationService;
        /// <summary>
        /// Starts as an empty list, so a bound view has something to show before GetChatContacts
        /// replaces it.
        /// </summary>
        private List<GroupedIMContacts> _groupedIMContacts = new List<GroupedIMContacts>();
        /// <summary>
        /// Kept so ViewAppeared can drop the previous subscription before adding a new one; without
        /// it, each appearance would add another handler.
        /// </summary>
        private MvxSubscriptionToken _IMContactMessageToken;

        public InstantMessageNewGroupViewModel(
            IMvxMessenger messenger,
            IInstantMessageService instantMessageService,
            IInstantMessageSettingsService instantMessageSettingsService,
            IMvxNavigationService mvxNavigationService
        ) : base(messenger)
        {
            _instantMessageService = instantMessageService;
            _instantMessageSettingsService = instantMessageSettingsService;
            _mvxNavigationService = mvxNavigationService;
        }

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so Parameters and ChatGroupInfo.GroupId are
        /// already set when contacts load here.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await GetChatContacts();
        }

        public override void Prepare(InstantMessageNewGroupViewModelParams parameter)
        {
            base.Prepare(parameter);
            _parameters = parameter;
            // The ChatGroupName setter also writes ChatGroupInfo.GroupName, so the name and the id
            // below both end up in the object that SaveChatGroupInfo sends.
            ChatGroupName = parameter.GroupName;
            ChatGroupInfo.GroupId = parameter.GroupId;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Unsubscribing first leaves one search subscription however many times the view
            // appears.
            ClearMessageSubcriptions();
            SubscribeToMessages();
        }

        #region

        private async Task GetChatContacts()
        {
            var updatedGroupedContactList = new List<GroupedIMContacts>();
            List<ChatContact> list;
            // A login account that has a user name gets the full contact list; otherwise only the
            // friends list is fetched.
            if (UserAccount.LoginAccount != null && !string.IsNullOrEmpty(UserAccount.UserName))
                list = await _instantMessageService
                    .GetChatContacts(ToInt64(UserAccount.MemberId), true);
            else
                list = (await _instantMessageService
                    .GetFriendsChatContactList(ToInt64(UserAccount.MemberId))).FriendsList;

            // Contacts already in the group are matched by FriendId against the members' MemberId:
            // with existing member ids 5 and 9, contacts with FriendId 5 or 9 are dropped.
            if (list != null && Parameters.ExistingMembers != null && Parameters.ExistingMembers.Count > 0)
            {
                var existingContacts = Parameters.ExistingMembers == null
                    ? new List<long?>()
                    : Parameters.ExistingMembers.Select(m => m.MemberId).ToList();
                list.RemoveAll(c => existingContacts.Contains(c.FriendId));
                list.RemoveAll(c => c.isactive.Equals(false));
                list.RemoveAll(c =>
                    c.GroupId.HasValue && c.GroupId.Value != 0); //remove group from the list.
            }

            // Entries with isactive false, or with a GroupId other than 0, are removed. A null
            // list leaves the previous ChatUsers in place.
            if (list != null)
            {
                list.RemoveAll(c => c.isactive.Equals(false));
                list.RemoveAll(c =>
                    c.GroupId.HasValue && c.GroupId.Value != 0); //remove group from the list.
                ChatUsers = list;
            }

            // Headers come from the first character of NameInitials. Each header's members are
            // then picked again by the first character of FirstName, with a case-sensitive match.
            // For example, a contact with initials "JS" and FirstName "John" lands under "J",
            // while contacts with an empty FirstName are left out of every header.
            foreach (var GroupImList in (ChatUsers ?? new List<ChatContact>()).GroupBy(chatuser => chatuser.NameInitials[0]))
            {
                var members = ChatUsers
                    .Where(c => !string.IsNullOrEmpty(c.FirstName) &&
                                c.FirstName.Substring(0, 1)
                                    .Equals(GroupImList.Key.ToString())).ToList();
                updatedGroupedContactList.Add(new GroupedIMContacts
                {
                    HeaderName = GroupImList.Key.ToString(),
                    ContactsList = members
                });
            }

            // Headers are sorted as strings, so "A" comes before "B".
            var orderedList = updatedGroupedContactList.OrderBy(o => o.HeaderName).ToList();

            GroupedIMContacts = orderedList;
        }

        #endregion

        #region ManageGroup

        /// <summary>
        /// Returns false without calling the service when the name is blank. Returns true only when
        /// the response header carries the success status.
        /// </summary>
        public async Task<bool> SaveChatGroupInfo()
        {
            if (string.IsNullOrWhiteSpace(ChatGroupInfo.GroupName))
                return false;

            // The current member is recorded as both owner and last modifier.
            ChatGroupInfo.GroupOwner = ChatGroupInfo.ModifiedBy =
                Convert.ToInt64(UserAccount.MemberId);
            var response =
                await _instantMessageSettingsService.CreateOrUpdateChatGroupMembers(ChatGroupInfo);
            if (response != null && response.Header != null && response.Header.StatusCode == (int)HttpStatusCodes.Success)
            {
                // A group id set in Prepare leads to that group's member list, using the id from
                // the response. A null id, meaning a new group, returns to the contact list.
                if (ChatGroupInfo.GroupId != null)
                    await _mvxNavigationService
                        .Navigate<IMGroupMembersViewModel, IMGroupMembersViewModelParams>(
                            new IMGroupMembersViewModelParams
                            {
                                ChatGroupId = response.GroupId.Value,
                                ChatGroupName = ChatGroupName
                            });
                else
                    await _mvxNavigationService
                        .Navigate<InstantMessageContactViewModel>();

                return true;
            }

            return false;
        }

        public async Task NavigateToIMContactViewModel()
        {
            await _mvxNavigationService
                .Navigate<InstantMessageContactViewModel>();
        }

        private List<ChatContact> _chatUsers;
        private ChatGroup _chatGroupInfo = new ChatGroup();
        private string _chatGroupName;

        #endregion

        #region properties

        public List<GroupedIMContacts> GroupedIMContacts
        {
            get => _groupedIMContacts;
            set => SetProperty(ref _groupedIMContacts, value);
        }

        public List<ChatContact> ChatUsers
        {
            get => _chatUsers;
            set => SetProperty(ref _chatUsers, value);
        }

        public ChatGroup ChatGroupInfo
        {
            get => _chatGroupInfo;
            set => SetProperty(ref _chatGroupInfo, value);
        }

        public string ChatGroupName
        {
            get => _chatGroupName;
            set
            {
                SetProperty(ref _chatGroupName, value);
                _chatGroupInfo.GroupName = value;
            }
        }

        public InstantMessageNewGroupViewModelParams Parameters
        {
            get => _parameters;
            set => _parameters = value;
        }

        /// <summary>
        /// Does nothing when no subscription token is held yet.
        /// </summary>
        public void ClearMessageSubcriptions()
        {
            if (_IMContactMessageToken != null) Messenger.Unsubscribe<IMContactSearch>(_IMContactMessageToken);
        }

        protected void SubscribeToMessages()
        {
            _IMContactMessageToken = Messenger.Subscribe<IMContactSearch>(OnIMProviderSerachMessage);
        }

        private void OnIMProviderSerachMessage(IMContactSearch message)
        {
            ContactNameSearch = message.UsernameSearch;
        }

        /// <summary>
        /// Starts as an empty string so the Trim calls in IMSearchContacts work before the first
        /// search message arrives.
        /// </summary>
        private string _contactNameSearch = "";

        public string ContactNameSearch
        {
            get => _contactNameSearch;
            set
            {
                SetProperty(ref _contactNameSearch, value);
                IMSearchContacts();
            }
        }

        /// <summary>
        /// A blank or whitespace search returns every ChatUsers entry. Otherwise the trimmed text
        /// is matched case-insensitively as a substring of DisplayName, so " an " matches "Dana".
        /// When ChatUsers is null, IMContactSearchedList is left unchanged.
        /// </summary>
        private void IMSearchContacts()
        {
            if (ChatUsers != null)
            {
                var updatedContactList = ChatUsers
                    .Where(s => string.IsNullOrEmpty(ContactNameSearch.Trim()) ||
                                s.DisplayName.ToLower().Contains(ContactNameSearch.Trim().ToLower()))
                    .ToList();

                IMContactSearchedList = updatedContactList;
            }
        }

        private List<ChatContact> _imContactSearchedList;

        public List<ChatContact> IMContactSearchedList
        {
            get => _imContactSearchedList;
            set => SetProperty(ref _imContactSearchedList, value);
        }

        #endregion
    }
}
