using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Microsoft.AspNet.SignalR.Client;
using MvvmCross;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xunit;

namespace Dratador.Tests
{
    public class InstantMessageTests : AppTestBase
    {
        public InstantMessageTests(StandInFixture fixture) : base(fixture) { }

        async Task OpenChats()
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowInstantMessageing");
        }

        /// <summary>The patient's phone on the hub: a second client that keeps what the hub pushes to it.</summary>
        async Task<(HubConnection, IHubProxy, List<JObject>)> PatientOnHub(string method = "addMessage")
        {
            var patient = new HubConnection(Api.BaseUrl + "/signalr", true);
            var proxy = patient.CreateHubProxy("chatHub");
            var received = new List<JObject>();
            proxy.On<JObject>(method, m => { lock (received) received.Add(m); });
            await patient.Start();
            await proxy.Invoke("heartbeat", "2001");
            return (patient, proxy, received);
        }

        /// <summary>The body of the last request to the route, as JSON.</summary>
        JObject Posted(string route) => JObject.Parse(Api.Received.Last(r => r.Path.EndsWith(route)).Body);

        /// <summary>The arguments of each call the app made to the hub method.</summary>
        List<JArray> HubCalls(string method) => Api.Received.Where(r => r.Path.EndsWith("/signalr/send"))
            .Select(r => JObject.Parse(r.Body)).Where(o => (string)o["M"] == method).Select(o => (JArray)o["A"]).ToList();

        /// <summary>Waits up to 5 s for what the hub pushes to arrive.</summary>
        static async Task<bool> Arrived(List<JObject> received, System.Func<JObject, bool> match)
        {
            for (var i = 0; i < 50; i++)
            {
                lock (received)
                    if (received.Any(match))
                        return true;
                await Task.Delay(100);
            }
            return false;
        }

        /// <summary>
        /// Each start of the app is a new process on the phone, with a new hub client listening to that
        /// start's messages; here the client of an earlier start lives on, so it is stopped and dropped.
        /// </summary>
        [Fact]
        public async Task ChatSendsToTheOtherMemberAndShowsTheirAnswer()
        {
            var (patient, proxy, received) = await PatientOnHub();
            proxy.On<JObject>("StartVideoChat", v => { lock (received) received.Add(v); });
            proxy.On<JObject>("JoinVideoChat", v => { lock (received) received.Add(v); });
            // the chat has history before it is opened
            await proxy.Invoke("Send", "2001", "Jane Doe", "Are you in today?", null, "1001", false, null);

            await OpenChats();
            Assert.Equal("InstantMessageContactViewModel", Screen);
            await Session.Call("NavigateToChat", "ChatUsers[0]");
            Assert.Equal("InstantMessageViewModel", Screen);
            Session.Set("ChatMessage", "Hello Jane");
            await Session.Run("ChatSendCommand");
            Assert.True(await Arrived(received, m => (string)m["Message"] == "Hello Jane" && (string)m["FromId"] == "1001"));
            Assert.Single(HubCalls("LoadHistory"));

            while (Api.Received.TryDequeue(out _)) { }
            await proxy.Invoke("Send", "2001", "Jane Doe", "Hi doctor", Session.Get("ConversationID"), "1001", false, null);
            await Session.SettleAsync(800);
            Assert.Contains("Hi doctor", JsonConvert.SerializeObject(Session.Get("ChatMessages")));
            // the read receipt: the contact's messages are read by me
            Assert.Contains(HubCalls("MessageRead"), a => (string)a[0] == "2001" && (string)a[1] == "1001");
            // the messages before the one just received are loaded: it stays, once
            JObject answer;
            lock (received)
                answer = received.Last(m => (string)m["Message"] == "Hi doctor");
            await Session.Call("LoadChatHistory", (string)answer["ChatId"]);
            await Session.SettleAsync(800);
            Assert.Single((List<ChatMessage>)Session.Get("ChatMessages"), m => m.Message == "Hi doctor");

            // Jane calls: the doctor is asked and takes the call, and both are in its session
            await proxy.Invoke("InitiateVideo", "2001", "1001", false, null);
            await WaitUntil(() => Session.Setup.Dialogs.Question != null && LastAlert.StartsWith("Jane Doe is calling"));
            Assert.StartsWith("Jane Doe is calling", LastAlert);
            Session.Setup.Dialogs.Question.SetResult(true);
            await Session.SettleAsync();
            Assert.Equal("VideoChatViewModel", Screen);
            var call = ((VideoChatViewModel)Session.Current).Parameters;
            Assert.True(await Arrived(received, m => (string)m["SessionId"] == call.SessionId && (string)m["UserId"] == "1001"));

            // the doctor calls Jane from the chat: the call opens when she takes it
            await Session.Back();
            await Session.Call("NavigateToVideoChat");
            Assert.True(await Arrived(received, m => m["SessionId"] != null && (string)m["UserId"] == "1001" && (string)m["SessionId"] != call.SessionId));
            string session;
            lock (received)
                session = (string)received.Last(m => m["SessionId"] != null)["SessionId"];
            await proxy.Invoke("JoinVideoChat", "2001", session);
            await WaitUntil(() => Screen == "VideoChatViewModel");
            Assert.Equal(session, ((VideoChatViewModel)Session.Current).Parameters.SessionId);
            Assert.Equal("Jane Doe", ((VideoChatViewModel)Session.Current).Parameters.UserName);
            patient.Stop();
        }

