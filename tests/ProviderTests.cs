using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xunit;

namespace Dratador.Tests
{
    public class ProviderTests : AppTestBase
    {
        public ProviderTests(StandInFixture fixture) : base(fixture) { }

        /// <summary>Signs in as the provider, skips the PIN and goes back from the dashboard to the home.</summary>
        async Task SignInToHome()
        {
            await SignInSkippingPin();
            await Session.Back();
        }

        [Fact]
        public async Task ProviderHomeOpensTheDashboardWithCountsAndTabs()
        {
            await SignInSkippingPin();
            Assert.Equal("DashboardViewModel", Screen);
            Assert.Equal(1, Session.Get("ClaimsPendingCount"));
            await Session.Back();
            Assert.Equal("MainViewModel", Screen);
            Assert.Contains("My_Schedule", JsonConvert.SerializeObject(Session.Get("TabMenuList")));
        }

        [Fact]
        public async Task ClaimsListShowsTheProvidersClaims()
        {
            await SignInToHome();
            await Session.Call("ShowBillingClaims");
            Assert.Equal("BillingClaimViewModel", Screen);
            Assert.Equal("Claims (1)", Session.Get("ClaimTitle"));
            Assert.Contains("7001", JsonConvert.SerializeObject(Session.Get("BillingClaims")));
        }

        [Fact]
        public async Task InboxListsTheMessages()
        {
            await SignInToHome();
            await Session.Call("ShowMessageCenterMenu");
            Assert.Equal("InboxListViewModel", Screen);
            Assert.Contains("\"FirstName\":\"Jane\"", JsonConvert.SerializeObject(Session.Get("Inbox")));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Message/Inbox") && r.QueryString.Contains("MemberId=1001"));
        }
    
        [Fact]
        public async Task ScheduleLoadsTheDaysAppointmentsGroupedByLocation()
        {
            await SignInToHome();
            await Session.Call("ShowSchedules");
            Assert.Equal("ScheduleViewModel", Screen);
            Assert.Equal("Schedules (1)", Session.Get("ScheduleTitle"));
            Assert.Contains("Main Street Clinic (1)", JsonConvert.SerializeObject(Session.Get("GroupedSchedules")));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/ProviderSchedules"));
        }
    }
}
