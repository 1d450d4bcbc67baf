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
    public class PatientPortalTests : AppTestBase
    {
        public PatientPortalTests(StandInFixture fixture) : base(fixture)
        {
            // The phone's buttons and menu set these; each test starts as a fresh phone would.
            Constants.IsPatientOnline = false;
            Constants.IsPatientInPerson = false;
            Constants.IsNavigatedFromMyHealthTab = false;
        }

        /// <summary>Opens a screen as the phone's tab menu does.</summary>
        T Current<T>() => (T)Session.Current;

        [Fact]
        public async Task PatientHomeListsUpcomingRequestedAndPastAppointments()
        {
            await SignInSkippingPin("jdoe");
            Assert.Equal("PatientAppointmentsViewModel", Screen);
            Assert.Contains("Main Street Clinic", Json(Session.Get("EpisodeUpcomingAppointmentRequestList")));
            Assert.Contains("Knee", Json(Session.Get("GeneralAppointmentRequestsForPatient")));
            Assert.NotEmpty((System.Collections.IEnumerable)Session.Get("PastAppointmentLists"));
        }

        [Fact]
        public async Task CancellingAnUpcomingVisitSendsTheReasonAndStatus()
        {
            await SignInSkippingPin("jdoe");
            await Session.Call("PostFutureAppointmentCancellationStatus", "Feeling better", "5003", "214");
            var sent = Api.Received.Single(r => r.Path.EndsWith("UpdateFutureAppointmentCancellationStatus"));
            Assert.Contains("\"CancelReasonDescription\":\"Feeling better\"", sent.Body);
            Assert.Contains("\"AppointmentRequstId\":5003", sent.Body);
            Assert.Contains("\"StatusId\":214", sent.Body);
        }

        [Fact]
        public async Task ConfirmingOrCancellingARequestedVisitSendsTheStatus()
        {
            await SignInSkippingPin("jdoe");
            // Confirm: no reason; cancel: the reason typed in the phone's dialog.
            await Session.Call("PostGeneralAppointment", "null", "13001", "18");
            Assert.Contains("\"CancelReason\":null", Sent("/UpdateGeneralAppointment"));
            await Session.Call("PostGeneralAppointment", "Found another time", "13001", "19");
            var sent = Sent("/UpdateGeneralAppointment");
            Assert.Contains("\"AppointmentRequstId\":13001", sent);
            Assert.Contains("\"CancelReason\":\"Found another time\"", sent);
            Assert.Contains("\"StatusId\":19", sent);
            Assert.Contains("\"ModifiedBy\":2001", sent);
        }

        /// <summary>The body part chosen in the phone's list on the request screen.</summary>
        void ChooseKnee()
        {
            Session.Set("BodyPartId", "12");
            Session.Set("BodyPartName", "Knee");
            Session.Set("NotesForAppointment", "Knee pain");
        }

        /// <summary>From the request screen: my provider, then a slot, the summary and the submit.</summary>
        async Task PickMyProviderAndSubmit()
        {
            await Session.Call("NavigateToSelectDoctorForAppointment");
            Assert.Equal("ExistingProviderListViewModel", Screen);
            var providers = Current<ExistingProviderListViewModel>();
            providers.NavigateToCreateAppointment(providers.ExistingProvidersList.MemberList[0]);
            await Session.SettleAsync();
            Assert.Equal("ScheduleAnAppointmentViewModel", Screen);
            Assert.Equal("Dr. John Smith", Session.Get("ProviderName"));
            await Session.Call("NavigateToSelectProviderTimeSlots");
            Assert.Equal("PatientCreateAppointmentViewModel", Screen);
            // The phone's slot button: the slot, then the date with start and end (start + 15 minutes).
            Session.Set("AppointmentTimeSlot", "09:00 AM");
            await Session.Call("NavigateToAppointmentSummaryViewModel", "07/01/2026", "09:00:00", "09:15:00");
            Assert.Equal("AppointmentSummaryViewModel", Screen);
            Assert.Equal("07/01/2026     09:00 AM", Session.Get("AppointmentDate"));
            Assert.Equal(true, await Session.Call("SaveAppointmentRequestForPatient"));
            Assert.Equal("AppointmentSuccessViewModel", Screen);
            Assert.Equal("Dr. John Smith", Session.Get("ProviderName"));
            Assert.Equal("Knee", Session.Get("BodyPartName"));
        }

        [Fact]
        public async Task RequestAnOnlineVisitWithMyProvider()
        {
            await SignInSkippingPin("jdoe");
            await Open<ScheduleAnAppointmentViewModel>();
            Assert.Contains("Knee", Json(Session.Get("BodyPartList")));
            ChooseKnee();
            Constants.IsPatientOnline = true;
            await PickMyProviderAndSubmit();
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetProvidersForRequestAppointment") && System.Uri.UnescapeDataString(r.QueryString).Contains("\"BodyPartIds\":\"12\""));
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/SearchProviderAvailableSchedule"));
            var sent = Sent("/SaveAppointmentRequestLatest");
            Assert.Contains("\"GeneralAppointmentType\":1", sent);
            Assert.Contains("\"ProviderId\":1001", sent);
            Assert.Contains("\"PatientId\":3001", sent);
            Assert.Contains("\"ChiefComplaint\":\"Knee pain\"", sent);
            Assert.Contains("\"StartDateTime\":\"07/01/2026 09:00:00\"", sent);
        }

        [Fact]
        public async Task NearbyLocationsOnAPhoneWithADecimalCommaSendTheCoordinatesWithAPoint()
        {
            await SignInSkippingPin("jdoe");
            await Open<ScheduleAnAppointmentViewModel>();
            ChooseKnee();
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                await Session.Call("NavigateToLocationForAppointment", "39.78", "-89.65");
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/PatientPortal/GetPatientNearestLocations") && r.QueryString.Contains("Latitude=39.78&Longitude=-89.65"));
            Assert.Contains("Main Street Clinic", Json(Session.Get("Locations")));
        }

        [Fact]
        public async Task NearbyLocationSearchSendsTextWithAnAmpersandWhole()
        {
            await SignInSkippingPin("jdoe");
            await Open<ScheduleAnAppointmentViewModel>();
            ChooseKnee();
            await Session.Call("NavigateToLocationForAppointment", "39.78", "-89.65");
            Session.Set("PatientLocationNameSearchString", "Main & Elm");
            System.Func<string> searched = () => Api.Received.Where(r => r.Path.EndsWith("/PatientPortal/GetPatientNearestLocations"))
                .Select(r => System.Web.HttpUtility.ParseQueryString(r.QueryString)["LocationSearchString"]).LastOrDefault();
            await WaitUntil(() => !string.IsNullOrEmpty(searched()));
            Assert.Equal("Main & Elm", searched());
        }

        [Fact]
        public async Task RequestAnInPersonVisitAtANearbyLocation()
        {
            await SignInSkippingPin("jdoe");
            await Open<ScheduleAnAppointmentViewModel>();
            ChooseKnee();
            await Session.Call("NavigateToLocationForAppointment", "39.78", "-89.65");
            Assert.Equal("ProviderSearchLocationViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/PatientPortal/GetPatientNearestLocations") && r.QueryString.Contains("Latitude=39.78"));
            Assert.Contains("Main Street Clinic", Json(Session.Get("Locations")));
            // The phone's tap on the location.
            Session.Set("LocationName", "Main Street Clinic");
            Session.Set("LocationId", "20");
            Session.Set("PracticeLocationId", "20");
            Constants.IsPatientInPerson = true;
            await Session.Call("NavigateToScheduleAnAppointment");
            Assert.Equal("ScheduleAnAppointmentViewModel", Screen);
            Assert.Equal("Main Street Clinic", Session.Get("LocationName"));
            await PickMyProviderAndSubmit();
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetProvidersForRequestAppointment") && System.Uri.UnescapeDataString(r.QueryString).Contains("\"PracticeLocId\":20"));
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/PatientPortal/SearchProviderAvailableSchedule") && r.QueryString.Contains("LocationId=20") && r.QueryString.Contains("ProviderId=1001"));
            var sent = Sent("/SaveAppointmentRequestLatest");
            Assert.Contains("\"GeneralAppointmentType\":2", sent);
            Assert.Contains("\"LocationId\":20", sent);
            Assert.Equal("Main Street Clinic", Session.Get("LocationName"));
        }

        [Fact]
        public async Task SearchForANewProviderCarriesTheFilters()
        {
            await SignInSkippingPin("jdoe");
            await Open<ScheduleAnAppointmentViewModel>();
            ChooseKnee();
            Constants.IsPatientOnline = true;
            await Session.Call("NavigateToSelectDoctorForAppointment");
            await Session.Call("NavigateToSearchProviderViewModel");
            Assert.Equal("SearchProviderListViewModel", Screen);
            Assert.Contains("Orthopedics", Json(Session.Get("ProviderSpecialities")));
            Session.Set("BodyPartIds", "12");
            Session.Set("BodyPartsNames", "Knee");
            Session.Set("SpecialityIds", "1");
            await Session.Run("ProviderSearchSubmitCommand");
            Assert.Equal("ProviderListViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetProvidersForRequestAppointment") && System.Uri.UnescapeDataString(r.QueryString).Contains("\"SpecialityIds\":\"1\",\"BodyPartIds\":\"12\""));
            // the second of the two providers found, then a location, then the booking
            var found = Current<ProviderListViewModel>();
            found.NavigateToCreateAppointment(found.ProvidersList.MemberList[1]);
            await Session.SettleAsync();
            Assert.Equal("ProviderSearchLocationViewModel", Screen);
            Session.Set("LocationName", "Main Street Clinic");
            Session.Set("LocationId", "20");
            await Session.Call("NavigateToScheduleAnAppointment");
            Assert.Equal("Dr. Amy Lee", Session.Get("ProviderName"));
            await Session.Call("NavigateToSelectProviderTimeSlots");
            Assert.Equal("PatientCreateAppointmentViewModel", Screen);
        }

        [Fact]
        public async Task RequestChecksBodyPartVisitKindProviderAndLocation()
        {
            await SignInSkippingPin("jdoe");
            await Open<ScheduleAnAppointmentViewModel>();
            await Session.Call("NavigateToSelectDoctorForAppointment");
            Assert.Equal("Please select a Body part.", LastAlert);
            ChooseKnee();
            await Session.Call("NavigateToSelectDoctorForAppointment");
            Assert.Equal("Please select online or in person.", LastAlert);
            Constants.IsPatientOnline = true;
            await Session.Call("NavigateToSelectProviderTimeSlots");
            Assert.Equal("Please select a Provider.", LastAlert);
            Assert.Equal("ScheduleAnAppointmentViewModel", Screen);
            await Session.Call("NavigateToLocationForAppointment", "39.78", "-89.65");
            await Session.Call("NavigateToScheduleAnAppointment");
            Assert.Equal("Please Select Location", LastAlert);
            Assert.Equal("ProviderSearchLocationViewModel", Screen);
        }

        [Fact]
        public async Task AppointmentDetailsAndPastVisitReport()
        {
            await SignInSkippingPin("jdoe");
            var home = Current<PatientAppointmentsViewModel>();
            await home.NavigateToPatientAppointmentSummaryViewModel(home.EpisodeUpcomingAppointmentRequestList.AppointmentList.First(a => a.Id == 5003), null);
            await Session.SettleAsync();
            Assert.Equal("PatientAppointmentSummaryViewModel", Screen);
            Assert.Contains("\"Id\":5003", Json(Session.Get("EpisodeAppointmentRequest")));
            await Session.Back();
            await Session.Call("NavigateToPatientPastAppointmentSummaryViewModel", "PastAppointmentLists[0]");
            Assert.Equal("PatientPastAppointmentSummaryViewModel", Screen);
            Assert.Equal(new System.DateTime(2025, 5, 20), Session.Get("AppointmentDate"));
            await Session.Call("NavigateToPastAppointmentsReportView");
            Assert.Equal("PatientPastAppointmentViewingReportViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/ViewMedicaReport") && r.QueryString.Contains("TreatementDate=2025/05/20") && r.QueryString.Contains("ProviderId=1001") && r.QueryString.Contains("EpisodeAudioTransctptionId=6000"));
            Assert.StartsWith("JVBERi", Current<PatientPastAppointmentViewingReportViewModel>().EpisodeDocument.Base64Content);
        }

        [Fact]
        public async Task HealthProfileLabReportsAndRecords()
        {
            await SignInSkippingPin("jdoe");
            // The My Health tab.
            Constants.IsNavigatedFromMyHealthTab = true;
            await Open<PatientHealthProfileViewModel>();
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/Patient/GetPatientPortalDashboard") && r.QueryString.Contains("EpisodeId=4001"));
            Assert.Contains("S83.511A", Json(Session.Get("PatientDiagnosisList")));
            Assert.Contains("Penicillin", Json(Session.Get("PatientAllergyList")));
            await Session.Call("NavigateToPatientLabsReportViewModel", "14001");
            Assert.Equal("PatientLabReportsViewModel", Screen);
            Assert.Contains("mri_knee_20250525.pdf", Json(Session.Get("PatientLabReportsList")));
            var file = await Session.Call("GetPatientDiagnosticTestDocumentFile", "mri_knee_20250525.pdf");
            Assert.Contains("\"Base64Content\":\"JVBERi", Json(file));
            // Profile menu, Records, the lab documents.
            await Open<PatientProfileMenuViewModel>();
            await Session.Run("ProfileMenuItemSelectCommand", "MenuItems[4]");
            Assert.Equal("PatientHealthRecordsViewModel", Screen);
            await Session.Call("NavigateToPatientRecordDetailViewModel", "2");
            Assert.Equal("PatientHealthRecordDetailViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/PatientPortal/GetHealthRecords") && r.QueryString.Contains("EpisodeId=4001") && r.QueryString.Contains("DocumentType=2"));
            Assert.Contains("MRI Right Knee.pdf", Json(Session.Get("PatientHealthRecordList")));
        }

        [Fact]
        public async Task APastVisitsHealthProfileIsThatVisitsAssessments()
        {
            await SignInSkippingPin("jdoe");
            await Session.Call("NavigateToPatientPastAppointmentSummaryViewModel", "PastAppointmentLists[0]");
            await Session.Call("NavigateToPastAppointmentsAssessments");
            Assert.Equal("PatientHealthProfileViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path.EndsWith("/PatientPortal/GetAppointmentAssesments") && r.QueryString.Contains("EpisodeId=4001") && r.QueryString.Contains("EpisodeAppointmentId=5000"));
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/GetPatientPortalDashboard"));
            Assert.Contains("S83.511A", Json(Session.Get("PatientDiagnosisList")));
        }

        [Fact]
        public async Task SocialHistoryAndAMedicalConditionAddedEditedDeleted()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileMenuViewModel>();
            await Session.Run("ProfileMenuItemSelectCommand", "MenuItems[2]");
            Assert.Equal("PatientProfileHistoryViewModel", Screen);
            Assert.Equal("Occasionally", Session.Get("PatientAlcoholTypeName"));
            Assert.Contains("Appendectomy", Json(Session.Get("PatientSurgeryList")));
            Session.Set("IsSmoke", "true");
            Session.Set("PatientAlcoholTypeName", "Never");
            await Session.Call("SavePatientSocialHistory");
            var social = Sent("/InsertUpdatePatientSmokeAlcoholDrug");
            Assert.Contains("\"PatientAlcoholId\":1", social);
            Assert.Contains("\"Smoke\":true", social);
            // Add a medical condition.
            Session.Set("PatientConditions", "1");
            await Session.Call("NavigateToAddOrModifyConditions", "null", "null", "null");
            Assert.Equal("PatientHistoryConditionsViewModel", Screen);
            Session.Set("PatientConditionsName", "Migraine");
            await Session.Call("SavePatientMedicationHistoryConditions");
            Assert.Equal("Saved Successfully", LastAlert);
            Assert.Contains("\"Name\":\"Migraine\"", Sent("/UpdatePatientCondition"));
            Assert.Equal("PatientProfileHistoryViewModel", Screen);
            // Edit the stored one, then delete it.
            Session.Set("PatientConditions", "1");
            await Session.Call("NavigateToAddOrModifyConditions", "PatientMedicalHistoryList[0]", "null", "null");
            Assert.Equal("Asthma", Session.Get("PatientConditionsName"));
            Session.Set("PatientConditionDescription", "Mild");
            await Session.Call("SavePatientMedicationHistoryConditions");
            Assert.Contains("\"Id\":1", Sent("/UpdatePatientCondition"));
            Session.Set("PatientConditions", "1");
            await Session.Call("NavigateToAddOrModifyConditions", "PatientMedicalHistoryList[0]", "null", "null");
            await Session.Call("DeletePatientMedicalHistoryItem");
            Assert.Equal("Deleted Successfully", LastAlert);
            Assert.Contains("\"Id\":1", Sent("/DeletePatientConditions"));
            Assert.Equal("PatientProfileHistoryViewModel", Screen);
        }

        [Fact]
        public async Task EachHistoryKindAsksForItsNameAndSavesToItsOwnList()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileHistoryViewModel>();
            foreach (var (kind, save, alert) in new[] {
                ("1", "SavePatientMedicationHistoryConditions", "Please enter condition."),
                ("2", "SavePatientSurgeryConditions", "Please enter Surgery."),
                ("3", "SavePatientFamilyHistoryConditions", "Please enter condition."),
                ("4", "SavePatientAllergiesConditions", "Please enter Allergy.") })
            {
                Session.Set("PatientConditions", kind);
                await Session.Call("NavigateToAddOrModifyConditions", "null", "null", "null");
                await Session.Call(save);
                Assert.Equal(alert, LastAlert);
                await Session.Back();
            }
            Session.Set("PatientConditions", "2");
            await Session.Call("NavigateToAddOrModifyConditions", "null", "PatientSurgeryList[0]", "null");
            Assert.Equal("Appendectomy", Session.Get("PatientConditionsName"));
            await Session.Call("SavePatientSurgeryConditions");
            Assert.Contains("\"SurgeryId\":4", Sent("/InsertUpdatePatientSurgery"));
            // A surgery saved goes back to the profile menu, not to the history.
            Assert.Equal("PatientProfileMenuViewModel", Screen);
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/UpdatePatientFHCondition") || r.Path.EndsWith("/UpdatePatientAllergies"));
        }

        [Fact]
        public async Task AnAllergysEditedDescriptionIsSaved()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileHistoryViewModel>();
            Session.Set("PatientConditions", "4");
            await Session.Call("NavigateToAddOrModifyConditions", "null", "null", "PatientAllergiesList[0]");
            Assert.Equal("Penicillin", Session.Get("PatientConditionsName"));
            Session.Set("PatientConditionDescription", "Rash and hives");
            await Session.Call("SavePatientAllergiesConditions");
            Assert.Equal("Saved Successfully", LastAlert);
            Assert.Contains("\"Description\":\"Rash and hives\"", Sent("/UpdatePatientAllergies"));
        }

        [Fact]
        public async Task DemographicsShowAndUpdateTheAddress()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileMenuViewModel>();
            await Session.Run("ProfileMenuItemSelectCommand", "MenuItems[1]");
            Assert.Equal("PatientDemographicsViewModel", Screen);
            Assert.Contains("\"FirstName\":\"Jane\"", Json(Session.Get("PatientProfileInfo")));
            await Session.Call("PostPatientDemographics");
            Assert.Equal("Please update profile info", LastAlert);
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/InsertUpdatePatientPortalDemographics"));
            Session.Set("PatientAddressLine1", "14 Oak Street");
            Session.Set("PatientCity", "Springfield");
            Session.Set("PatientState", "IL");
            Session.Set("PatientZip", "62702");
            await Session.Call("PostPatientDemographics");
            Assert.Equal("Saved Successfully", LastAlert);
            var sent = Sent("/InsertUpdatePatientPortalDemographics");
            Assert.Contains("\"AddressLine1\":\"14 Oak Street\"", sent);
            Assert.Contains("\"PostalCode\":\"62702\"", sent);
            Assert.Contains("\"MemberId\":2001", sent);
        }

        [Fact]
        public async Task BodyMeasurementsShowAndSave()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileMenuViewModel>();
            await Session.Run("ProfileMenuItemSelectCommand", "MenuItems[0]");
            Assert.Equal("BodyMeasurementsViewModel", Screen);
            Assert.Equal("165", Session.Get("PatientHeight"));
            Assert.Equal(1, Session.Get("HeightUnitId"));
            Session.Set("HeightTypeName", "in");
            Session.Set("PatientHeight", "65");
            await Session.Call("SavePatientPortalVitals");
            Assert.Equal("Saved Successfully", LastAlert);
            var sent = Sent("/InsUpdPatientPortalVitals");
            Assert.Contains("\"Height\":\"65\"", sent);
            Assert.Contains("\"HeightUnitId\":2", sent);
        }

        [Fact]
        public async Task InsurancePayersAndCardPhotosFrontAndBackRequired()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileMenuViewModel>();
            await Session.Run("ProfileMenuItemSelectCommand", "MenuItems[3]");
            Assert.Equal("PatientInsuranceInfoViewModel", Screen);
            Assert.Contains("SEI-123456", Json(Session.Get("PatientInsuranceInfo")));
            await Session.Call("NavigateToPatientInsuranceDetailViewModel");
            Assert.Equal("insurance_front.png", Session.Get("InsuranceFrontImageName"));
            await Session.Call("GetPatientInsuranceImageFileContent", "insurance_front.png");
            Assert.StartsWith("iVBOR", (string)Session.Get("InsuranceImageContent"));
            await Session.Call("RemoveInsuranceImage", "1");
            Assert.Equal("Insurance Image Removed Successfully.", LastAlert);
            Assert.Contains("\"RemovePhotoType\":1", Sent("/DeleteInsuranceImage"));
            await Session.Call("PostPatientInsuranceDetails");
            Assert.Equal("Please Capture Front and Back of Insurance card.", LastAlert);
            Assert.DoesNotContain(Api.Received, r => r.Path.EndsWith("/UploadPatientInsuranceImage"));
            // A new front photo, as the phone's camera hands it over.
            Session.Set("InsuranceFrontImageContent", "iVBORw0KGgo=");
            Session.Set("InsuranceFrontImageName", "jdoe-front.jpg");
            await Session.Call("PostPatientInsuranceDetails");
            Assert.Equal("Saved Successfully", LastAlert);
            var sent = Sent("/UploadPatientInsuranceImage");
            Assert.Contains("\"FrontImage\":\"jdoe-front.jpg\"", sent);
            Assert.Contains("\"InsuranceFrontContent\":\"iVBORw0KGgo=\"", sent);
            Assert.Contains("\"BackImage\":\"insurance_back.png\"", sent);
        }

        [Fact]
        public async Task ProfileMenuAndPhoto()
        {
            await SignInSkippingPin("jdoe");
            await Open<PatientProfileMenuViewModel>();
            Assert.Equal(new[] { "Body Measurements", "Demographic Information", "History", "Insurance", "Records" },
                Current<PatientProfileMenuViewModel>().MenuItems.Select(m => m.Title));
            await Session.Call("GetPatientProfileImageContent");
            Assert.Equal("jdoe.png", Session.Get("ProfilePhotoName"));
            Assert.Equal(true, await Session.Call("PostPatientProfileImage", "iVBORw0KGgo="));
            Assert.Equal("Profile Photo Updated.", LastAlert);
            Assert.Contains("\"Content\":\"iVBORw0KGgo=\"", Sent("/PostMemberPhotoData"));
            Assert.Equal(true, await Session.Call("RemovePatientProfileImage"));
            Assert.Contains("\"Name\":\"jdoe.png\"", Sent("/DeleteMemberPhoto"));
        }
    }
}
