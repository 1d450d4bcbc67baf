using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratador.Tests
{
    public class InstantMessageTests : AppTestBase
    {
        public InstantMessageTests(StandInFixture fixture) : base(fixture) { }

        async Task OpenChats()
        {
            await StartApp();
            await SignIn();
            await Session.Run("SkipPinCreation");
            await Session.Back();
            await Session.Call("ShowInstantMessageing");
        }

        [Fact]
        public async Task G1_ChatSendsToTheOtherMemberAndShowsTheirAnswer()
        {
            // The patient is a second hub client, as her phone would be.
            var patient = new HubConnection(Api.BaseUrl + "/signalr", true);
            var proxy = patient.CreateHubProxy("chatHub");
            var received = new List<JObject>();
            proxy.On<JObject>("addMessage", m => { lock (received) received.Add(m); });
            await patient.Start();
            await proxy.Invoke("heartbeat", "2001");

            await OpenChats();
            Assert.Equal("InstantMessageContactViewModel", Screen);
            await Session.Call("NavigateToChat", "ChatUsers[0]");
            Assert.Equal("InstantMessageViewModel", Screen);
            Session.Set("ChatMessage", "Hello Jane");
            await Session.Run("ChatSendCommand");
            await Task.Delay(500);
            lock (received)
                Assert.Contains(received, m => (string)m["Message"] == "Hello Jane" && (string)m["FromId"] == "1001");

            await proxy.Invoke("Send", "2001", "Jane Doe", "Hi doctor", Session.Get("ConversationID"), "1001", false, null);
            await Session.SettleAsync(800);
            Assert.Contains("Hi doctor", JsonConvert.SerializeObject(Session.Get("ChatMessages")));
            patient.Stop();
        }

        [Fact]
        public async Task G2_ContactsListTheChatsAndCallsListTheHistory()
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
    }
}
