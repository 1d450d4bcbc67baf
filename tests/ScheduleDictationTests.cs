using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xunit;

namespace Dratador.Tests
{
    public class ScheduleDictationTests : AppTestBase
    {
        public ScheduleDictationTests(StandInFixture fixture) : base(fixture) { }

        /// <summary>Signs in as the provider and skips the PIN; the first sign-in of a run may outlast one settle.</summary>
        /// <summary>Waits for a screen the app opens from a task of its own.</summary>
        async Task WaitForScreen(string name)
        {
            for (var i = 0; i < 50 && Screen != name; i++)
                await Session.SettleAsync(100);
        }

        async Task OpenSchedule()
        {
            await SignInSkippingPin();
            await Session.Back();
            await Session.Call("ShowSchedules");
        }

        /// <summary>The first appointment of the schedule opened for dictation, as a row tap does.</summary>
        async Task<DictationViewModel> OpenDictation()
        {
            await OpenSchedule();
            ((ScheduleViewModel)Session.Current).Schedules[0].DictationClick.Execute(null);
            await Session.SettleAsync();
            return (DictationViewModel)Session.Current;
        }

        /// <summary>A recording the phone made: a file in its dictation folder, and its content in base64.</summary>
        (string path, string base64) Record(string name)
        {
            var path = Path.Combine(Constants.DictationAudioFilePath, name);
            File.WriteAllBytes(path, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
            return (path, Convert.ToBase64String(File.ReadAllBytes(path)));
        }

        static List<Attachment> Photo(string name) => new List<Attachment> { new Attachment { Name = name, Content = "/9j/4AAQ", AttachmentType = "image/jpeg" } };

        [Fact]
        public async Task DashboardCountsOpenTheirFilteredLists()
        {
            await SignInSkippingPin();
            Assert.Equal("DashboardViewModel", Screen);
            Assert.Equal(1, Session.Get("TodaysAppointmentCount"));
            Assert.Equal(1, Session.Get("PendingDictationCount"));
            Assert.Equal(1, Session.Get("ClaimsWaitingForApprovalCount"));

            await Session.Run("PendingDictationsCommand");
            Assert.Equal("ScheduleViewModel", Screen);
            Assert.Equal("Pending Dictations (1)", Session.Get("ScheduleTitle"));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/ProviderSchedules") && Uri.UnescapeDataString(r.QueryString).Contains("\"DictationStatusId\":\"2\""));
            await Session.Back();

