/*
 * Keeps one shared SignalR chat-hub connection for the app and turns hub traffic into .NET events.
 * The private constructor subscribes to app-activation messages and starts InitializeEvents in the
 * background. InitializeEvents configures the hub, binds each server method name to a Recieve_
 * handler, hooks connection close and state changes, subscribes to video-chat join requests and
 * then starts the connection. Server calls become the public events, except that new chat messages
 * and video-chat requests with no subscriber are published through PublishMessage instead.
 * Outgoing calls go through HubProxy.Invoke with the member id from UserAccount. Connection close,
 * app activation and the Instance getter lead to ValidateConnection, which rebuilds only a
 * disconnected connection while the app is active.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.SignalR
{
    public sealed class ChatHubClient : BaseHubClient
    {

        /// <summary>
        /// Set once by the Instance getter; every later read returns the same client.
        /// </summary>
        private static ChatHubClient _instance;
         /// <summary>
         /// MvvmCross messenger subscriptions are weak by default and last only while their token
         /// is referenced, so both tokens are held in fields. The video-chat token is also used to
         /// unsubscribe before each resubscription and in the finalizer.
         /// </summary>
         MvxSubscriptionToken _videoChatJoinMessageToken,_appActicationMessageToken;
        /// <summary>
        /// Each event is raised, with this client as sender, from the handler bound for it in
        /// InitializeEvents.
        /// </summary>
        public event EventHandler<List<OnlineUser>> onlineUsersEvent;
        public event EventHandler<List<OnlineUser>> joinedUsersEvent;
        public event EventHandler<ChatMessage> messageReceivedEvent;
        public event EventHandler<SetChatWindowArgs> chatWindowEvent;
        public event EventHandler<LoadChatHistoryEventArgs> loadHistoryEvent;
        public event EventHandler<VideoChat> startVideoChatEvent;
        public event EventHandler<VideoChat> joinVideoChatEvent;
        public event EventHandler appActivationChangedEvent;
        public event EventHandler<Microsoft.AspNet.SignalR.Client.StateChange> hubConnectionStateChangedEvent;
        public  bool isChatActive = false;
        /// <summary>
        /// Starts true so reconnection works before any activation message arrives;
        /// ValidateConnection won't rebuild the connection while it is false.
        /// </summary>
        bool _isAppActive = true;
        /// <summary>
        /// Private, so the only way to get a client is the Instance getter.
        /// </summary>
        private ChatHubClient()
        {
            try
            {
                _appActicationMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<Messages.AppActivationMessage>(OnAppActivationChangeMessage);
                // Not awaited: the constructor, and so the first Instance call, returns before the
                // hub is configured and started.
                Task.Run(async () => { await InitializeEvents(); });


            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        /// <summary>
        /// Runs on first construction and again whenever ValidateConnection or a heartbeat finds
        /// the connection Disconnected, so it can run several times on one client.
        /// </summary>
        private async Task InitializeEvents()
        {
            try
            {
                // The hub settings are assigned before Init(), and _hubConnection is first used
                // after it, at the StateChanged subscription below.
                HubConnectionUrl = Constants.ToApiHost("https://qaapi.clinic-chat.example/signalr");
                HubProxyName = Constants.ChatHubName;
                HubTraceLevel = Microsoft.AspNet.SignalR.Client.TraceLevels.None;
                HubTraceWriter = Console.Out;
                Init();

                // Each On call binds a hub method name, as the server sends it, to a handler whose
                // type arguments follow the server's argument list, e.g. setChatWindow delivers
                // group name, user id and user name.
                HubProxy.On("heartbeat", async () => await Recieve_Heartbeat());
                HubProxy.On<List<OnlineUser>>("joined", Recieve_JoinedUsers);
                HubProxy.On<List<OnlineUser>>("OnlineStatus", Recieve_OnlineUsers);
                HubProxy.On<ChatMessage>("addMessage", RecieveMessage);
                HubProxy.On<string, long, string>("setChatWindow", Recieve_SetChatWindow);
                HubProxy.On<List<ChatMessage>, long>("LoadHistory", Recieve_ChatHistory);
                HubProxy.On<VideoChat>("StartVideoChat", Recieve_StartVideoChat);
                HubProxy.On<VideoChat>("JoinVideoChat", Recieve_JoinVideoChat);
                // Removing before adding keeps a single close handler however many times this
                // method runs.
                hubConnectionClosedEvent -= ChatHubClient_hubConnectionClosedEvent;
                hubConnectionClosedEvent += ChatHubClient_hubConnectionClosedEvent;
                _hubConnection.StateChanged += _hubConnection_StateChanged;
                // Drops the previous subscription so a repeated initialization doesn't forward
                // each join request twice.
                if (_videoChatJoinMessageToken != null)
                {
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<VideoChatJoinMessage>(_videoChatJoinMessageToken);
                }
                _videoChatJoinMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<VideoChatJoinMessage>(OnVideoChatJoinMessage);
                // Started last, after every handler is bound, so no server call arrives before its
                // handler exists.
                await StartHubInternal();

            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }


        /// <summary>
        /// Removes the video-chat subscription when the client is collected.
        /// </summary>
        ~ChatHubClient()
        {
            try
            {
                if (_videoChatJoinMessageToken != null)
                {
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<VideoChatJoinMessage>(_videoChatJoinMessageToken);
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }

        }
        /// <summary>
        /// Runs on every connection state change. When the connection is Connected, chat messages
        /// saved in the local repository are sent in the background and each is deleted after its
        /// send; the StateChange is forwarded to subscribers without waiting for that work.
        /// </summary>
        private void _hubConnection_StateChanged(Microsoft.AspNet.SignalR.Client.StateChange obj)
        {
            try
            {
                if (_hubConnection.State == ConnectionState.Connected)
                {
                    Task.Run(async () =>
                    {
                        List<DBChatMessage> chatMessages = await Mvx.IoCProvider.Resolve<IInstantMessageRepository>().GetAllChatMessageAsync();
                        if (chatMessages != null)
                        {
                            chatMessages.ForEach(async (msg) =>
                            {
                                // A stored message with a UserGroupId goes as a group chat to that
                                // group, otherwise to ToId as a one-to-one chat: UserGroupId "7"
                                // sends to "7" with IsGroupChat true, while UserGroupId null and
                                // ToId "42" sends to "42" with false. GroupName is passed as the
                                // conversation id.
                                await SendChatMessage(msg.Message, msg.GroupName, msg.UserGroupId ?? msg.ToId, msg.UserGroupId != null);
                                await Mvx.IoCProvider.Resolve<IInstantMessageRepository>().DeleteChatMessageAsync(msg);
                            });
                        };
                    });
                }
                hubConnectionStateChangedEvent?.Invoke(this, obj);
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        /// <summary>
        /// A closed connection is rebuilt in the background through ValidateConnection, so it stays
        /// closed while the app is inactive.
        /// </summary>
        private void ChatHubClient_hubConnectionClosedEvent(object sender, EventArgs e)
        {
            try
            {
                Task.Run(async () => { await ValidateConnection(); });
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        /// <summary>
        /// Activation marks the app active before checking connectivity, because ValidateConnection
        /// reads that flag; online it reconnects, offline it shows an alert. Deactivation marks it
        /// inactive and closes the hub, and the flag then keeps ValidateConnection from reopening
        /// it. appActivationChangedEvent is raised only on activation.
        /// </summary>
        private void OnAppActivationChangeMessage(Messages.AppActivationMessage message)
        {
            try
            {
                if (message.IsActivated)
                {
                    _isAppActive = message.IsActivated;
                    appActivationChangedEvent?.Invoke(this, null);
                    Task.Run(async () =>
                    {
                        if (await Mvx.IoCProvider.Resolve<IConnectionService>().CheckOnline())
                        {
                            await ValidateConnection();
                        }
                        else
                        {
                            await Mvx.IoCProvider.Resolve<IDialogService>().ShowAlertAsync("No Internet Connection", "", "OK");
                        }
                    });
                }
                else
                {
                    _isAppActive = message.IsActivated;
                    CloseHub();
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
		/// <summary>
		/// Rebuilds only when a connection exists, its state is Disconnected and the app is active;
		/// a null connection or one that is Connecting, Reconnecting or Connected is left alone.
		/// </summary>
		public async Task ValidateConnection()
		{
			try
			{
				if (_hubConnection != null && _hubConnection.State == ConnectionState.Disconnected && _isAppActive)
				{
					await InitializeEvents();
				}
			}
			catch (Exception ex)
			{
				this.PostException(ex);
			}
		}
		/// <summary>
		/// Created lazily on first access.
		/// </summary>
		public static ChatHubClient Instance
        {
            get
            {
                // A new client starts its connection in its constructor; checking it here as well
                // would set up a second connection and register every handler twice.
                if (_instance != null)
                    Task.Run(() => _instance.ValidateConnection());
                _instance = _instance ?? new ChatHubClient();
                return _instance;
            }
        }
        /// <summary>
        /// Gives callers the connection object held by the base class.
        /// </summary>
        public HubConnection Connection { get { return _hubConnection; } }

        /// <summary>
        /// Disposes the current connection before calling Init() again; unlike InitializeEvents it
        /// binds no handlers and makes no start call itself.
        /// </summary>
        public override void StartHub()
        {
            try
            {
                _hubConnection.Dispose();//close old hub
                Init();
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }


        private void Recieve_JoinedUsers(List<OnlineUser> OnlineUsers)
        {
            try
            {
                joinedUsersEvent?.Invoke(this, OnlineUsers);
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }


        private void Recieve_OnlineUsers(List<OnlineUser> OnlineUsers)
        {
            try
            {
                onlineUsersEvent?.Invoke(this, OnlineUsers);
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
        private void Recieve_SetChatWindow(string ChatGroupName, long ChatUserId, string ChatUserName)
        {
            try
            {
                chatWindowEvent?.Invoke(this, new SetChatWindowArgs { ChatGroupName = ChatGroupName, ChatUserId = ChatUserId, ChatUserName = ChatUserName });
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
        private void Recieve_ChatHistory(List<ChatMessage> ChatMessages, long ChatUserId)
        {
            try
            {
                loadHistoryEvent?.Invoke(this, new LoadChatHistoryEventArgs { ChatMessages = ChatMessages, ChatUserId = ChatUserId });
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
        /// <summary>
        /// A new message goes to messageReceivedEvent when something is subscribed; with no
        /// subscriber it is published through PublishMessage as a new chat message instead.
        /// </summary>
        public void RecieveMessage(ChatMessage message)
        {
            try
            {
                if (messageReceivedEvent == null)
                {
                    new PublishMessage().PublishNewChatMessage(message);
                }
                else
                {
                    messageReceivedEvent(this, message);
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }


        /// <summary>
        /// Answers the server's heartbeat when Connected by invoking "heartbeat" with the member
        /// id; the empty ContinueWith means a failed invoke completes quietly instead of throwing
        /// here. When Disconnected it re-initializes directly, without the app-active check
        /// ValidateConnection makes; other states are ignored.
        /// </summary>
        private async Task Recieve_Heartbeat()
        {
            try
            {
                if (State == ConnectionState.Connected)
                {
                    await _myHubProxy.Invoke("heartbeat", new object[] { UserAccount.MemberId }).ContinueWith(task => { });
                    return;
                }
                else if(State == ConnectionState.Disconnected)
                {
                    await this.InitializeEvents();
                }

            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        /// <summary>
        /// Same fallback as RecieveMessage: with no startVideoChatEvent subscriber the request is
        /// published as a video-chat request message.
        /// </summary>
        private void Recieve_StartVideoChat(VideoChat ChatInfo)
        {
            try
            {
                if (startVideoChatEvent == null)
                {
                    new PublishMessage().PublishVideoChatRequestMessage(ChatInfo);
                }
                else
                {
                    startVideoChatEvent?.Invoke(this, ChatInfo);
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        /// <summary>
        /// The active-video flag in Constants is set even when nothing subscribes to
        /// joinVideoChatEvent.
        /// </summary>
        private void Recieve_JoinVideoChat(VideoChat ChatInfo)
        {
            try
            {
                Constants.IsVideoChatActive = true;
                if (joinVideoChatEvent != null)
                {
                    joinVideoChatEvent?.Invoke(this, ChatInfo);
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        /// <summary>
        /// Whitespace-only text is not sent; a null message throws in Trim and goes to
        /// PostException. The hub "Send" call receives member id, display name, text, conversation
        /// id, recipient id, group flag and group name in that order; with UserAccount.User null it
        /// throws before sending.
        /// </summary>
        public async Task SendChatMessage(string ChatMessage, string ConversationId, string ChatToId, bool IsGroupChat = false, string UserGroupName=null)
        {
            try
            {
                if (!string.IsNullOrEmpty(ChatMessage.Trim()))
                {
                    await HubProxy.Invoke("Send", UserAccount.MemberId.ToString(), UserAccount.User.DisplayName, ChatMessage, ConversationId, ChatToId, IsGroupChat, UserGroupName);
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }


        /// <summary>
        /// Failures here and in the other outgoing calls are reported through PostException, not
        /// rethrown, so a completed task doesn't show whether the call reached the hub.
        /// </summary>
        public async Task CreateChatWindow(string ChatToId, bool IsGroupChat = false, string ConversationName = null)
        {
            try
            {
                await HubProxy.Invoke("CreateGroup", UserAccount.MemberId.ToString(), ChatToId, IsGroupChat, ConversationName);
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
        /// <summary>
        /// Only requests the history; messages the hub sends back through the client's
        /// "LoadHistory" handler arrive separately via loadHistoryEvent.
        /// </summary>
        public async Task GetChatHistory(string ChatToId, string LastChatId = null, string ConversationId = null, bool IsGroupChat = false)
        {
            try
            {
                await HubProxy.Invoke("LoadHistory", UserAccount.MemberId.ToString(), ChatToId, LastChatId, ConversationId, IsGroupChat);
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
        public async Task StartVideoChat(string ChatToId, bool IsGroupChat = false, string ConversationName = null)
        {
            try
            {
                await HubProxy.Invoke("InitiateVideo", UserAccount.MemberId.ToString(), ChatToId, IsGroupChat, ConversationName);
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }
        /// <summary>
        /// Receives join requests from the MvvmCross messenger; the session id goes to the hub's
        /// "JoinVideoChat" on a background task, so this handler returns before the call completes.
        /// </summary>
        private void OnVideoChatJoinMessage(VideoChatJoinMessage ChatInfo)
        {
            try
            {
                Task.Run(async () =>
                {
                    await HubProxy.Invoke("JoinVideoChat", UserAccount.MemberId.ToString(), ChatInfo.SessionId);
                });
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }

        }

    }

}
