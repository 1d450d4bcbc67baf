using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Microsoft.AspNet.SignalR.Client;
using MvvmCross;
using MvvmCross.Navigation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xunit;

namespace Dratador.Tests
{
    public class TelemedicineTests : AppTestBase
    {
        public TelemedicineTests(StandInFixture fixture) : base(fixture) { }

        /// <summary>The provider opens Telemedicine from the tab menu, as the phone's menu item does.</summary>
        async Task OpenTelemedicine()
        {
            await SignInSkippingPin("drsmith");
            await Open<TeleMedicineViewModel>();
        }

        /// <summary>Joins the first upcoming visit's video call, as the visit's actions dialog does.</summary>
        async Task JoinVideoVisit()
        {
            await OpenTelemedicine();
            var list = (TeleMedicineViewModel)Session.Current;
            await list.NavigateToVideoChat(list.TelemedicineUpcomingAppointmentList.ScheduleList[0]);
            await Session.SettleAsync();
            Assert.Equal(true, await Session.Call("GetAppointmentVideoChat"));
        }

        static async Task Offline(Func<Task> action)
        {
            Connectivity.NetworkAccess = NetworkAccess.None;
            try { await action(); }
            finally { Connectivity.NetworkAccess = NetworkAccess.Internet; }
        }

        [Fact]
        public async Task TelemedicineListsVisitsByDayAndFiltersThem()
        {
            await OpenTelemedicine();
            Assert.Equal("TeleMedicineViewModel", Screen);
            Assert.Contains("\"HeaderTitle\":\"Jun 02   1  Visits\"", Json(Session.Get("GroupedTelemedicineUpcoming")));
            Assert.Contains("\"HeaderTitle\":\"Jun 02    1  Visits\"", Json(Session.Get("GroupedTelemedicinePast")));
            Assert.Contains("Completed", Json(Session.Get("VirtualVisitStatusesList")));

            Session.Set("VirtualVisitStatusId", "1,2");
            await Session.Call("GetTelemedicinePastAppointmentList", "false", "Jane", "2025-06-01", "2025-06-07");
            var search = Query("/Patient/TelMedProviderSchedules");
            Assert.Contains("\"DisplayMode\":2", search);
            Assert.Contains("\"PatientSearchString\":\"Jane\"", search);
            Assert.Contains("\"AppointmentStartDate\":\"2025-06-01\"", search);
            Assert.Contains("\"AppointmentEndDate\":\"2025-06-07\"", search);
            Assert.Contains("\"VirtualVisitStatusIds\":\"1,2\"", search);
        }

        [Fact]
        public async Task ScrollingAsksTheNextPageOnceAndKeepsTheVisitsShown()
        {
            await OpenTelemedicine();
            await Session.Call("GetTelemedicineUpcomingAppointmentList", "true");
            Assert.Contains("\"Page\":2", Query("/Patient/TelMedProviderSchedules"));
            Assert.Contains("Jane Doe", Json(Session.Get("GroupedTelemedicineUpcoming")));

            // page 2 was empty: a further scroll sends nothing until a load from the start
            var asked = Api.Received.Count(r => r.Path.EndsWith("/Patient/TelMedProviderSchedules"));
            await Session.Call("GetTelemedicineUpcomingAppointmentList", "true");
            Assert.Equal(asked, Api.Received.Count(r => r.Path.EndsWith("/Patient/TelMedProviderSchedules")));
        }

        [Fact]
        public async Task ThePastListAsksItsOwnNextPage()
        {
            await OpenTelemedicine();
            await Session.Call("GetTelemedicineUpcomingAppointmentList", "true");
            await Session.Call("GetTelemedicinePastAppointmentList", "true");
            var past = Query("/Patient/TelMedProviderSchedules");
            Assert.Contains("\"DisplayMode\":2", past);
            Assert.Contains("\"Page\":2", past);
        }

        [Fact]
        public async Task OfflineTheListsAlertAndAskNothing()
        {
            await OpenTelemedicine();
            var asked = Api.Received.Count;
            await Offline(() => Session.Call("GetTelemedicineUpcomingAppointmentList"));
            Assert.Equal("No internet available", LastAlert);
            Assert.Equal(asked, Api.Received.Count);
        }