            await Session.Run("PendingClaimsApprovalCommand");
            Assert.Equal("BillingClaimViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/MyBillingClaims") && Uri.UnescapeDataString(r.QueryString).Contains("122"));
        }

        [Fact]
        public async Task TranscriptionReportOpensAndIsApprovedOrRejected()
        {
            await OpenSchedule();
            var report = (TranscriptionFileInfo)await Session.Call("GetTranscriptionFile", "5001", "6001", "1");
            Assert.StartsWith("JVBER", report.Base64Content);

            var schedule = (ScheduleViewModel)Session.Current;
            await schedule.ApproveRejectTranscription(new Dictation { DictationId = 6001, StatusId = 124, RejectionComments = "wrong laterality", MemberId = 1001 });
            var sent = Api.Received.Single(r => r.Path.EndsWith("/ApproveOrRejectTranscription"));
            Assert.Contains("\"StatusId\":124", sent.Body);
            Assert.Contains("\"RejectionComments\":\"wrong laterality\"", sent.Body);
        }

        [Fact]
        public async Task SuperBillPdfOfAVisitAndNoneForAnUnconfiguredOne()
        {
            await OpenSchedule();
            var bill = (Attachment)await Session.Call("GetSuperBillDocument", "3001", "5001", "4001");
            Assert.StartsWith("JVBER", bill.Content);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/ViewSuperBills") && r.QueryString.Contains("MemberId=1001"));

            var none = (Attachment)await Session.Call("GetSuperBillDocument", "3001", "5002", "4001");
            Assert.True(string.IsNullOrEmpty(none?.Content));
        }

        [Fact]
        public async Task CheckInUpdatesTheRow()
        {
            await OpenSchedule();
            await Session.Call("UpdateAppointmentStatus", "38", "5001");
            Assert.Equal("Status is updated successfully.", LastAlert);
            Assert.Contains("\"StatusId\":38", Api.Received.Single(r => r.Path.EndsWith("/UpdAppointmentSurgeryStatus")).Body);
            var row = ((ScheduleViewModel)Session.Current).Schedules[0].Item;
            Assert.False(row.IsCheckInEnabled);
            Assert.True(row.IsSuperBillEnabled);
            Assert.Equal("Follow Up Visit, CheckedIn", row.DisplayLine4);
        }

        [Fact]
        public async Task DictationIsKeptUploadedAndMarkedComplete()
        {
            var dictation = await OpenDictation();
            Assert.Equal("DictationViewModel", Screen);
            Assert.StartsWith("Jane Doe (F", dictation.DisplayLine1);

            var name = dictation.GetRecordingFileName;
            Assert.StartsWith("MR_Jane_LX4001_20250602_", name);
            var (path, base64) = Record(name);
            await dictation.SaveDictation(base64, 17, path, name, Photo("photo1.jpg"));
            var sent = Api.Received.Single(r => r.Path.EndsWith("/PostDictationData"));
            Assert.Contains("\"AttachmentName\":\"" + name + "\"", sent.Body);
            Assert.Contains("\"AttachmentContent\":\"" + base64 + "\"", sent.Body);
            Assert.Contains("photo1.jpg", sent.Body);
            Assert.Equal("In Progress", dictation.DisplayLine4);
            Assert.Contains(await dictation.GetAllDictationFiles(), d => d.FileName == name && d.UploadedToServer == true);

            await dictation.UpdateDictationStatus(null);
            Assert.Contains("\"StatusId\":107", Api.Received.Single(r => r.Path.EndsWith("/UpdateDictationStatus")).Body);
            Assert.Equal("Dictation Completed", dictation.DisplayLine4);
            await Session.Back();
            Assert.Equal("Dictation Completed", ((ScheduleViewModel)Session.Current).Schedules[0].Item.DictationStatus);
        }

        [Fact]
        public async Task AnAppointmentNotReadyForDictationIsRefused()
        {
            await OpenSchedule();
            ((ScheduleViewModel)Session.Current).DictationRecordClick(new Schedule { CanDictate = false, AppointmentTypeId = 1 });
            await Session.SettleAsync();
            Assert.Equal("Appointment is not yet completed for dictation.", LastAlert);
            Assert.Equal("ScheduleViewModel", Screen);
        }

        [Fact]
        public async Task DictationKeptOfflineIsSentBySyncAll()
        {
            var dictation = await OpenDictation();
            var name = dictation.GetRecordingFileName;
            var (path, base64) = Record(name);
            var host = Constants.ApiHost;
            try
            {
                // A phone without network: it reports none, and its requests do not connect.
                Connectivity.NetworkAccess = NetworkAccess.None;
                Constants.ApiHost = "http://127.0.0.1:9";
                await dictation.SaveDictation(base64, 17, path, name, new List<Attachment>());
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                Constants.ApiHost = host;
            }
            Assert.Contains(dictation.AppointmentDictations, d => d.FileName == name && d.UploadedToServer == false);
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/PostDictationData"));

            await Session.Back();
            await Session.Call("SyncAllDictationFilesAsync");
            var sent = Api.Received.Single(r => r.Path.EndsWith("/PostDictationData"));
            Assert.Contains("\"AttachmentContent\":\"" + base64 + "\"", sent.Body);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/ProviderSchedules"));
        }

        [Fact]
        public async Task DictationMenuCountsListsPlaysAndFilters()
        {
            var dictation = await OpenDictation();
            dictation.NavigateToDictationMenu();
            await WaitForScreen("DictationMenuViewModel");
            Assert.Equal("DictationMenuViewModel", Screen);
            Assert.Equal(1, Session.Get("AppointmentDicatationCount"));
            Assert.Equal(1, Session.Get("AllPreviousDicatationCount"));

            await Session.Call("NavigateToDictationListViewModel", "true", "false", "false");
            await WaitForScreen("DictationListViewModel");
            Assert.Equal("DictationListViewModel", Screen);
            Assert.Contains("MR_Jane_LX4001_20250602_1.mp4", JsonConvert.SerializeObject(Session.Get("DictationListToBind")));
            Assert.Equal("AAAAGGZ0eXBtcDQyAAAAAG1wNDJpc29t", await Session.Call("GetDictationAudioFile", "MR_Jane_LX4001_20250602_1.mp4"));
            var name = dictation.GetRecordingFileName;
            var (path, base64) = Record(name);
            await ((DictationListViewModel)Session.Current).SaveDictation(base64, 17, path, name, new List<Attachment>());
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/PostDictationData") && r.Body.Contains(name));
            await Session.Back();

            await Session.Call("NavigateToDictationListViewModel", "false", "true", "false");
            await WaitForScreen("DictationListViewModel");
            var list = (DictationListViewModel)Session.Current;
            Assert.Contains("Dr. John Smith", list.ProviderNames);
            list.SearchProviderDications(new List<string> { "Dr. John Smith" });
            Assert.Single(list.ProviderFilterDictationList);
        }

        [Fact]
        public async Task StatFlagIsSentAndTheOnlineCheckFailsOffline()
        {
            var dictation = await OpenDictation();
            dictation.IsStatFile = true;
            await dictation.UpdateTranscriptionStatFile();
            var sent = Api.Received.Single(r => r.Path.EndsWith("/UpdTrascriptionIsStatFile"));
            Assert.Contains("\"EpisodeAudioTrascriptionId\":6001", sent.Body);
            Assert.Contains("\"IsStatFile\":true", sent.Body);

            try
            {
                Connectivity.NetworkAccess = NetworkAccess.None;
                Assert.False(await dictation._connectionService.CheckOnline());
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public async Task ManualDictationIsUploadedAndListed()
        {
            await OpenSchedule();
            await Session.Call("NavigateToExternalDictation");
            Assert.Equal("ExternalDictationViewModel", Screen);
            var manual = (ExternalDictationViewModel)Session.Current;
            Session.Set("FirstName", "John");
            Session.Set("LastName", "Roe");
            Session.Set("DOB", "01/02/1980");
            Session.Set("DOS", "06/02/2025");
            Session.Set("PracticeName", "Smith Orthopedics");
            await Session.SettleAsync();
            Session.Set("LocationName", "Main Street Clinic");
            await Session.SettleAsync();
            Session.Set("AppointmentTypeName", "Follow Up Visit");
            Session.Set("TreatingProviderName", "Dr. John Smith");
            Session.Set("ExternalDocumentTypeName", "Outside Report");
            Session.Set("Description", "knee");
            await Session.SettleAsync();

            var name = manual.GetRecordingFileName;
            var (path, base64) = Record(name);
            Assert.True(await manual.SaveDictation(base64, path, name, Photo("manual1.jpg")));
            var sent = Api.Received.Single(r => r.Path.EndsWith("/PostExternalDictationData"));
            Assert.Contains("\"PatientFirstName\":\"John\"", sent.Body);
            Assert.Contains("\"PracticeId\":10", sent.Body);
            Assert.Contains("\"LocationId\":20", sent.Body);
            Assert.Contains("\"ProviderId\":1001", sent.Body);
            Assert.Contains("\"ExternalDocumentTypeId\":1", sent.Body);
            Assert.Empty(manual.FirstName);

            await manual.GetExternalDictations();
            Assert.Contains(manual.ExternalDictations, d => d.FileName == "MR_Jane_External_20250602_1.mp4");

            // A lookup that gets no answer clears the choice that rested on the old list.
            await SetUnanswered("LocationName", "Main Street Clinic");
            Assert.Null(manual.TreatingProviderId);
            await SetUnanswered("PracticeName", "Smith Orthopedics");
            Assert.Null(manual.LocationId);
        }

        /// <summary>Sets a choice while the backend cannot be reached, so the lookup it starts gets no answer.</summary>
        async Task SetUnanswered(string property, string value)
        {
            var host = Constants.ApiHost;
            try
            {
                Constants.ApiHost = "http://127.0.0.1:9";
                Session.Set(property, value);
                await Session.SettleAsync();
            }
            finally
            {
                Constants.ApiHost = host;
            }
        }

        [Fact]
        public async Task OutsideDocumentIsUploadedAndBrowsed()
        {
            await OpenSchedule();
            await Session.Back();
            await Session.Call("ShowExternalAttachmentMenu");
            Assert.Equal("ExternalAttachmentViewModel", Screen);
            var upload = (ExternalAttachmentViewModel)Session.Current;
            Session.Set("FirstName", "John");
            Session.Set("LastName", "Roe");
            Session.Set("DOB", "01/02/1980");
            Session.Set("PracticeName", "Smith Orthopedics");
            await Session.SettleAsync();
            Session.Set("LocationName", "Main Street Clinic");
            await Session.SettleAsync();
            Session.Set("TreatingProviderName", "Dr. John Smith");
            Session.Set("ExternalDocumentTypeName", "Outside Report");
            Session.Set("Description", "Outside MRI");

            Assert.True(await upload.SaveExternalAttachmentFile(null, Photo("outside1.jpg")));
            var sent = Api.Received.Single(r => r.Path.EndsWith("/InsUpdExternalDocumentUpload"));
            Assert.Contains("outside1.jpg", sent.Body);
            Assert.Contains("\"Description\":\"Outside MRI\"", sent.Body);
            Assert.Contains("\"PracticeId\":10", sent.Body);
            Assert.Contains("\"ProviderId\":1001", sent.Body);
            Assert.Contains("\"ExternalDocumentTypeId\":1", sent.Body);

            await upload.GetExternalAttachmentList();
            Assert.Contains(upload.ExternalAttachmentList, a => a.FileName == "Jane_Doe_20250602");
            Assert.Equal("outside_9001_1.jpg", (await upload.GetExternalAttachmentParticularItem(9001)).PhotoNameList);
            Assert.StartsWith("iVBOR", (await upload.GetExternalAttachmentDocument("outside_9001_1.jpg")).Content);

            await SetUnanswered("LocationName", "Main Street Clinic");
            Assert.Null(upload.TreatingProviderId);
            await SetUnanswered("PracticeName", "Smith Orthopedics");
            Assert.Null(upload.LocationId);
        }

        [Fact]
        public async Task QuickAppointmentIsBookedAfterItsChecks()
        {
            await OpenSchedule();
            await Session.Call("NavigateToQuickAppointment");
            Assert.Equal("QuickAppointmentViewModel", Screen);
            Assert.False((bool)await Session.Call("PostQuickAppointment"));
            Assert.Equal("Please Enter the FirstName", LastAlert);

            Session.Set("FirstName", "John");
            Session.Set("LastName", "Roe");
            Session.Set("IsNewPatient", "true");
            Assert.False((bool)await Session.Call("PostQuickAppointment"));
            Assert.Equal("Please Enter the DateOfBirth", LastAlert);
            Session.Set("DateOfBirth", "03/04/1975");
            Session.Set("CaseTypeName", "Personal Injury");
            Session.Set("AppointmentTypeName", "New Patient Visit");
            Session.Set("PracticeLocationName", "Main Street Clinic");
            await Session.SettleAsync();
            Session.Set("ProviderName", "Dr. John Smith");
            Session.Set("DateOfService", "06/10/2025");
            Session.Set("AppointmentTimeSlotName", "09:00 AM");
            Session.Set("AppointmentTimeSlotId", "1");
            Assert.True((bool)await Session.Call("PostQuickAppointment"));
            Assert.Equal("Appointment is Created successfully.", LastAlert);
            var sent = Api.Received.Single(r => r.Path.EndsWith("/BookQuickAppointment")).Body;
            Assert.Contains("\"AppointmentDate\":\"06/10/2025 09:00 AM\"", sent);
            Assert.Contains("\"ProviderId\":1001", sent);
            Assert.Equal("ScheduleViewModel", Screen);
        }

        [Fact]
        public async Task AssessmentsLeadToDictationOnlyWhenItCanBeDictated()
        {
            var dictation = await OpenDictation();
            var appointment = dictation.Parameters.Schedule;
            dictation.AssesmentsClick();
            await Session.SettleAsync();
            Assert.Equal("AssesmentsViewModel", Screen);
            var assessments = (AssesmentsViewModel)Session.Current;
            assessments.DictationRecordClick(new Schedule { CanDictate = false });
            await Session.SettleAsync();
            Assert.Equal("Appointment is not yet completed for dictation.", LastAlert);
            assessments.DictationRecordClick(appointment);
            await Session.SettleAsync();
            Assert.Equal("DictationViewModel", Screen);
            // a recording made there is uploaded and kept as uploaded
            dictation = (DictationViewModel)Session.Current;
            var name = dictation.GetRecordingFileName;
            var (path, base64) = Record(name);
            await dictation.SaveDictation(base64, 17, path, name, new List<Attachment>());
            Assert.Contains(await dictation.GetAllDictationFiles(), d => d.FileName == name && d.UploadedToServer == true);
        }
    }
}
