using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Xunit;

namespace Dratador.Tests
{
    public class ProviderPatientsTests : AppTestBase
    {
        public ProviderPatientsTests(StandInFixture fixture) : base(fixture)
        {
            // The invite screen's Online and In person buttons set these.
            Constants.IsPatientOnline = false;
            Constants.IsPatientInPerson = false;
        }

        /// <summary>Signs in as the provider and opens a screen as the phone's side menu does.</summary>
        async Task SignInAndOpen<TViewModel>(string user = "drsmith") where TViewModel : IMvxViewModel
        {
            await SignInSkippingPin(user);
            await Open<TViewModel>();
        }

        /// <summary>Patients menu, the first patient's overview, and its first case.</summary>
        async Task OpenCase(string user = "drsmith")
        {
            await SignInAndOpen<ProviderPatientListViewModel>(user);
            var list = (ProviderPatientListViewModel)Session.Current;
            await list.NavigateToPatientOverviewViewModel(list.ProviderPatientList.ProviderPatients[0]);
            await Session.SettleAsync();
        }

        /// <summary>From the overview, the case details of the patient's first episode.</summary>
        async Task OpenCaseDetails()
        {
            await OpenCase();
            var overview = (ProviderPatientOverviewViewModel)Session.Current;
            await overview.NavigateToPatientCaseDetailsViewModel(overview.ProviderPatientEpisodeList[0]);
            await Session.SettleAsync();
        }

        [Fact]
        public async Task PatientListLoadsAndSearches()
        {
            await SignInAndOpen<ProviderPatientListViewModel>();
            Assert.Equal("ProviderPatientListViewModel", Screen);
            Assert.Contains("Jane Doe", Json(Session.Get("GroupedPatientList")));
            await Session.Call("GetPatientList", "false", "Jane");
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetPatientList") && r.QueryString.Contains("MemberId=1001") && r.QueryString.Contains("SearchString=Jane") && r.QueryString.Contains("Page=1"));
            // Scrolling on asks for page 2; its empty answer keeps the patients already shown.
            await Session.Call("GetPatientList", "true", "Jane");
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetPatientList") && r.QueryString.Contains("Page=2"));
            Assert.Contains("Jane Doe", Json(Session.Get("GroupedPatientList")));
        }

        [Fact]
        public async Task OverviewAndCaseDetails()
        {
            await OpenCase();
            Assert.Equal("ProviderPatientOverviewViewModel", Screen);
            Assert.Equal("Jane Doe", Session.Get("PatientName"));
            Assert.Equal("F 04/12/1985(40)", Session.Get("PatientGender"));
            Assert.Equal("5550100202", Session.Get("PatientPhoneNumber"));
            await Session.Call("NavigateToPatientCaseDetailsViewModel", "ProviderPatientEpisodeList[0]");
            Assert.Equal("ProviderPatientCaseDetailsViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetCaseDetials") && r.QueryString.Contains("EpisodeId=4001") && r.QueryString.Contains("MemberId=1001"));
            Assert.Equal("C-4001", Session.Get("PatientCaseNumber"));
            Assert.Equal("Mary Major", Session.Get("PatientAttorney"));
            Assert.Equal("1 / 2", Session.Get("AppointmentsCount"));
            Assert.Contains("WC-778899", Json(Session.Get("PatientInsuranceList")));
        }

        [Fact]
        public async Task CaseAppointmentsUpcomingAndPast()
        {
            await OpenCaseDetails();
            await Session.Call("NavigateToPatientAppointmentsViewModel");
            Assert.Equal("ProviderPatientAppointmentViewModel", Screen);
            Assert.Contains("2025-06-16", Json(Session.Get("ProviderPatientUpcomingAppointmentList")));
            Assert.Contains("2025-05-20", Json(Session.Get("ProviderPatientPastAppointmentList")));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetProviderPatientUpcomingAppointments") && r.QueryString.Contains("EpisodeId=4001"));
            // The second page of each list joins the visits the screens show.
            await Session.Call("GetPastAppointmentData", "true");
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetProviderPatientPastAppointments") && r.QueryString.Contains("Page=2"));
            Assert.Matches("2025-05-20.*2025-04-15", Json(Session.Get("ProviderPatientPastAppointmentList")));
            await Session.Call("GetUpcomingAppointmentData", "true");
            Assert.Matches("2025-06-16.*2025-07-14", Json(Session.Get("ProviderPatientUpcomingAppointmentList")));
        }

        [Fact]
        public async Task AssessmentsByBodyPartAndSide()
        {
            await OpenCaseDetails();
            await Session.Call("NavigateToPatientAssessmentsViewModel");
            Assert.Equal("ProviderPatientAssessmentsViewModel", Screen);
            Assert.Contains("Knee", Json(Session.Get("ProviderPatientAssesmentBodyPartList")));
            var sides = await Session.Call("GetProviderPatientAssesmentsBodyPartSides", "12");
            Assert.Contains("Right", Json(sides));
            // As the body part's list does: the side's first page, two items a page.
            Session.Set("BodyPartId", "12");
            Session.Set("BodyPartSideId", "2");
            Session.Set("ItemsPerPage", "2");
            var assessments = await Session.Call("GetProviderPatientAssesments", "false");
            Assert.Contains("S83.511A", Json(assessments));
            var sent = Api.Received.Single(r => r.Path.EndsWith("/Patient/GetProviderPatientAssesments"));
            Assert.Contains("\"BodyPartSideId\":2", System.Uri.UnescapeDataString(sent.QueryString));
            // The one assessment is the whole list: the same page again comes from memory, with no Next.
            await Session.Call("GetProviderPatientAssesments", "false");
            Assert.Single(Api.Received, r => r.Path.EndsWith("/Patient/GetProviderPatientAssesments"));
            Assert.Contains("\"EnableNext\":false", Json(sides));
        }