        [Fact]
        public async Task SendsThePatientTheVisitLinkBySmsAndByEmail()
        {
            await OpenTelemedicine();
            Assert.Equal(true, await Session.Call("PostSendPatientMailORSMS", "5002", "5550100202", "null"));
            Assert.Contains("\"AppointmentId\":5002,\"EmailId\":null,\"MobileNumber\":\"5550100202\",\"CreatedBy\":1001", Sent("/VideoChat/SendPatientMailORSMS"));
            Assert.Equal(true, await Session.Call("PostSendPatientMailORSMS", "5002", "null", "jane.doe@example.com"));
            Assert.Contains("\"EmailId\":\"jane.doe@example.com\"", Sent("/VideoChat/SendPatientMailORSMS"));

            // a visit without an id: the server refuses it
            Assert.Equal(false, await Session.Call("PostSendPatientMailORSMS", "null", "5550100202", "null"));
            Assert.Equal("Please try again", LastAlert);
        }

        [Fact]
        public async Task VideoVisitJoinsReportsEventsAndChecksOut()
        {
            await JoinVideoVisit();
            Assert.Equal("VideoChatViewModel", Screen);
            Assert.Equal("Jane Doe", Session.Get("DisplayName"));
            Assert.Contains("SessionId=sample-session-5002&ProviderId=1001", Query("/VideoChat/StartAppointmentVideoChat"));
            Assert.Contains("\"TokenId\":\"sample-video-token\"", Json(Session.Get("VideoChatModel")));

            Session.Set("VirtualDetailsStatusId", "229");
            Session.Set("VirtualDetailsEventName", "Waiting for provider");
            Assert.Equal(true, await Session.Call("PostVirtualDetails"));
            var events = Sent("/Patient/PublishVideoConferenceUpdates");
            Assert.Contains("\"AppointmentId\":5002", events);
            Assert.Contains("\"StatusId\":229", events);
            Assert.Contains("\"eventName\":\"Waiting for provider\"", events);
            Assert.Contains("\"SessionId\":\"sample-session-5002\"", events);

            Assert.Equal(true, await Session.Call("PostUpdateAppointmentStatus", "", "39"));
            Assert.Contains("\"AppointmentId\":5002,\"MemberId\":1001,\"StatusId\":39", Sent("/Patient/UpdateAppStatus"));
        }

        [Fact]
        public async Task OfflineNeitherTheCallNorItsScreensOpen()
        {
            await OpenTelemedicine();
            var list = (TeleMedicineViewModel)Session.Current;
            await Offline(() => list.NavigateToVideoChat(list.TelemedicineUpcomingAppointmentList.ScheduleList[0]));
            Assert.Equal("No internet connection.", LastAlert);
            Assert.Equal("TeleMedicineViewModel", Screen);

            await list.NavigateToVideoChat(list.TelemedicineUpcomingAppointmentList.ScheduleList[0]);
            await Session.SettleAsync();
            await Session.Call("GetAppointmentVideoChat");
            await Offline(async () =>
            {
                await Session.Call("NavigateToDocumentUploadViewModel");
                await Session.Call("NavigateToClinicalPatientDemographicsViewModel");
            });
            Assert.Equal(new[] { "No internet connection.", "No internet connection." }, Session.Setup.Dialogs.Shown.TakeLast(2));
            Assert.Equal("VideoChatViewModel", Screen);
        }

        [Fact]
        public async Task ReschedulesTheVisitNowOrLater()
        {
            await JoinVideoVisit();
            Assert.Equal(true, await Session.Call("PostRescheduleAppointment", "06-09-2025 10:00 AM", "06-09-2025 10:30 AM", "patient unavailable"));
            Assert.Contains("\"StartDateTime\":\"2025-06-09T10:00:00\",\"EndDateTime\":\"2025-06-09T10:30:00\",\"AppointmentId\":5002,\"Reason\":\"patient unavailable\",\"CreatedBy\":1001",
                Sent("/Patient/RescheduleTelMedAppointment"));
            Assert.Equal(true, await Session.Call("PostRescheduleAppointmentLater"));
            Assert.Contains("\"AppointmentId\":5002,\"CreatedBy\":1001", Sent("/Patient/RescheduleTelMedAppLater"));

            // the phone's dialog asks for a reason first; the server refuses an empty one
            Assert.Equal(false, await Session.Call("PostRescheduleAppointment", "06-09-2025 10:00 AM", "06-09-2025 10:30 AM", ""));
            Assert.Equal("Unable to post the appointment", LastAlert);
        }