        [Fact]
        public async Task MessagesTypedWhileTheHubIsDownGoOutWhenItConnects()
        {
            var (patient, proxy, received) = await PatientOnHub();
            await proxy.Invoke("CreateGroup", "2001", "15001", true, "Knee care team");
            await OpenChats();
            await Session.Call("NavigateToChat", "ChatUsers[0]");
            Assert.NotNull(Session.Get("ConversationID"));

            new PublishMessage().PublishAppActivationChangedMessage(false);
            Session.Set("ChatMessage", "Typed offline");
            await Session.Run("ChatSendCommand");
            var repository = Mvx.IoCProvider.Resolve<IInstantMessageRepository>();
            Assert.Equal("Typed offline", Assert.Single(await repository.GetAllChatMessageAsync()).Message);
            await Session.Back();
            await Session.Call("NavigateToChat", "ChatUsers[1]");
            Session.Set("ChatMessage", "Typed offline for the team");
            await Session.Run("ChatSendCommand");
            lock (received)
                Assert.DoesNotContain(received, m => ((string)m["Message"]).StartsWith("Typed offline"));

            new PublishMessage().PublishAppActivationChangedMessage(true);
            Assert.True(await Arrived(received, m => (string)m["Message"] == "Typed offline" && (string)m["FromId"] == "1001"));
            Assert.True(await Arrived(received, m => (string)m["Message"] == "Typed offline for the team" && (string)m["GroupName"] == "group-15001"));
            Assert.Null(await repository.GetAllChatMessageAsync());
            patient.Stop();
        }

        [Fact]
        public async Task ContactsListTheChatsAndCallsListTheHistory()
        {
            await OpenChats();
            Assert.Contains("Jane Doe", JsonConvert.SerializeObject(Session.Get("ChatUsers")));
            await Session.Call("NavigateToCalls");
            Assert.Equal("InstantMessageCallsViewModel", Screen);
            Assert.NotEmpty((System.Collections.IEnumerable)Session.Get("CallHistory"));
            await Session.Call("NavigateToAddContact");
            Assert.Equal("InstantMessageAddContactViewModel", Screen);
            Assert.NotEmpty((System.Collections.IEnumerable)Session.Get("ChatUsers"));
        }

