// Starts the program as the console host does, against the backend stand-in run in-process.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dratador.Mobile.Core.SignalR;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Dratador.Host;
using Dratador.Stubs.ApiServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dratador.Tests
{
    public class StandInFixture : IDisposable
    {
        public ApiStandIn Api { get; } = ApiStandIn.Start();

        public void Dispose() => Api.Dispose();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<StandInFixture>
    {
    }

    [Collection("app")]
    public abstract class AppTestBase
    {
        protected readonly ApiStandIn Api;
        protected readonly string PhoneFolder = Path.Combine(Path.GetTempPath(), "dratador-test-" + Guid.NewGuid().ToString("N"));
        protected HostSession Session;

        protected AppTestBase(StandInFixture fixture)
        {
            Api = fixture.Api;
            while (Api.Received.TryDequeue(out _)) { }
        }

        /// <summary>A new start of the app on the same phone (same files).</summary>
        protected async Task<HostSession> StartApp()
        {
            HostSetup.Configure(Api.BaseUrl, PhoneFolder);
            DropEarlierHubClient();
            Session = new HostSession();
            await Session.StartAsync();
            return Session;
        }

        /// <summary>
        /// The chat hub client is one per process; a new start of the app is a new process on a
        /// phone, so the one an earlier start made is closed and forgotten.
        /// </summary>
        static void DropEarlierHubClient()
        {
            var instance = typeof(ChatHubClient).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            if (instance.GetValue(null) is ChatHubClient earlier)
            {
                typeof(ChatHubClient).GetField("_isAppActive", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(earlier, false);
                earlier.CloseHub();
                GC.SuppressFinalize(earlier); // its finalizer belongs to the ended process, not to the next start's container
                instance.SetValue(null, null);
            }
        }

        /// <summary>A first start as the member: signs in and skips creating a PIN, which opens the member's home.</summary>
        protected async Task SignInSkippingPin(string user = "drsmith")
        {
            await StartApp();
            await SignIn(user);
            await Session.Run("SkipPinCreation");
        }

        /// <summary>Opens a screen the phone opens from its side menu or an activity, through the navigation service.</summary>
        protected async Task<TViewModel> Open<TViewModel>() where TViewModel : IMvxViewModel
        {
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<TViewModel>();
            await Session.SettleAsync();
            return Session.Setup.Presenter.Stack.OfType<TViewModel>().Last();
        }

        protected static string Json(object value) => JsonConvert.SerializeObject(value);

        /// <summary>The query string (unescaped) and the body of the last request to a path.</summary>
        protected string Query(string path) => Uri.UnescapeDataString(Api.Received.Last(r => r.Path.EndsWith(path)).QueryString);

        protected string Sent(string path) => Api.Received.Last(r => r.Path.EndsWith(path)).Body;

        /// <summary>Waits (ten seconds at most) for what a screen loads in the background.</summary>
        protected static async Task WaitUntil(Func<bool> done)
        {
            for (var i = 0; i < 100 && !done(); i++)
                await Task.Delay(100);
        }

        protected string Screen => Session.Current?.GetType().Name;

        protected string LastAlert => Session.Setup.Dialogs.Shown.LastOrDefault();

        /// <summary>Types a PIN's four digits; the fourth digit starts the check.</summary>
        protected async Task EnterPin(string pin)
        {
            for (var i = 0; i < 4; i++)
                Session.Set("Code" + (i + 1), pin[i].ToString());
            await Session.SettleAsync(600);
        }

        protected async Task SignIn(string user = "drsmith", string password = "Passw0rd!")
        {
            Session.Set("Username", user);
            Session.Set("Password", password);
            var alerts = Session.Setup.Dialogs.Shown.Count;
            await Session.Run("LoginCommand");
            for (var i = 0; i < 100 && Screen == "LoginViewModel" && Session.Setup.Dialogs.Shown.Count == alerts; i++)
                await Task.Delay(100);
            await Session.SettleAsync();
        }
    }
}
