/*
 * Drives a one-to-one or group chat screen over the shared SignalR hub client singleton. Setup
 * attaches hub event handlers and, when the hub is connected, asks it to create a chat window. The
 * chatWindowEvent reply sets ConversationID and requests the newest page of history.
 * loadHistoryEvent merges each page into ChatMessages, and the messages are regrouped by day into
 * GroupedChatMessages for display. Outgoing text is added to the list at once, then sent through
 * the hub when connected or saved to the local repository otherwise. Handlers are attached when
 * the view appears and detached when it disappears, and a hub reconnection repeats the chat window
 * setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;


namespace Dratador.Mobile.Core.ViewModels
{
    public class InstantMessageViewModel : BaseViewModelT<InstantMessageViewModelParams>, IInstantMessageViewModel
    {
        #region Class Variables

        /// <summary>
        /// Every instance of this view model subscribes to this same hub object, so handler
        /// attachment must not stack up across instances or repeated calls.
        /// </summary>
        private ChatHubClient _chatHub = ChatHubClient.Instance;
        private InstantMessageViewModelParams _viewParameters;
        private IInstantMessageRepository _instantMessageRepo;
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IConnectionService _connectionService;
        private bool isInVideoChat = false;
        protected readonly IInstantMessageService _instantMessageService;
        private IMvxCommand<string> _chatSendCommand;
        private string _conversationID;
        private string _chatMessage;
        private List<ChatMessage> _chatMessages;
        private List<GroupedChatMessage> _groupedChatMessages;
        /// <summary>
        /// Starts true and is set false by the first LoadChatHistory call; the IsInitialLoad setter
        /// does not raise a change notification.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// Starts true and becomes false when a history reply comes back empty, after which
        /// LoadChatHistory stops requesting older pages.
        /// </summary>
        private bool _hasPreviousData = true;
        /// <summary>
        /// Null while the account check is pending; true or false once IsUserAccountExsists has a
        /// result.
        /// </summary>
        private bool? _isValidateUserAccount;
        #endregion

        #region Constructor
        public InstantMessageViewModel(IMvxMessenger messenger, IInstantMessageRepository instantMessageRepo, IMvxNavigationService mvxNavigationService, IConnectionService connectionService, IInstantMessageService instantMessageService)
            : base(messenger)
        {
            _instantMessageRepo = instantMessageRepo;
            _mvxNavigationService = mvxNavigationService;
            _connectionService = connectionService;
            _instantMessageService = instantMessageService;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created once on first access; the command argument is ignored and the text to send is
        /// read from ChatMessage.
        /// </summary>
        public virtual IMvxCommand<string> ChatSendCommand => _chatSendCommand ?? (_chatSendCommand = new MvxCommand<string>(async (cMessage) =>
        {
            await SendChatMessage();
        }));

        public string ConversationID
        {
            get
            {
                return _conversationID;
            }
            set
            {
                SetProperty(ref _conversationID, value);
            }
        }

        public string ChatMessage
        {
            get
            {
                return _chatMessage;
            }
            set
            {
                SetProperty(ref _chatMessage, value);
            }
        }

        public List<ChatMessage> ChatMessages
        {
            get
            {
                return _chatMessages;
            }
            set
            {
                SetProperty(ref _chatMessages, value);
            }
        }

        public List<GroupedChatMessage> GroupedChatMessages
        {
            get { return _groupedChatMessages; }
            set { SetProperty(ref _groupedChatMessages, value); }
        }

        public InstantMessageViewModelParams ViewParameters
        {
            get { return _viewParameters; }
        }

        /// <summary>
        /// Whether the chat user has a GroupId decides, throughout this class, if group id or
        /// member id is sent to the hub.
        /// </summary>
        public bool IsGroupChat
        {
            get { return ViewParameters.ChatUser.GroupId.HasValue; }
        }

        public string NameInitials
        {
            get { return ViewParameters.ChatUser.NameInitials; }
        }

        public bool IsUserOnline
        {
            get { return ViewParameters.ChatUser.IsOnline; }
        }

        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }
            set
            {
                _isInitialLoad = value;
            }
        }

        public  bool? IsValidateUserAccount
        {
            get { return _isValidateUserAccount; }
            set { SetProperty(ref _isValidateUserAccount, value); }
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// Stores the navigation parameters that every later call reads; if base.Prepare throws,
        /// the exception is swallowed and _viewParameters stays null.
        /// </summary>
        public override void Prepare(InstantMessageViewModelParams Parameters)
        {
            try
            {
                base.Prepare(Parameters);
                _viewParameters = Parameters;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Order matters: hub handlers and chat window first, then the account check, which runs
        /// only for one-to-one chats. Any exception is swallowed.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                await PrepareChat();
                if (!IsGroupChat)
                {
                    await IsUserAccountExsists(_viewParameters.ChatUser.MemberId);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets to null first so the UI can show a pending state. The result is true only when
        /// the response, its Header and a Success status code are all present; a null response or a
        /// missing header gives false.
        /// </summary>
        public async Task IsUserAccountExsists(long memberId)
        {
            IsValidateUserAccount  = null;
            var instantMessageResult = await _instantMessageService.IsUserAccountExsists(memberId);
            if (instantMessageResult != null && instantMessageResult.Header != null && instantMessageResult.Header.StatusCode == (int)HttpStatusCodes.Success)
            {
                IsValidateUserAccount = true;
            }
            else
            {
                IsValidateUserAccount = false;
            }
        }

        public async Task PrepareChat()
        {

            try
            {
                // Handlers are attached before the state check, so if the hub is not yet connected
                // the state-changed handler runs InitializeChatData once it connects.
                AttachHubHandlers();
                if (_chatHub.State == Microsoft.AspNet.SignalR.Client.ConnectionState.Connected)
                {
                   await InitializeChatData();
                }
            }
            catch (Exception)
            {
            }
        }

        private void AttachHubHandlers()
        {
            // Each handler is removed before it is added, so attaching again (PrepareChat, then
            // ViewAppearing) does not add duplicate handlers to the shared singleton hub.
            // Duplicates would process every event twice.
            _chatHub.chatWindowEvent -= _chatHub_chatWindowEvent;
            _chatHub.chatWindowEvent += _chatHub_chatWindowEvent;

            _chatHub.loadHistoryEvent -= _chatHub_loadHistoryEvent;
            _chatHub.loadHistoryEvent += _chatHub_loadHistoryEvent;

            _chatHub.messageReceivedEvent -= _chatHub_messageReceivedEvent;
            _chatHub.messageReceivedEvent += _chatHub_messageReceivedEvent;

            _chatHub.hubConnectionStateChangedEvent -= _chatHub_hubConnectionStateChangedEvent;
            _chatHub.hubConnectionStateChangedEvent += _chatHub_hubConnectionStateChangedEvent;
        }

        /// <summary>
        /// Runs on every state change but acts only when the hub reports Connected; the task is not
        /// awaited, so its errors are not observed here.
        /// </summary>
        private void _chatHub_hubConnectionStateChangedEvent(object sender, StateChange e)
        {
            if (_chatHub.State == Microsoft.AspNet.SignalR.Client.ConnectionState.Connected)
            {
                Task.Run(async () => await InitializeChatData());
            }
        }

        private async Task InitializeChatData()
        {
           // The hub answers through chatWindowEvent, which sets ConversationID and starts the
           // first history load.
           await _chatHub.CreateChatWindow(IsGroupChat ? _viewParameters.ChatUser.GroupId.ToString() : _viewParameters.ChatUser.MemberId.ToString(), IsGroupChat, _viewParameters.ChatUser.DisplayName);
        }

        /// <summary>
        /// Pages back through older history, with LastChatId as the anchor for the request. Nothing
        /// is requested once an empty reply has cleared _hasPreviousData. GroupId.Value throws for
        /// a group chat with no group id.
        /// </summary>
        public async Task LoadChatHistory(string LastChatId)
        {
            IsInitialLoad = false;
            if (_hasPreviousData)
            {
                await _chatHub.GetChatHistory(IsGroupChat ? _viewParameters.ChatUser.GroupId.Value.ToString() : _viewParameters.ChatUser.MemberId.ToString(), LastChatId, ConversationID, IsGroupChat);
            }
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            AttachHubHandlers();
            // Marks the chat screen as active on the shared hub; ViewDisappeared sets it back to
            // false.
            _chatHub.isChatActive = true;
            isInVideoChat = false;
        }

        public override void ViewDisappeared()
        {
            try
            {
                base.ViewDisappeared();
               
                // Handlers are detached when the view disappears, so hub events do not update a
                // hidden screen. ViewAppearing attaches them again.
                _chatHub.chatWindowEvent -= _chatHub_chatWindowEvent;
                _chatHub.loadHistoryEvent -= _chatHub_loadHistoryEvent;
                _chatHub.messageReceivedEvent -= _chatHub_messageReceivedEvent;
                _chatHub.isChatActive = false;
                _chatHub.hubConnectionStateChangedEvent -= _chatHub_hubConnectionStateChangedEvent;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds day sections by grouping on the calendar date of MessageDate. Both the sections
        /// and the messages inside each one are sorted ascending. Example: messages today at 09:00
        /// and 08:00 plus one from three days ago give two sections: the older date first, then
        /// "Today" holding 08:00 and 09:00. A null MessageDate or a null ChatMessages throws, is
        /// caught, and leaves GroupedChatMessages unchanged.
        /// </summary>
        private void UpdateGroupedChatMessage()
        {
            try
            {
                var messages = new List<GroupedChatMessage>();
                string dateHeader = string.Empty;

                foreach (var grp in (from g in ChatMessages
                                     group g by g.MessageDate.Value.Date into s
                                     select new
                                     {
                                         MessageDate = s.Key,
                                         Messages = s.OrderBy(o => o.MessageDate).ToList()
                                     }).OrderBy(o => o.MessageDate).ToList())
                {
                    GroupedChatMessage gm;
                    if (grp.MessageDate.Date.Equals(DateTime.Now.Date))
                    {
                        dateHeader = "Today";
                    }
                    else if (grp.MessageDate.Date.Equals(DateTime.Now.AddDays(-1).Date))
                    {
                        dateHeader = "Yesterday";
                    }
                    else
                    {
                        // "d" is the short date pattern of the current culture.
                        dateHeader = grp.MessageDate.ToString("d");
                    }

                    gm = new GroupedChatMessage { HeaderName = dateHeader, ChatMessages = grp.Messages };
                    messages.Add(gm);
                }
                // A new list is assigned so SetProperty raises a change notification; changing the
                // old list in place would not notify the view.
                GroupedChatMessages = messages;
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Null or empty text does nothing. The text is captured and the input cleared before any
        /// await, so the box empties at once.
        /// </summary>
        public async Task SendChatMessage()
        {
            if (!string.IsNullOrEmpty(ChatMessage))
            {
                var chat = ChatMessage;
                ChatMessage = string.Empty;

                // The local copy has no ChatId and is timestamped with DateTime.Now.
                this.UpdateChatMesasges(new ChatMessage
                {
                    Displayname = UserAccount.User.DisplayName,
                    Message = chat,
                    FromId = UserAccount.MemberId.ToString(),
                    MessageDate = DateTime.Now,
                    GroupName = _conversationID,
                    IsRead = false
                }, true);
                // When connected, the message goes through the hub, with the member id as target
                // for one-to-one chats and the group id for group chats.
                if (_chatHub.State == Microsoft.AspNet.SignalR.Client.ConnectionState.Connected)
                {
                    await _chatHub.SendChatMessage(chat, ConversationID, !IsGroupChat ? _viewParameters.ChatUser.MemberId.ToString() : _viewParameters.ChatUser.GroupId?.ToString(), IsGroupChat, _viewParameters.ChatUser.DisplayName);
                }
                else
                {
                    // When not connected, the message is stored locally instead. UserGroupId is
                    // null for one-to-one chats.
                    await _instantMessageRepo.SaveChatMessageAsync(new DBChatMessage
                    {
                        GroupName = ConversationID,
                        Message = chat,
                        MessageDate = DateTime.Now,
                        ToId = _viewParameters.ChatUser.MemberId.ToString(),
                        UserGroupId = _viewParameters.ChatUser.GroupId?.ToString() ?? null
                    });

                }
            }
        }

        /// <summary>
        /// Looks for a message with no ChatId, the current user's FromId and the same text. If one
        /// is found, only its ChatId is updated. Otherwise a copy of the message is appended and
        /// the matching contact's last message and time are updated. The grouped view is rebuilt in
        /// every case.
        /// </summary>
        private void UpdateChatMesasges(ChatMessage message, bool isSent)
        {
            if (ChatMessages != null)
            {
                var msg = ChatMessages?.Where(m => !m.ChatId.HasValue && m.FromId.Equals(UserAccount.MemberId) && m.Message.Equals(message.Message))?.FirstOrDefault();
                if (msg == null)
                {
                    // ToLocalTime leaves a DateTime of Local kind unchanged and treats Unspecified
                    // as UTC, so a DateTime.Now value keeps its time while hub times are
                    // converted.
                    message.MessageDate = message.MessageDate.Value.ToLocalTime();
                    ChatMessages.Add(new ChatMessage()
                    {
                        ChatId = message.ChatId,
                        Displayname = message.Displayname,
                        FromId = message.FromId,
                        GroupName = message.GroupName,
                        Message = message.Message,
                        MessageDate = message.MessageDate,

                    });
                    // Updates the entry in the contacts list view model that came in the
                    // parameters, so that list shows the newest message and time.
                    var chatContact = _viewParameters.IMContactViewModel.ChatUsers.Where(c => c.MemberId.Equals(_viewParameters.ChatUser.MemberId))?.FirstOrDefault();
                    if (chatContact != null)
                    {
                        chatContact.LastChatMessage = message.Message;
                        chatContact.LastChatDatetime = message.MessageDate;
                    }
                }
                else
                {
                    msg.ChatId = message.ChatId;
                }
            }
            else
            {
                // First message with no list yet: a new list is assigned so the property raises a
                // change notification.
                var messages = new List<ChatMessage>();
                message.MessageDate = message.MessageDate.Value.ToLocalTime();
                messages.Add(new ChatMessage()
                {
                    ChatId = message.ChatId,
                    Displayname = message.Displayname,
                    FromId = message.FromId,
                    GroupName = message.GroupName,
                    Message = message.Message,
                    MessageDate = message.MessageDate
                });
                ChatMessages = messages;
            }
            // Adding to the existing list raises no notification; regrouping reassigns
            // GroupedChatMessages, and that assignment updates the view.
            UpdateGroupedChatMessage();
        }

        /// <summary>
        /// One-to-one chats open settings, reusing a stored setting for the current member and the
        /// chat user's FriendId, or a new one with just those two ids. Group chats open the group
        /// members screen.
        /// </summary>
        public async Task NavigateToSettings()
        {

            if (!IsGroupChat)
            {
                IMSetting setting = null;
                if (DataStore.IMSettings != null)
                {
                    setting = DataStore.IMSettings.Settings.Where(s => s.Memberid.Equals(Convert.ToInt64(UserAccount.MemberId))
                    && s.ChatMemberid == _viewParameters.ChatUser.FriendId)?.FirstOrDefault();
                }
                if (setting == null)
                {
                    setting = new IMSetting
                    {
                        Memberid = Convert.ToInt64(UserAccount.MemberId),
                        ChatMemberid = _viewParameters.ChatUser.FriendId
                    };
                }
                await _mvxNavigationService.Navigate<InstantMessageSettingsViewModel, InstantMessageSettingsViewModelParam>(new InstantMessageSettingsViewModelParam { Setting = setting});
            }
            else
            {
                // The cast from the nullable GroupId needs a value, which IsGroupChat guarantees
                // on this branch.
                await _mvxNavigationService.Navigate<IMGroupMembersViewModel, IMGroupMembersViewModelParams>(new IMGroupMembersViewModelParams
                {
                    ChatGroupId = (int)_viewParameters.ChatUser.GroupId,
                    ChatGroupName = _viewParameters.ChatUser.DisplayName
                });
            }
        }

        public async Task NavigateToInstantMessageGroup()
        {
            if (IsGroupChat)
            {
                await _mvxNavigationService.Navigate<IMGroupMembersViewModel, IMGroupMembersViewModelParams>(new IMGroupMembersViewModelParams
                {
                    ChatGroupId = (int)_viewParameters.ChatUser.GroupId,
                    ChatGroupName = _viewParameters.ChatUser.DisplayName
                });
            }
        }

        /// <summary>
        /// Clears the global video chat flag before asking the hub to start a video chat with the
        /// member or group.
        /// </summary>
        public async Task NavigateToVideoChat()
        {
            Constants.IsVideoChatActive = false;
            await _chatHub.StartVideoChat(IsGroupChat ? _viewParameters.ChatUser.GroupId.ToString() : _viewParameters.ChatUser.MemberId.ToString(), IsGroupChat, _viewParameters.ChatUser.DisplayName);
        }

        /// <summary>
        /// If the hub then changes state to Connected, the state-changed handler sets up the chat
        /// window again.
        /// </summary>
        public async Task RetryNetConnectivity()
        {
                await _chatHub.ValidateConnection();
        }
        #endregion

        #region Hub Event Handlers

        /// <summary>
        /// Only messages whose GroupName equals the current ConversationID are applied; messages
        /// for other chats are ignored. After a message is added, MessageRead is sent to the hub
        /// with the chat user's member id and the current member id, without awaiting. A null
        /// GroupName throws and the exception is caught.
        /// </summary>
        private void _chatHub_messageReceivedEvent(object sender, ChatMessage message)
        {
            try
            {
                if (message.GroupName.Equals(ConversationID))
                {
                    this.UpdateChatMesasges(message, false);
                    Task.Run(async () => await _chatHub.HubProxy.Invoke("MessageRead", _viewParameters.ChatUser.MemberId.ToString(), UserAccount.MemberId.ToString()));
                }
            }
            catch (Exception)
            {
            }
        }

        private void _chatHub_loadHistoryEvent(object sender, LoadChatHistoryEventArgs chatMessages)
        {
            // Hides the progress indicator that the chatWindowEvent handler showed before
            // requesting history.
            new PublishMessage().PublishRequestProcessingChangedMessage(false, "", ToastMessageType.Progress, 3000, false, true, ProgressBarType.LinearProgressBar);
            // A non-empty page has its times converted to local time. The first page replaces the
            // list; later pages are appended, and the list is then deduplicated by ChatId, keeping
            // the first occurrence and dropping entries with no ChatId. Example: existing [5, 6,
            // unsent echo] plus page [3, 4] gives [5, 6, 3, 4], and UpdateGroupedChatMessage
            // re-sorts them by date. A null or empty page ends paging.
            if (chatMessages != null && chatMessages.ChatMessages != null && chatMessages.ChatMessages.Count > 0)
            {
                chatMessages.ChatMessages.ForEach(m => m.MessageDate = m.MessageDate.Value.ToLocalTime());
                if (ChatMessages == null)
                {
                    ChatMessages = chatMessages.ChatMessages;
                }
                else
                {
                    ChatMessages.AddRange(chatMessages.ChatMessages);

                    ChatMessages = (from cm in ChatMessages
                                    where cm.ChatId.HasValue
                                    group cm by cm.ChatId into g
                                    select g.FirstOrDefault()).ToList();

                }
                UpdateGroupedChatMessage();

            }
            else
            {
                _hasPreviousData = false;
            }
        }

        /// <summary>
        /// Runs after CreateChatWindow. The conversation id is stored first, because both the
        /// history request and incoming message filtering depend on it. Then, on a background task,
        /// the progress bar is shown and the newest page is requested, with a null LastChatId.
        /// </summary>
        private void _chatHub_chatWindowEvent(object sender, SetChatWindowArgs e)
        {
            ConversationID = e.ChatGroupName;
            Task.Run(async () => {
                new PublishMessage().PublishRequestProcessingChangedMessage(true, "", ToastMessageType.Progress, 3000, false, true, ProgressBarType.LinearProgressBar);
                await _chatHub.GetChatHistory(IsGroupChat ? _viewParameters.ChatUser.GroupId.Value.ToString() : _viewParameters.ChatUser.MemberId.ToString(), null, ConversationID, IsGroupChat);
            });
        }

        #endregion
    }
}