        [Fact]
        public async Task FindAContactSyncThePhonesContactsAndOpenAChat()
        {
            await OpenChats();
            await Session.Call("NavigateToCalls");
            await Session.Call("NavigateToAddContact");
            Assert.Equal(3, ((List<ChatContact>)Session.Get("ChatUsers")).Count);
            new PublishMessage().PublishIMContactSearch("jane");
            Assert.Equal("Jane Doe", Assert.Single((List<ChatContact>)Session.Get("IMContactSearchedList")).DisplayName);
            new PublishMessage().PublishIMContactSearch("zz");
            Assert.Empty((List<ChatContact>)Session.Get("IMContactSearchedList"));

            await ((InstantMessageAddContactViewModel)Session.Current).PostDeviceContacts(new List<string> { "+15551234567", "+15559876543" });
            var sent = Posted("/Message/SyncFriendsList");
            Assert.Equal(1001, (long)sent["memberId"]);
            Assert.Equal(new[] { "+15551234567", "+15559876543" }, sent["contacts"].ToObject<string[]>());
            Assert.Equal("Jane Doe", Assert.Single((List<ChatContact>)Session.Get("ChatUsers")).DisplayName);

            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                await Session.Call("NavigateToCreatingNewGroup");
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
            Assert.Equal("Please check the Internet Connectivity", LastAlert);
            Assert.Equal("InstantMessageAddContactViewModel", Screen);

            await Session.Call("NavigateToChat", "ChatUsers[0]");
            Assert.Equal("InstantMessageViewModel", Screen);
            foreach (var text in new[] { "Found you", "Found you again" })
            {
                Session.Set("ChatMessage", text);
                await Session.Run("ChatSendCommand");
            }
            Assert.Contains(HubCalls("Send"), a => (string)a[2] == "Found you again");
        }

        [Fact]
        public async Task CallHistoryCallsTheContactBackByVideo()
        {
            var (patient, _, calls) = await PatientOnHub("StartVideoChat");
            await OpenChats();
            await Session.Call("NavigateToCalls");
            await Session.Call("NavigateToVideoCall", "CallHistory[0]");
            Assert.True(await Arrived(calls, c => (string)c["UserId"] == "1001"));
            Assert.Contains(HubCalls("InitiateVideo"), a => (string)a[0] == "1001" && (string)a[1] == "2001" && !(bool)a[2]);
            patient.Stop();
        }

        [Fact]
        public async Task MessageExpiryIsSavedForTheContact()
        {
            DataStore.IMSettings = null;
            await OpenChats();
            await Session.Call("NavigateToChat", "ChatUsers[0]");
            await Session.Call("NavigateToSettings");
            Assert.Equal("InstantMessageSettingsViewModel", Screen);
            Assert.True((bool)Session.Get("ShowSenderConfigSection"));
            // it opens with what the server holds for the contact
            Assert.Equal(new[] { "6", "Hours", "1", "Months" }, new[] { "MessageDurationSelected", "MessageDurationTypeSelected",
                "MessageDurationSenderSelected", "MessageDurationTypeSenderSelected" }.Select(p => (string)Session.Get(p)));
            Session.Set("MessageDurationSelected", "2");
            Session.Set("MessageDurationTypeSelected", "Hours");
            Session.Set("MessageDurationSenderSelected", "3");
            Session.Set("MessageDurationTypeSenderSelected", "Days");
            await Session.Call("SaveIMSettings");
            var sent = Posted("/Chat/SaveIMValiditySettings");
            Assert.Equal(2001, (long)sent["ChatMemberid"]);
            Assert.Equal(120, (int)sent["ValidMinutes"]);
            Assert.Equal("Hours", (string)sent["DurationType"]);
            Assert.Equal(4320, (int)sent["ValidMinutesSender"]);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Chat/GetIMSettings") && r.QueryString.Contains("MemberId=1001"));
            Assert.Equal(1440, DataStore.IMSettings.Settings[0].ValidMinutes);

            // "Never" keeps messages: no expiry is sent
            Session.Set("MessageDurationSelected", "Never");
            await Session.Call("SaveIMSettings");
            sent = Posted("/Chat/SaveIMValiditySettings");
            Assert.Equal(JTokenType.Null, sent["ValidMinutes"].Type);
            Assert.Equal(JTokenType.Null, sent["DurationType"].Type);
            Assert.Equal(4320, (int)sent["ValidMinutesSender"]);
        }