        [Fact]
        public async Task BooksAFollowUpAfterTheVisit()
        {
            await JoinVideoVisit();
            Assert.Equal(new[] { "Start Time", "09:00 AM", "09:30 AM" }, (List<string>)Session.Get("FromAppointmentTimeSlotsNames"));
            await Session.Call("LoadAppointmentData");
            Assert.Equal(new[] { "Select", "Follow Up Visit", "New Patient Visit" }, (List<string>)Session.Get("AppointmentTypeNames"));
            Session.Set("PracticeLocationName", "Main Street Clinic");
            await WaitUntil(() => Session.Get("ProviderNames") != null);
            Assert.Equal(new[] { "Select", "Dr. John Smith" }, (List<string>)Session.Get("ProviderNames"));

            Session.Set("ProviderName", "Select");
            Assert.Equal(false, await Session.Call("PostQuickAppointment"));
            Assert.Equal("Please Enter the Provider", LastAlert);
            Session.Set("ProviderName", "Dr. John Smith");
            Assert.Equal(false, await Session.Call("PostQuickAppointment"));
            Assert.Equal("Please Enter the DateOfService", LastAlert);

            Session.Set("DateOfService", "06-09-2025 09:00 AM");
            Assert.Equal(true, await Session.Call("PostQuickAppointment"));
            Assert.Equal("Appointment is Created successfully.", LastAlert);
            var booked = Sent("/Admin/BookQuickAppointment");
            foreach (var field in new[] { "\"FirstName\":\"Jane\"", "\"LastName\":\"Doe\"", "\"DOB\":\"04/12/1985\"", "\"AppointmentTypeId\":47", "\"PracticeLocationId\":20",
                "\"ProviderId\":1001", "\"AppointmentDate\":\"06-09-2025 09:00 AM\"", "\"PatientId\":3001", "\"EpisodeId\":4001" })
                Assert.Contains(field, booked);
            Assert.Equal("ScheduleViewModel", Screen);
        }

        [Fact]
        public async Task PatientInfoDuringTheCallShowsTheClinicalSummary()
        {
            await JoinVideoVisit();
            await Session.Call("NavigateToClinicalPatientDemographicsViewModel");
            Assert.Equal("ClinicalPatientDemographicsViewModel", Screen);
            Assert.Contains("\"PatientName\":\"Jane Doe\"", Json(Session.Get("PatientClinicalDemographics")));
            Assert.Contains("\"AppointmentCount\":2", Json(Session.Get("ClinicalAppointmentCounts")));
            Assert.NotNull(Session.Get("ClinicalAllergyMedicationCaseMemo"));
            Assert.NotNull(Session.Get("ClinicalAssesmentsDetailList"));
            Assert.Contains("\"Id\":5000", Json(Session.Get("ClinicalPastAppointmentList")));
            Assert.NotNull(Session.Get("ClinicalUpcomingAppointmentList"));
            Assert.Contains("Dr. John Smith", Json(Session.Get("ProvidersTypeList")));
            Assert.Contains("Follow Up Visit", Json(Session.Get("AppointmentTypeList")));

            Session.Set("ProviderId", "1001");
            Session.Set("AppointmentTypeId", "1");
            await Session.Call("GetClinicalPastApoointmentDetails");
            Assert.Contains("AppointmentId=5002&ProviderId=1001&AppointmentTypeId=1", Query("/Patient/GetClinicalPastAppointment"));

            var report = (Attachment)await Session.Call("GetClinicalAppointmentReport", "5000", "1", "Report_20250520.pdf");
            Assert.StartsWith("JVBERi", report.Content);

            // the past visit's assessment report, as its row's button asks for it
            var visit = ((ClinicalAppointmentList)Session.Get("ClinicalPastAppointmentList")).ClinicalAppointments[0];
            Assert.True(await ((ClinicalPatientDemographicsViewModel)Session.Current).LoadAssesmentDetails(visit.EpisodeTreatmentEncryptedId));
            Assert.Contains("Treatment Summary", (string)Session.Get("Assesmentstring"));
            Assert.Equal("?enc=c2FtcGxl", Query("/Patient/TreatmentSummary"));
        }

        [Fact]
        public async Task SharesDocumentsDuringTheCall()
        {
            await JoinVideoVisit();
            await Session.Call("NavigateToDocumentUploadViewModel");
            Assert.Equal("VideoCallDocumentUploadViewModel", Screen);
            Assert.Contains("knee_photo.png", Json(Session.Get("PatientUploadedDocuments")));
            await WaitUntil(() => Session.Get("ImageExtensions") != null);
            Assert.Equal(new[] { ".jpg", ".jpeg", ".png" }, (string[])Session.Get("ImageExtensions"));

            // the phone hands over the picked photo as base64
            Directory.CreateDirectory(PhoneFolder);
            var photo = Path.Combine(PhoneFolder, "knee_today.jpg");
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 });
            Session.Set("Descreption", "Swelling this morning");
            var upload = (VideoCallDocumentUploadViewModel)Session.Current;
            Assert.True(await upload.PostPatientDocuments(new List<Attachment> { new Attachment { Name = "knee_today.jpg", Content = Convert.ToBase64String(File.ReadAllBytes(photo)), AttachmentType = "image/jpeg" } }));
            var sent = Sent("/Patient/PatientFileUploadFromVideoCall");
            Assert.Contains("\"SessionId\":\"sample-session-5002\"", sent);
            Assert.Contains("\"Name\":\"knee_today.jpg\"", sent);
            Assert.Contains("\"Description\":\"Swelling this morning\"", sent);

