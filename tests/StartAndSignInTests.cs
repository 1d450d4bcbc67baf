using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Dratador.Tests
{
    public class StartAndSignInTests : AppTestBase
    {
        public StartAndSignInTests(StandInFixture fixture) : base(fixture) { }

        [Fact]
        public async Task FirstStartShowsLoginAndAStoredPinStartsAtPinEntry()
        {
            await StartApp();
            Assert.Equal("LoginViewModel", Screen);

            await SignIn();
            Assert.Equal("PinEntryViewModel", Screen);
            await EnterPin("1234");
            await EnterPin("1234");
            Assert.Equal("DashboardViewModel", Screen);

            await StartApp();
            Assert.Equal("PinEntryViewModel", Screen);
        }

        [Fact]
        public async Task SignInSendsTheCredentialsAndAnEmptyUserIdIsRefused()
        {
            await StartApp();
            await SignIn("", "Passw0rd!");
            Assert.Equal("Please enter the UserId", LastAlert);
            Assert.Equal("LoginViewModel", Screen);

            await SignIn();
            Assert.Contains(Api.Received, r => r.Path == "/api/Account/" && r.QueryString.Contains("UserName=drsmith"));
            Assert.Equal("PinEntryViewModel", Screen);
        }
    
        [Fact]
        public async Task CreatingAPinNeedsAMatchingConfirmation()
        {
            await StartApp();
            await SignIn();
            await EnterPin("1234");
            Assert.Equal("Confirm PIN", Session.Get("Message"));
            await EnterPin("4321");
            Assert.Equal("PIN and Confirm PIN does not match", Session.Get("Message"));
            Assert.Equal("PinEntryViewModel", Screen);

            await EnterPin("1234");
            Assert.Equal("DashboardViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path == "/api/Account/GenerateMemberPin" && r.Body.Contains("1234"));
        }

        [Fact]
        public async Task NextStartSignsInWithThePinAndRefusesAWrongOne()
        {
            await StartApp();
            await SignIn();
            await EnterPin("1234");
            await EnterPin("1234");

            await StartApp();
            Assert.Equal("PinEntryViewModel", Screen);
            await EnterPin("9999");
            Assert.Equal("Invalid PIN!", Session.Get("Message"));
            Assert.Equal("PinEntryViewModel", Screen);

            await EnterPin("1234");
            Assert.Equal("DashboardViewModel", Screen);
        }
    }
}