        [Fact]
        public async Task DocumentsAndCareTeam()
        {
            await OpenCaseDetails();
            await Session.Call("NavigateToPatientDocumentsViewModel");
            Assert.Equal("ProviderPatientDocumentsViewModel", Screen);
            Assert.Contains("report_5000.pdf", Json(Session.Get("ProviderPatientDocumentList")));
            var file = await Session.Call("GetPatientDocumentFile", "report_5000.pdf");
            Assert.StartsWith("JVBERi", Json(file).Split("Base64Content\":\"")[1]);
            await Session.Back();
            await Session.Call("NavigateToPatientCareTeamViewModel");
            Assert.Equal("ProviderPatientCareTeamViewModel", Screen);
            Assert.Contains("Dr. John Smith", Json(Session.Get("GroupedCareTeamList")));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetCareTeamMemberList") && r.QueryString.Contains("EpisodeId=4001"));
        }

        [Fact]
        public async Task ErxPageOpensForTheRegisteredPrescriber()
        {
            await OpenCase();
            Assert.Equal(true, await Session.Call("LoadErxUrl"));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/EazyScripts/GetPatientAddEazyMedication") && r.QueryString.Contains("PatientId=3001") && r.QueryString.Contains("MemberId=1001"));
            await Session.Call("NavigateToErxViewmodel");
            Assert.Equal("ERXViewModel", Screen);
            Assert.Equal("http://127.0.0.1/erx/sample", Session.Get("IFrameUrl"));
        }

        [Fact]
        public async Task AMemberNotRegisteredForErxGetsTheServersMessage()
        {
            await OpenCase("drlee");
            Assert.Equal(false, await Session.Call("LoadErxUrl"));
            Assert.Equal("You are not registered for eRx. Please contact your administrator.", Session.Get("Errormessage"));
            Assert.Equal("ProviderPatientOverviewViewModel", Screen);
        }

        [Fact]
        public async Task InviteAPatientInPerson()
        {
            await SignInAndOpen<InviteViewModel>();
            Assert.Equal("InviteViewModel", Screen);
            Session.Set("PatientName", "Ann  Marie Lee");
            Session.Set("PatientEmail", "ann.lee@example.com");
            Session.Set("PatientPhoneNumber", "5550100404");
            Session.Set("PatientDOB", "01-02-1990");
            Session.Set("AppointmentDate", "07-01-2026");
            Session.Set("Comments", "Knee pain");
            // The In person button, then a location from the list it opens.
            Constants.IsPatientInPerson = true;
            Session.Set("PatientLocationNameSearchString", "Main");
            for (var i = 0; i < 20 && Session.Get("Locations") == null; i++)
                await Task.Delay(100);
            Assert.Contains("Main Street Clinic", Json(Session.Get("Locations")));
            Session.Set("LocationId", "20");
            Assert.Equal(true, await Session.Call("SendInviteRequest"));
            var sent = Api.Received.Single(r => r.Path.EndsWith("/Admin/SaveAppointmentRequestLatest"));
            Assert.Contains("\"PatienFirstName\":\"Ann\"", sent.Body);
            Assert.Contains("\"PatientLastName\":\"Marie Lee\"", sent.Body);
            Assert.Contains("\"Contact\":\"5550100404\"", sent.Body);
            Assert.Contains("\"LocationId\":20", sent.Body);
            Assert.Contains("\"GeneralAppointmentType\":2", sent.Body);
        }

        [Fact]
        public async Task InviteAPatientOnline()
        {
            await SignInAndOpen<InviteViewModel>();
            Session.Set("PatientName", "Ann Lee");
            Session.Set("PatientEmail", "ann.lee@example.com");
            Session.Set("PatientPhoneNumber", "5550100404");
            Session.Set("AppointmentDate", "07-01-2026");
            // The Online choice alone.
            Constants.IsPatientOnline = true;
            Assert.Equal(true, await Session.Call("SendInviteRequest"));
            Assert.Contains("\"GeneralAppointmentType\":1", Sent("/Admin/SaveAppointmentRequestLatest"));
        }

        [Fact]
        public async Task InviteChecksEmailPhoneAndInPerson()
        {
            await SignInAndOpen<InviteViewModel>();
            Session.Set("PatientName", "Ann Lee");
            Session.Set("PatientEmail", "ann.lee@example");
            await Session.Call("SendInviteRequest");
            Assert.Equal("Please enter the valid Email address.", LastAlert);
            Session.Set("PatientEmail", "ann.lee@example.com");
            Session.Set("PatientPhoneNumber", "555010040");
            await Session.Call("SendInviteRequest");
            Assert.Equal("Please enter the 10 digit PhoneNumber", LastAlert);
            Session.Set("PatientPhoneNumber", "0000000000");
            await Session.Call("SendInviteRequest");
            Assert.Equal("Please enter the valid PhoneNumber", LastAlert);
            // Neither Online nor In person chosen: the check asks for one of them.
            Session.Set("PatientPhoneNumber", "5550100404");
            Assert.Equal(false, await Session.Call("SendInviteRequest"));
            Assert.Equal("Please select the Online  or In Person", LastAlert);
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/Admin/SaveAppointmentRequestLatest"));
        }
    }
}
