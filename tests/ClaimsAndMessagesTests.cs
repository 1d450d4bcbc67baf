using System;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xunit;

namespace Dratador.Tests
{
    public class ClaimsAndMessagesTests : AppTestBase
    {
        public ClaimsAndMessagesTests(StandInFixture fixture) : base(fixture) { }

        /// <summary>Opens the message centre and switches to another folder, as its tabs do.</summary>
        async Task OpenFolder<TViewModel>() where TViewModel : MvvmCross.ViewModels.IMvxViewModel
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowMessageCenterMenu");
            await Open<TViewModel>();
        }

        [Fact]
        public async Task ClaimDetailsShowDxCodesChargesTotalAndTheReport()
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowBillingClaims");
            ((BillingClaimViewModel)Session.Current).BillingClaims[0].ClaimClick.Execute(null);
            await Session.SettleAsync();
            Assert.Equal("BillingClaimDetailsViewModel", Screen);
            Assert.Equal("Jane Doe (F - 04/12/1985)", Session.Get("DisplayLine1"));
            Assert.Equal("Follow Up Visit - 05/20/2025", Session.Get("DisplayLine3"));
            Assert.Equal("Dr. John Smith, Waiting for Provider Approval", Session.Get("DisplayLine4"));
            Assert.Equal("S83.511A", Session.Get("DxCodes"));
            Assert.Equal($"99213 - $120.00{Environment.NewLine}73721 - $450.00{Environment.NewLine}", Session.Get("CptCharges"));
            Assert.Equal("Total - $570", Session.Get("CptChargeTotal"));
            Assert.Contains("ClaimId=7001", Query("/Patient/MyBillingClaimDetails"));

            var report = (TranscriptionFileInfo)await Session.Call("GetTranscriptionFile", "5000", "6000", "1");
            Assert.StartsWith("JVBERi", report.Base64Content);
            Assert.Contains("AppointmentId=5000&TranscriptionId=6000&DictationTypeId=1", Query("/Patient/GetTrascriptionDoc"));
        }

        [Fact]
        public async Task ClaimTotalIsRightOnAPhoneWithACommaDecimalSeparator()
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowBillingClaims");
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                ((BillingClaimViewModel)Session.Current).BillingClaims[0].ClaimClick.Execute(null);
                await Session.SettleAsync();
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal("Total - $570", Session.Get("CptChargeTotal"));
        }

        [Fact]
        public async Task ApproveAndRejectSendOneRequestPerClaim()
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowBillingClaims");
            var claims = (BillingClaimViewModel)Session.Current;
            Assert.NotNull(await claims.ApproveRejectClaim(new ClaimUpdateRequest { ClaimId = 7001, IsApproved = true, MemberId = 1001 }));
            Assert.NotNull(await claims.ApproveRejectClaim(new ClaimUpdateRequest { ClaimId = 7001, IsApproved = false, MemberId = 1001, RejectionComments = "Missing CPT" }));
            var sent = Api.Received.Where(r => r.Path.EndsWith("/Patient/ApproveOrRejectClaims")).Select(r => r.Body).ToList();
            Assert.Equal(2, sent.Count);
            Assert.Contains("\"IsApproved\":true", sent[0]);
            Assert.Contains("\"RejectionComments\":\"Missing CPT\"", sent[1]);
            Assert.Contains("\"IsApproved\":false", sent[1]);
        }

        [Fact]
        public async Task FiltersReloadTheClaimsAndScrollingAsksTheNextPage()
        {
            await SignInSkippingPin();
            await Session.Run("PendingClaimsApprovalCommand");
            Assert.Equal("BillingClaimViewModel", Screen);
            Assert.Contains("\"ClaimStatusIds\":\"122\"", Query("/Patient/MyBillingClaims"));
            Assert.True((bool)Session.Get("HasFilter"));

            new PublishMessage().PublishScheduleDateChangedMessage(new DateTime(2025, 5, 1), new DateTime(2025, 5, 31));
            await WaitUntil(() => Query("/Patient/MyBillingClaims").Contains("2025-05-31"));
            Assert.Contains("\"AppointmentStartDate\":\"2025-05-01\"", Query("/Patient/MyBillingClaims"));

            await Session.Call("LoadData", "true");
            Assert.Contains("\"Page\":2", Query("/Patient/MyBillingClaims"));
            Assert.Equal("Claims (1)", Session.Get("ClaimTitle"));
            Assert.Contains("7001", Json(Session.Get("BillingClaims")));

            new PublishMessage().PublishClearFilterChangedMessage(true);
            await WaitUntil(() => !Query("/Patient/MyBillingClaims").Contains("2025-05-31"));
            var cleared = Query("/Patient/MyBillingClaims");
            Assert.Contains("\"AppointmentStartDate\":\"\"", cleared);
            Assert.Contains("\"ClaimStatusIds\":\"\"", cleared);
            Assert.Contains("\"Page\":1", cleared);
        }

        [Fact]
        public async Task SentListSearchesPagesAndOpensAMessage()
        {
            await OpenFolder<SentListViewModel>();
            Assert.Equal("SentListViewModel", Screen);
            Assert.Contains("Re: Knee MRI results", Json(Session.Get("Sent")));

            await Session.Call("LoadData", "false", "Knee");
            Assert.Contains("MemberId=1001&SearchString=Knee&PageIndex=1", Query("/Message/Sent"));
            await Session.Call("LoadData", "true", "Knee");
            Assert.Contains("PageIndex=2", Query("/Message/Sent"));
            Assert.Contains("Re: Knee MRI results", Json(Session.Get("Sent")));

            var list = (SentListViewModel)Session.Current;
            list.SentDetailCommand.Execute(list.Sent.Messages[0]);
            await Session.SettleAsync();
            Assert.Equal("SentDetailViewModel", Screen);
            Assert.Equal("Yes, we will go over them on Monday.", Session.Get("SentMessageBody"));
            Assert.Contains("MessageId=8002&MemberId=1001", Query("/Message/MessageDetails"));
        }

        [Fact]
        public async Task DraftsListAndOpenADraftAndOfflineAlerts()
        {
            await OpenFolder<DraftListViewModel>();
            Assert.Equal("DraftListViewModel", Screen);
            var list = (DraftListViewModel)Session.Current;
            list.DraftDetailCommand.Execute(list.Draft.Messages[0]);
            await Session.SettleAsync();
            Assert.Equal("DraftDetailViewModel", Screen);
            Assert.Equal("Draft: physical therapy twice a week", Session.Get("DraftMessageBody"));

            await Session.Back();
            Connectivity.NetworkAccess = NetworkAccess.None;
            try { await Session.Call("LoadData", "false", "plan"); }
            finally { Connectivity.NetworkAccess = NetworkAccess.Internet; }
            Assert.Equal("No internet available", LastAlert);
        }

        [Fact]
        public async Task ComposeSendsTheMessage()
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowMessageCenterMenu");
            await Session.Run("ComposeMailClick");
            Assert.Equal("ComposeMailViewModel", Screen);
            var answer = (Compose)await Session.Call("ComposeSend", "drsmith", "2001", "Knee MRI follow-up", "Please book the MRI.");
            Assert.Equal(8004, answer.MessageId);
            var sent = Api.Received.Last(r => r.Path.EndsWith("/Message/Compose")).Body;
            Assert.Contains("\"MessageSubject\":\"Knee MRI follow-up\",\"MessageBody\":\"Please book the MRI.\",\"MessageTO\":\"2001\"", sent);
            Assert.Contains("\"MessageFrom\":\"drsmith\"", sent);
        }
    }
}