        [Fact]
        public async Task ChatShownAgainAfterItsSettingsShowsWhatArrives()
        {
            var (patient, proxy, _) = await PatientOnHub();
            await OpenChats();
            await Session.Call("NavigateToChat", "ChatUsers[0]");
            await Session.Call("NavigateToSettings");
            await Session.Back();
            Assert.Equal("InstantMessageViewModel", Screen);
            await proxy.Invoke("Send", "2001", "Jane Doe", "Back from settings", Session.Get("ConversationID"), "1001", false, null);
            await WaitUntil(() => Session.Get("ChatMessages") is List<ChatMessage> shown && shown.Any(m => m.Message == "Back from settings"));
            Assert.Single((List<ChatMessage>)Session.Get("ChatMessages"), m => m.Message == "Back from settings");
            patient.Stop();
        }

        [Fact]
        public async Task NewGroupIsCreatedWithItsParticipants()
        {
            await OpenChats();
            await Session.Call("NavigateToAddContact");
            await Session.Call("NavigateToCreatingNewGroup");
            Assert.Equal("InstantMessageNewGroupViewModel", Screen);
            var contacts = (List<ChatContact>)Session.Get("ChatUsers");
            Assert.Equal(new[] { "Jane Doe", "Dr. Amy Lee" }, contacts.Select(c => c.DisplayName));
            var jane = contacts[0];

            // no name: nothing is saved
            Assert.False((bool)await Session.Call("SaveChatGroupInfo"));
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/Chat/CreateOrUpdateChatGroupMembers"));

            // the list's adapter adds each picked contact
            var group = ((InstantMessageNewGroupViewModel)Session.Current).ChatGroupInfo;
            group.GroupMembers.Add(new ChatGroupMember { GroupId = jane.GroupId, MemberId = jane.FriendId, ModifiedBy = 1001 });
            Session.Set("ChatGroupName", "Ortho team");
            Assert.True((bool)await Session.Call("SaveChatGroupInfo"));
            var sent = Posted("/Chat/CreateOrUpdateChatGroupMembers");
            Assert.Equal("Ortho team", (string)sent["GroupName"]);
            Assert.Equal(1001, (long)sent["GroupOwner"]);
            Assert.Equal(2001, (long)Assert.Single(sent["GroupMembers"])["MemberId"]);
            Assert.Equal("InstantMessageContactViewModel", Screen);
        }

        [Fact]
        public async Task GroupIsRenamedLosesAMemberIsLeftAndDeleted()
        {
            await OpenChats();
            await Session.Call("NavigateToChat", "ChatUsers[1]");
            await Session.Call("NavigateToInstantMessageGroup");
            Assert.Equal("IMGroupMembersViewModel", Screen);
            Assert.Equal(2, ((List<ChatContact>)Session.Get("GroupMembers")).Count);

            var group = ((IMGroupMembersViewModel)Session.Current).ChatGroupInfo;
            group.GroupName = " ";
            Assert.False((bool)await Session.Call("UpdateChatGroupInfo"));
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/Chat/UpdateChatGroup"));
            group.GroupName = "Ortho";
            Assert.True((bool)await Session.Call("UpdateChatGroupInfo"));
            Assert.Equal(15001, (int)Posted("/Chat/UpdateChatGroup")["GroupId"]);
            Assert.Equal("Ortho", Session.Get("ChatGroupName"));

            await Session.Call("DeleteGroupMember", "2001");
            Assert.Equal(2001, (long)Posted("/Chat/DeleteChatGroupMember")["MemberId"]);
            Assert.Single((List<ChatContact>)Session.Get("GroupMembers"));

            await Session.Call("ExitChatGroup");
            var exit = Posted("/Account/ExitGroupChatUser");
            Assert.Equal(1001, (long)exit["MemberId"]);
            Assert.Equal(15001, (int)exit["GroupId"]);
            Assert.Equal("InstantMessageContactViewModel", Screen);

            await Session.Back();
            await Session.Call("DeleteGroup");
            Assert.Equal(15001, (int)Posted("/Chat/DeleteChatGroup")["GroupId"]);
        }
    }
}