            var file = await upload.GetPatientUploadedDocumentFile("knee_photo.png");
            Assert.StartsWith("JVBERi", file.Base64Content);
        }

        [Fact]
        public async Task DocumentsSharedFromPatientInfoGoToTheCallsSession()
        {
            await JoinVideoVisit();
            await Session.Call("NavigateToClinicalPatientDemographicsViewModel");
            await Session.Call("NavigateToDocumentUploadViewModel");
            Assert.Equal("VideoCallDocumentUploadViewModel", Screen);
            await ((VideoCallDocumentUploadViewModel)Session.Current).PostPatientDocuments(new List<Attachment> { new Attachment { Name = "a.jpg", Content = "AQID" } });
            Assert.Contains("\"SessionId\":\"sample-session-5002\"", Sent("/Patient/PatientFileUploadFromVideoCall"));
        }

        [Fact]
        public async Task ProviderStartsTheTelehealthCallFromTheScheduleAndThePatientJoins()
        {
            // the patient's phone, connected to the chat hub
            var patient = new HubConnection(Api.BaseUrl + "/signalr", true);
            var proxy = patient.CreateHubProxy("chatHub");
            var calls = new List<JObject>();
            proxy.On<JObject>("StartVideoChat", v => { lock (calls) calls.Add(v); });
            await patient.Start();
            try
            {
                await proxy.Invoke("heartbeat", "2001");

                await SignInSkippingPin("drsmith");
                await Session.Back();
                await Session.Call("ShowSchedules");
                new PublishMessage().PublishScheduleDateChangedMessage(new DateTime(2025, 6, 3), new DateTime(2025, 6, 3));
                await WaitUntil(() => Json(Session.Get("Schedules")).Contains("sample-session-5004"));
                var schedule = (ScheduleViewModel)Session.Current;
                schedule.DictationRecordClick(schedule.Schedules[0].Item);
                await Session.SettleAsync();
                Assert.Equal("PatientVirtualVisitViewModel", Screen);
                Assert.Equal("Jane Doe (F - 04/12/1985)", Session.Get("DisplayLine1"));
                Assert.Equal("Telehealth Visit - Scheduled", Session.Get("DisplayLine3"));

                // the app's own hub connection, opened at sign-in, is up by the time the provider taps
                await WaitUntil(() => ChatHubClient.Instance.State == ConnectionState.Connected);
                await Session.Call("NavigateToVideoChat");
                await WaitUntil(() => { lock (calls) return calls.Count > 0; });
                string session;
                lock (calls)
                {
                    Assert.Equal("1001", (string)Assert.Single(calls)["UserId"]);
                    session = (string)calls[0]["SessionId"];
                }
                await proxy.Invoke("JoinVideoChat", "2001", session);
                await WaitUntil(() => Constants.IsVideoChatActive);
                Assert.True(Constants.IsVideoChatActive);
            }
            finally
            {
                patient.Stop();
            }
        }

        [Fact]
        public async Task PatientJoinsTheVideoVisitFromTheAppointmentDetails()
        {
            await SignInSkippingPin("jdoe");
            var home = (PatientAppointmentsViewModel)Session.Current;
            var visit = home.EpisodeUpcomingAppointmentRequestList.AppointmentList.First(a => a.Id == 5002);
            await home.NavigateToPatientAppointmentSummaryViewModel(visit, null);
            await Session.SettleAsync();
            Assert.Equal("PatientAppointmentSummaryViewModel", Screen);

            await Offline(() => Session.Call("NavigateToVideoChat"));
            Assert.Equal("No internet connection.", LastAlert);
            Assert.Equal("PatientAppointmentSummaryViewModel", Screen);

            await Session.Call("NavigateToVideoChat");
            Assert.Equal("VideoChatViewModel", Screen);
            Assert.Equal("Dr. John Smith", Session.Get("DisplayName"));
            Assert.Equal(true, await Session.Call("GetAppointmentVideoChat"));
            Assert.EndsWith("SessionId=sample-session-5002&ProviderId=", Query("/VideoChat/StartAppointmentVideoChat"));
        }
    }
}
