/*
 * Holds the client's endpoint addresses as compile-time string constants, most of them built by
 * appending a controller and action path to one shared base address. Templates with indexed
 * placeholders such as {0} and {1} are composite format strings: a caller passes arguments in
 * index order, and the result is a complete address with its query string. Constants without
 * placeholders are already complete addresses. The class keeps no state and needs no call order,
 * and every member is const, so each value is fixed when the code is compiled.
 */
namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Because every member is const, the compiler copies the literal text into each place that
    /// reads it, including other assemblies. An address edited here reaches those callers only
    /// after they are rebuilt too. Members are read through the type name, and nothing depends on
    /// an instance.
    /// </summary>
    public class UrlConstants
    {
        /// <summary>
        /// The value ends with a slash, and every path appended below starts without one, so each
        /// join leaves exactly one separator. Editing this value moves every constant built from
        /// BaseUrl, but not the later entries written out as full literals.
        /// </summary>
        public const string BaseUrl = "https://qaapi.medportal.example/api/";

        // login
        public const string LoginAPi = BaseUrl + "Account/?UserName={0}&Password={1}";
        public const string CreatePINApi = BaseUrl + "Account/GenerateMemberPin";
        /// <summary>
        /// Worked example: string.Format(PinLoginApi, 12, "1234", false) yields the base address
        /// followed by
        /// Account/ValidatePin?MemberId=12&amp;Pin=1234&amp;IsFingerPrintValidation=False, because
        /// .NET renders a bool as "True" or "False" with a capital first letter.
        /// </summary>
        public const string PinLoginApi = BaseUrl + "Account/ValidatePin?MemberId={0}&Pin={1}&IsFingerPrintValidation={2}";

        // schedule
        public const string ScheduleApi = BaseUrl + "Patient/ProviderSchedules?SearchModelJson={0}";

        // case
        public const string MyCasesApi = BaseUrl + "Patient/MyCasesForMember?MemberId={0}&page={1}";

        //Messages
        public const string InboxApi = BaseUrl + "Message/Inbox?MemberId={0}&SearchString={1}&PageIndex={2}";
        public const string SentApi = BaseUrl + "Message/Sent?MemberId={0}&SearchString={1}&PageIndex={2}";
        public const string DraftApi = BaseUrl + "Message/Draft?MemberId={0}&SearchString={1}&PageIndex={2}";
        /// <summary>
        /// Here the order is reversed from the templates above: {0} is the message id and {1} the
        /// member id. Passing the member id first would query the wrong message.
        /// </summary>
        public const string MessageDetailApi = BaseUrl + "Message/MessageDetails?MessageId={0}&MemberId={1}";

        //Get Locations
        public const string LocationsAPI = BaseUrl + "Patient/LocationDetail?MemberId={0}";

        /// <summary>
        /// Constants with no placeholder are complete addresses. Passing one through string.Format
        /// with no arguments returns it unchanged, because none of these literals contain braces.
        /// </summary>
        public const string PostDictationAPI = BaseUrl + "Patient/PostDictationData";

        //Post Dication API
        public const string PostExternalDictationAPI = BaseUrl + "Patient/PostExternalDictationData";

        public const string PostDeviceInfoAPI = BaseUrl + "Account/AddMobileDevice";

        /// <summary>
        /// {0} is the transcription id and {1} the appointment id.
        /// </summary>
        public const string DictationAudioFilesAPI = BaseUrl + "Patient/ProviderScheduleTranscriptionAudioFile?TranscriptionId={0}&AppointmentId={1}";

        /// <summary>
        /// Three placeholders, in this order: episode id, appointment id, logged-in member id.
        /// </summary>
        public const string PreviousDictationAudioFilesAPI = BaseUrl + "Patient/ProviderPreviousScheduleTranscriptionAudioFile?EpisodeId={0}&AppointmentId={1}&LoggedInMemberId={2}";

        public const string ExternalDictationAudioFilesAPI = BaseUrl + "Patient/GetExternalDictationFiles?MemberId={0}&PageIndex={1}";

        /// <summary>
        /// {0} is a file name placed in the query. Spaces, &amp; or # in the name have to be
        /// encoded first, or the server receives a shortened or split value.
        /// </summary>
        public const string DictationAudioFileDownloadAPI = BaseUrl + "Patient/DownloadDicationFile?FileName={0}";

        public const string ChatContactsURL = BaseUrl + "Message/FriendsList?MemberId={0}";
        public const string GroupChatMembersURL = BaseUrl + "Chat/GetChatGroupMembers?ChatGroupId={0}";
        /// <summary>
        /// Written as a full literal, not built from BaseUrl, and it has no api/ segment. Moving to
        /// another host means editing this line as well as BaseUrl.
        /// </summary>
        public const string SignalRHubConnectionURL = "https://qaapi.medportal.example/signalr";

        public const string UpdatetDictationStatusAPI = BaseUrl + "Patient/UpdateDictationStatus";

        public const string SignalRHubConnectionInfoAPI = BaseUrl + "Message/GetSignalRHubConnectionInfo";
        public const string ExceptionInfoAPI = BaseUrl + "Admin/LogException";

        public const string ComposeMailAPI = BaseUrl + "Message/Compose";

        //Supbill 
        public const string ProviderSummaryAPI = BaseUrl + "Patient/GetProviderSummary?MemberId={0}&AppointmentDate={1}";

        public const string TranscriptionDocAPI = BaseUrl + "Patient/GetTrascriptionDoc?AppointmentId={0}&TranscriptionId={1}&DictationTypeId={2}";

        //Supbill
        public const string PatientProvidersForFiltersAPI = BaseUrl + "Admin/GetPatientAppointmentProviders?MemberId={0}";

        /// <summary>
        /// This produces exactly the same address as GetQuickAppointmentProvidersApi further down.
        /// The two are separate constants, so editing one does not change the other.
        /// </summary>
        public const string ProvidersForFiltersAPI = BaseUrl + "Admin/GetProviders?MemberId={0}";

        public const string ApproveRejectTranscriptionAPI = BaseUrl + "Patient/ApproveOrRejectTranscription";

        //billing
        public const string BillingClaimsAPI = BaseUrl + "Patient/MyBillingClaims?SearchModelJson={0}";

        /// <summary>
        /// {0} is the claim id for a single claim's details.
        /// </summary>
        public const string BillingClaimDetailsAPI = BaseUrl + "Patient/MyBillingClaimDetails?ClaimId={0}";

        public const string ApproveRejectClaimAPI = BaseUrl + "Patient/ApproveOrRejectClaims";

        //Start: Settings
        public const string IMSettingsGetAPI = BaseUrl + "Chat/GetIMSettings?MemberId={0}";
        /// <summary>
        /// Posting target with no placeholders. The settings are read through IMSettingsGetAPI on
        /// the line above, which takes the member id.
        /// </summary>
        public const string IMSettingsPostAPI = BaseUrl + "Chat/SaveIMValiditySettings";

        //End: Settings

        //Begin : SuperBill
        public const string SuperbillPatientDemographicsAPI = BaseUrl + "SuperBills/GetSuperBillPatientDemographics?AppointmentId={0}&TimeZoneOffset={1}";

        public const string SuperbillSectionsAPI = BaseUrl + "SuperBills/GetSuperBillSections?AppointmentId={0}";

        public const string GetChiefComplaintBodyPartsAPI = BaseUrl + "SuperBills/GetChiefComplaintBodyParts";
        public const string BodyPartPainTypeAndPainLevelListAPI = BaseUrl + "SuperBills/BodyPartPainTypeAndPainLevelList";
        public const string PostSuperBillDiagnosisAPI = BaseUrl + "SuperBills/PostSuperBillDiagnosis";
        public const string ChiefComplaintBodyPartSideListAPI = BaseUrl + "SuperBills/ChiefComplaintBodyPartSideList";

        public const string SearchProblemTagAPI = BaseUrl + "SuperBills/SearchProblemTag?SearchString={0}";
        /// <summary>
        /// {0} is free search text and {1} a speciality id. Search text typed by a user can contain
        /// spaces or &amp;, so it has to be encoded before formatting.
        /// </summary>
        public const string GetSpecialistMembersForSupBillAPI = BaseUrl + "SuperBills/GetSpecialistMembersForSupBill?SearchString={0}&SpecialityId={1}";

        public const string SaveSupBillPlannedAppointmentsAPI = BaseUrl + "SuperBills/PostSuperBillPlannedAppointments";

        public const string SuperBillExistingDiagnosticTestsAPI = BaseUrl + "SuperBills/SuperBillExistingDiagnosticTests?AppointmentId={0}";
        public const string InsertSupBillDiagnosticTestAPI = BaseUrl + "SuperBills/PostSuperBillDiagnosticTest";

        public const string SuperBillExistingWorkStatusAPI = BaseUrl + "SuperBills/SuperBillExistingWorkStatus?AppointmentId={0}";

        public const string SaveSuperBillDetailsAPI = BaseUrl + "SuperBills/SaveSuperBillDetails";

        /// <summary>
        /// Three placeholders: search text, appointment id, then display mode.
        /// </summary>
        public const string SuperBillTreatmentSummaryCPTCodesAPI = BaseUrl + "SuperBills/SuperBillTreatmentSummaryCPTCodes?SearchString={0}&AppointmentId={1}&DisplayMode={2}";

        public const string InsSupBillTreatmentSummaryAPI = BaseUrl + "SuperBills/PostSuperBillTreatmentSummary";

        public const string GetSuperBillXRayCPTCodesAPI = BaseUrl + "SuperBills/GetSuperBillXRayCPTCodes?SearchString={0}";

        public const string SuperBillDiagnosisAndProgressListAPI = BaseUrl + "SuperBills/SuperBillDiagnosisAndProgressList?AppointmentId={0}";
        public const string PostSuperBillDiagnosisAndProgressAPI = BaseUrl + "SuperBills/PostSuperBillDiagnosisAndProgress";

        public const string GetDisabilityTypesAPI = BaseUrl + "SuperBills/GetDisabilityTypes?AppointmentId={0}";

        public const string GetDegreeOfDisabilityListAPI = BaseUrl + "SuperBills/GetDegreeOfDisabilityList?AppointmentId={0}";
        public const string ChiefComplaintBodyPartProgressListAPI = BaseUrl + "SuperBills/ChiefComplaintBodyPartProgressList";

        public const string SuperBillExistingDiagnosisAPI = BaseUrl + "SuperBills/SuperBillExistingDiagnosis?AppointmentId={0}";
        public const string SaveSuperBillNotesAPI = BaseUrl + "SuperBills/SaveSuperBillNotes";

        /// <summary>
        /// {0} is the appointment id and {1} the details id. GetSuperBillPDFAPI below takes only
        /// the appointment id.
        /// </summary>
        public const string GetSuperBillDataForPrintAPI = BaseUrl + "SuperBills/GetSuperBillDataForPrint?AppointmentId={0}&SuperBillDetailsId={1}";

        public const string GetSuperBillPDFAPI = BaseUrl + "SuperBills/GetAppointmentSuperBillDoc?AppointmentId={0}";

        /// <summary>
        /// Four placeholders: appointment id, details id, creator, then a completion flag. A bool
        /// argument for {3} is rendered as "True" or "False".
        /// </summary>
        public const string SubmitSuperBillAPI = BaseUrl + "SuperBills/GenerateSuperBillDocument?AppointmentId={0}&SuperBillDetailsId={1}&CreatedBy={2}&isDictationTobeCompleted={3}";
        public const string GetMemberPracticesAPI = BaseUrl + "Patient/GetUserPractices?MemberId={0}";

        //locations for supbill and quick appointment
        public const string GetMemberLocationsAPI = BaseUrl + "Patient/GetUserPracticeLocations?MemberId={0}&PracticeIdList={1}";
        /// <summary>
        /// This line and the next are spelled out in full, not built from BaseUrl, and use "Api"
        /// with a capital A in the path. BaseUrl edits do not reach them.
        /// </summary>
        public const string GetSuperBillDiagnosis = "https://qaapi.medportal.example/Api/SuperBills/GetSuperBillDiagnosis?SuperBillDetailsId={0}";
        public const string GetSuperBillDiagnosticTests = "https://qaapi.medportal.example/Api/SuperBills/GetSuperBillDiagnosticTests?SuperBillDetailsId={0}";
        public const string GetAppointmentTypesAPI = BaseUrl + "Patient/GetAppointmentTypes";
        public const string GetCptCodesForAppointmentTypeAPI = BaseUrl + "Patient/GetCptCodesForAppointmentType?AppointmentTypeId={0}";
        /// <summary>
        /// This and the following SuperBills reads are keyed by a details id in {0}, not by an
        /// appointment id like the earlier ones.
        /// </summary>
        public const string GetSuperBillRecommendedTreatmentPlanAPI = BaseUrl + "SuperBills/GetSuperBillRecommendedTreatmentPlan?SuperBillDetailsId={0}";
        public const string GetSuperBillWorkStatusAPI = BaseUrl + "SuperBills/GetSuperBillWorkStatus?SuperBillDetailsId={0}";
        public const string GetTreatmentSummaryAPI = BaseUrl + "SuperBills/GetTreatmentSummary?SuperBillDetailsId={0}";
        public const string GetXRayCPTCodesAPI = BaseUrl + "SuperBills/GetXRayCPTCodes?SuperBillDetailsId={0}";
        public const string GetSupBillExistingDiagnosisAndProgressAPI = BaseUrl + "SuperBills/GetSupBillExistingDiagnosisAndProgress?SuperBillDetailsId={0}";

        //files validation
        public const string ValidateDictationFileUploadsAPI = BaseUrl + "Patient/ValidateDictationFileUploadToServerFromMobile";

        //Add chat group members
        public const string CreateOrUpdateChatGroupMembersAPI = BaseUrl + "Chat/CreateOrUpdateChatGroupMembers";

        //delete chat group members
        public const string DeleteChatGroupMemberAPI = BaseUrl + "Chat/DeleteChatGroupMember";

        //delete chat group
        public const string DeleteChatGroupAPI = BaseUrl + "Chat/DeleteChatGroup";

        //account setting api

        public const string SignUpApi = BaseUrl + "Account/SignUp";

        /// <summary>
        /// Plain posting target. ResendOtpApi below carries its parameters in the query instead.
        /// </summary>
        public const string UserOTPApi = BaseUrl + "Account/ValidateOTP";
        public const string CallHistoryApi = BaseUrl + "Message/CallHistoryList?MemberId={0}";
        public const string SynchContactListApi = BaseUrl + "Message/SyncFriendsList";

        public const string DeleteAccount = BaseUrl + "Account/DeleteAccount";

        public const string ValidateAccountAPI = BaseUrl + "Account/ValidateMobileDevice";
        public const string CountriesAPI = BaseUrl + "Admin/GetCountries";

        /// <summary>
        /// The path ends with a slash before the query, giving the form /?memberId={0}.
        /// GetProfilePic further down follows the same pattern.
        /// </summary>
        public const string GetProfileInfo = BaseUrl + "Account/GetMemberProfileInfo/?memberId={0}";

        public const string PostProfileInfo = BaseUrl + "Account/PostMemberProfileInfo";

        public const string PostProfilePic = BaseUrl + "Account/PostMemberPhotoData";

        /// <summary>
        /// Three placeholders: member id, phone number, device token. Query parsers commonly read a
        /// + in a query value as a space, so a phone number starting with + needs that sign encoded
        /// as %2B to arrive intact.
        /// </summary>
        public const string GetUserTokenApi = BaseUrl + "Account/GetUserToken?MemberId={0}&AppPhoneNo={1}&DeviceToken={2}";

        public const string ResendOtpApi = BaseUrl + "Account/ResendOTP?memberId={0}&AppPhoneNo={1}";

        /// <summary>
        /// {1} is the photo name. Like every file-name value here, it has to be encoded if it
        /// contains reserved characters.
        /// </summary>
        public const string GetProfilePic = BaseUrl + "Account/DownloadMemberPhoto/?memberId={0}&profilePhoto={1}";

        public const string DeleteMemberPhoto = BaseUrl + "Account/DeleteMemberPhoto";

        /// <summary>
        /// {0} is the member id. The path segment starts with a lowercase letter, unlike its
        /// neighbours, and is kept as written.
        /// </summary>
        public const string ValidateChatUserAccount = BaseUrl + "Account/validateChatUserAccount?MemberId={0}";

        //chat contact url
        public const string FriendsChatContactListApi = BaseUrl + "Message/FriendsChatContactList?MemberId={0}";

        //Create Group
        public const string UpdateChatGroup = BaseUrl + "Chat/UpdateChatGroup";

        public const string ExitChatGroutApi = BaseUrl + "Account/ExitGroupChatUser";

        public const string GetManualDictationAttachments = BaseUrl + "Patient/GetExternalDictationAttachments?DictationId={0}";

        public const string GetDictationAttachmentNameList = BaseUrl + "Patient/GetDictationAttachmentNames?DictationId={0}";
        /// <summary>
        /// {0} is an attachment file name. GetDictationAttachmentNameList on the line above takes
        /// the dictation id.
        /// </summary>
        public const string GetDicatationAttachmentApi = BaseUrl + "Patient/GetDictationAttachment?FileName={0}";

        //Patient
        public const string GetPatientHealthDetails = BaseUrl + "Patient/GetPatientPortalDashboard?EpisodeId={0}";
        public const string GetPatientRecentProviderApi = BaseUrl + "Patient/GetPatientRecentProviders?EpisodeId={0}";

        public const string GetSpecialitiesApi = BaseUrl + "Admin/GetSpecialities";

        public const string GetBodyRangeApi = BaseUrl + "Admin/GetBodyParts";

        /// <summary>
        /// {0} is serialized search-model text. The same encoding rule applies as for the other
        /// SearchModelJson templates.
        /// </summary>
        public const string GetProvidersForRequestAppointmentApi = BaseUrl + "Patient/GetProvidersForRequestAppointment?SearchModelJson={0}";

        public const string PatientDiagnosticTestDocumentAPI = BaseUrl + "Patient/GetDiagnosticTestDocumentsForPatientPortal?PhysicalFileName={0}";
        public const string GetPatientLabReportsListAPI = BaseUrl + "Patient/GetDiagnosticTestDocumentsListForPatientPortal?EpisodeDiagnosticTestId={0}";

        /// <summary>
        /// Five placeholders in this order: episode id, patient id, treatment date, provider id,
        /// transcription id. The date follows the culture rule described for ProviderSummaryAPI
        /// unless it is preformatted.
        /// </summary>
        public const string GetPatientAppointmentDocumentAPI = BaseUrl + "Patient/ViewMedicaReport?EpisodeId={0}&PatientId={1}&TreatementDate={2}&ProviderId={3}&EpisodeAudioTransctptionId={4}";

        public const string GetPatientAppointmentApi = BaseUrl + "Patient/GetPatientAppointment?PatientId={0}";

        public const string GetEpisodesApi = BaseUrl + "Patient/GetPatientEpisodes?PatientId={0}&MemberId={1}";

        public const string GetAppointmentTimeSlotsApi = BaseUrl + "Admin/GetAppointmentTimeSlots";

        /// <summary>
        /// {1} is free location search text, which has to be encoded like other user input.
        /// </summary>
        public const string GetMemberLocationsForRequestAppointmentApi = BaseUrl + "Patient/GetMemberLocationsForRequestAppointment?MemberId={0}&SearchLocationString={1}";

        public const string GetPatientAppointmentPastApi = BaseUrl + "Patient/GetPatientAppointmentPast?SearchModelJson={0}";
        /// <summary>
        /// The future-appointments read takes only an episode id. The past-appointments template
        /// above it takes a whole search model.
        /// </summary>
        public const string GetPatientAppointmentFutureApi = BaseUrl + "Patient/GetPatientAppointmentFuture?EpisodeId={0}";
        public const string GetGeneralAppointmentRequestsForPatientApi = BaseUrl + "Patient/GetGeneralAppointmentRequestsForPatient?PatientId={0}";
        public const string SaveAppointmentRequestApi = BaseUrl + "Admin/SaveAppointmentRequestLatest";

        public const string UpdateReschedulePatientAppointmentApi = BaseUrl + "Patient/UpdateReschedulePatientAppointment";
        public const string UpdateFutureAppointmentCancellationStatusApi = BaseUrl + "Patient/UpdateFutureAppointmentCancellationStatus";
        public const string UpdateGeneralAppointmentApi = BaseUrl + "Patient/UpdateGeneralAppointment";

        public const string PostUpdatePatientPortalDemographicsApi = BaseUrl + "Patient/InsertUpdatePatientPortalDemographics";
        public const string UpdateProfilePasswordApi = BaseUrl + "Account/UpdateProfilePassword";
        public const string GetPatientDemographicsDetailsAPI = BaseUrl + "Patient/GetPatientProfile?MemberId={0}";
        public const string ReschedulePatientRequestedAppointmentApi = BaseUrl + "Patient/ReschedulePatientRequestedAppointment";

        public const string GetPatientInsuranceDetailsAPI = BaseUrl + "Patient/GetPatientPayerList?PatientId={0}";

        public const string PostTranscriptionStatFileApi = BaseUrl + "Patient/UpdTrascriptionIsStatFile";
        public const string GetPatientProfileDetailsAPI = BaseUrl + "PatientPortal/GetMemberPhotoAndDetail?memberId={0}";

        public const string GetPatientSmokeAlcoholDrugAPI = BaseUrl + "PatientPortal/GetPatientSmokeAlcoholDrug?PatientId={0}";
        public const string GetPatientAlcoholListAPI = BaseUrl + "PatientPortal/GetPatientAlcoholList";
        public const string PostPatientInsuranceDetailsApi = BaseUrl + "PatientPortal/UploadPatientInsuranceImage";

        public const string GetPatientInsuranceImageDetailAPI = BaseUrl + "PatientPortal/GetPatientInsuranceImage?PatientId={0}";
        /// <summary>
        /// {0} is a file name from the insurance-image listing, encoded as for other file-name
        /// values.
        /// </summary>
        public const string GetPatientInsuranceImageFileContentApi = BaseUrl + "PatientPortal/GetPatientInsuranceImageFileContent?FileName={0}";

        public const string GetHeightUnitAPI = BaseUrl + "PatientPortal/GetHeightUnit";
        public const string PostPatientPortalVitals = BaseUrl + "PatientPortal/InsUpdPatientPortalVitals";

        public const string GetPatientAllergiesAPI = BaseUrl + "PatientPortal/GetPatientAllergies?PatientId={0}";

        public const string GetPatientSurgeriesAPI = BaseUrl + "PatientPortal/GetPatientSurgeries?PatientId={0}";
        /// <summary>
        /// {0} is the episode id and {1} a document type.
        /// </summary>
        public const string GetPatientHealthRecordsApi = BaseUrl + "PatientPortal/GetHealthRecords?EpisodeId={0}&DocumentType={1}";

        public const string PostPatientSmokeAlcoholDrugAPI = BaseUrl + "PatientPortal/InsertUpdatePatientSmokeAlcoholDrug";
        public const string PostPatientSurgeriesConditionsAPI = BaseUrl + "PatientPortal/InsertUpdatePatientSurgery";
        public const string PostPatientMedicalHistoryConditionsAPI = BaseUrl + "PatientPortal/UpdatePatientCondition";
        public const string PostPatientAllergiesHistoryConditionsAPI = BaseUrl + "PatientPortal/UpdatePatientAllergies";
        public const string RemovePatientInsuranceImageApi = BaseUrl + "PatientPortal/DeleteInsuranceImage";
        public const string GetAppointmentAssesmentsApi = BaseUrl + "PatientPortal/GetAppointmentAssesments?EpisodeId={0}&EpisodeAppointmentId={1}";
        public const string GetPatientMedicalHistoryApi = BaseUrl + "PatientPortal/GetPatientConditions?PatientId={0}";
        public const string GetPatientFamilyHistoryListApi = BaseUrl + "PatientPortal/GetPatientFamilyHistoryConditions?PatientId={0}";
        public const string PostPatientFamilyHistoryConditionsAPI = BaseUrl + "PatientPortal/UpdatePatientFHCondition";
        public const string DeletePatientMedicalHistoryItemApi = BaseUrl + "PatientPortal/DeletePatientConditions";
        public const string DeletePatientSurgicalHistoryItemApi = BaseUrl + "PatientPortal/DeletePatientSurgery";
        public const string DeletePatientAllergyItemApi = BaseUrl + "PatientPortal/DeletePatientAllergies";
        public const string DeletePatientFamilyHistoryItemApi = BaseUrl + "PatientPortal/DeletePatientFHConditions";
        public const string GetPatientPortalVitalsApi = BaseUrl + "PatientPortal/GetPatientPortalVitalsForWeb?PatientId={0}";
        /// <summary>
        /// Three placeholders: location id, provider id, search date. The date placed in {2}
        /// follows the culture rule noted for ProviderSummaryAPI.
        /// </summary>
        public const string GetProviderAppointmentTimeSlotsApi = BaseUrl + "PatientPortal/SearchProviderAvailableSchedule?LocationId={0}&ProviderId={1}&SearchDate={2}";
        /// <summary>
        /// Latitude and longitude are formatted with the current culture unless a provider is
        /// given. Under a culture with a comma decimal separator, 12.5 becomes "12,5", which
        /// changes the query value. Passing invariant-formatted text keeps the dot.
        /// </summary>
        public const string GetPatientNearestLocationsApi = BaseUrl + "PatientPortal/GetPatientNearestLocations?Latitude={0}&Longitude={1}&LocationSearchString={2}";

        public const string PostUpdateAppointmentStatusAPI = BaseUrl + "Patient/UpdAppointmentSurgeryStatus";

        /// <summary>
        /// Four placeholders, in the order patient id, appointment id, episode id, member id. The
        /// episode parameter name is written Episodeid.
        /// </summary>
        public const string GetSuperBillDocumentAPI = BaseUrl + "Patient/ViewSuperBills?PatientId={0}&AppointmentId={1}&Episodeid={2}&MemberId={3}";
        public const string GetPracticeLocationAssociatedProviderAPI = BaseUrl + "Patient/GetPracticeLocationAssociatedProvider?MemberId={0}&PracticeLocationId={1}";

        public const string GetExternalDocumentTypesAPI = BaseUrl + "Patient/GetExternalDocumentTypes";
        /// <summary>
        /// {0} is the member id and {1} the page index, matching the order of
        /// ExternalDictationAudioFilesAPI.
        /// </summary>
        public const string GetExternalAttachmentFilesApi = BaseUrl + "Patient/GetExternalDocumentUpload?MemberId={0}&PageIndex={1}";
        public const string GetExternalAttachmentParticularItemApi = BaseUrl + "Patient/GetExternalDocumentAttachments?ExternalDocumentUploadId={0}";
        public const string GetExternalAttachmentDocumentApi = BaseUrl + "Patient/GetExternalDocuments?PhysicalFileName={0}";
        public const string PostExternalAttachmentApi = BaseUrl + "Patient/InsUpdExternalDocumentUpload";

        public const string GetImageExtensionsApi = BaseUrl + "Patient/GetImageExtensions";
        /// <summary>
        /// {0} is the app version text and {1} a platform type id. A version string such as 1.2.3
        /// contains only dots and digits, so it needs no encoding.
        /// </summary>
        public const string GetAppStoreVersionApi = BaseUrl + "Account/GetAppVersionUpdate?AppVersion={0}&PlatformTypeId={1}";
        /// <summary>
        /// Same address as ProvidersForFiltersAPI above. Keep the two in step if the route changes.
        /// </summary>
        public const string GetQuickAppointmentProvidersApi = BaseUrl + "Admin/GetProviders?MemberId={0}";

        public const string GetQuickAppointmentCaseTypesApi = BaseUrl + "Admin/GetCaseTypes";

        public const string GetQuickAppointmentCaseTypeStateApi = BaseUrl + "Message/GetStates";
        public const string GetQuickAppointmentPracticeLocationsApi = BaseUrl + "Admin/GetPracticeLocations?MemberId={0}";
        public const string PostQuickAppointmentDataApi = BaseUrl + "Admin/BookQuickAppointment";
        /// <summary>
        /// Another SearchModelJson template. The argument is serialized model text that needs
        /// percent-encoding.
        /// </summary>
        public const string GetSearchForExistingPatientApi = BaseUrl + "Admin/GetQuickAppointmentMatcingPatients?SearchModelJson={0}";
        public const string GetProvidersForPracticeLocationsApi = BaseUrl + "Admin/GetProvidersForPracticeLocations?MemberId={0}&PracticeLocationId={1}";
        public const string GetTabMenuItemsApi = BaseUrl + "Admin/GetTabMenuItems?MemberId={0}";
        /// <summary>
        /// This target carries its two values, member id and selected item, in the query string, so
        /// it must be formatted before use even though its name marks it as a post.
        /// </summary>
        public const string PostTabMenuItemsApi = BaseUrl + "Admin/PostTabMenuItems?MemberId={0}&SelectedMenuItem={1}";
        public const string GetLimitedAppointmentTimeSlotsApi = BaseUrl + "Admin/GetLimitedAppointmentTimeSlots";
        public const string GetAppointmentTypesForQuickAppointmentApi = BaseUrl + "Patient/GetAppointmentTypesForQuickAppoitnment";
        public const string GetPatientProfileImageApi = BaseUrl + "Patient/GetPatientProfilePhoto?ProfilePhoto={0}";
        /// <summary>
        /// Three placeholders: episode id, appointment id, logged-in member id. This is the same
        /// order as PreviousDictationAudioFilesAPI.
        /// </summary>
        public const string GetDictationCountAPI = BaseUrl + "Patient/GetDicationCounts?EpisodeId={0}&AppointmentId={1}&LoggedInMemberId={2}";

        /// <summary>
        /// {1} is free search text and {2} the page. Reordering them would send the page number as
        /// the search string.
        /// </summary>
        public const string GetProviderPatientList = BaseUrl + "Patient/GetPatientList?MemberId={0}&SearchString={1}&Page={2}";
        public const string GetPatientCaseDetails = BaseUrl + "Patient/GetCaseDetials?EpisodeId={0}&MemberId={1}";
        public const string GetCareTeamDetails = BaseUrl + "Patient/GetCareTeamMemberList?EpisodeId={0}";

        public const string GetDocumentCategorys = BaseUrl + "Patient/GetDocumentCategoryList?EpisodeId={0}";
        public const string GetProviderPatientUpcomingAppointments = BaseUrl + "Patient/GetProviderPatientUpcomingAppointments?EpisodeId={0}&MemberId={1}&Page={2}";
        public const string GetProviderPatientPastAppointments = BaseUrl + "Patient/GetProviderPatientPastAppointments?EpisodeId={0}&MemberId={1}&Page={2}";
        public const string GetProviderPatientAssesmentsBodyParts = BaseUrl + "Patient/GetProviderPatientAssesmentsBodyParts?EpisodeId={0}&MemberId={1}";
        /// <summary>
        /// Three placeholders: episode id, member id, then the body part id returned by the
        /// body-parts read on the previous line.
        /// </summary>
        public const string GetProviderPatientAssesmentsBodyPartSides = BaseUrl + "Patient/GetProviderPatientAssesmentsBodyPartSides?EpisodeId={0}&MemberId={1}&BodyPartId={2}";
        public const string GetProviderPatientAssesments = BaseUrl + "Patient/GetProviderPatientAssesments?SearchModelJson={0}";
        public const string GetProviderPatientAppointmentsCountApi = BaseUrl + "Patient/GetAPIProviderPatientAppointmentsCount?MemberId={0}";
        public const string GetUpdateCancelAppStatusApi = BaseUrl + "Patient/UpdateAppStatus";
        public const string GetPatientAddEazyMedication = BaseUrl + "EazyScripts/GetPatientAddEazyMedication?PatientId={0}&MemberId={1}";

        /// <summary>
        /// {0} is a session id and {1} a provider id.
        /// </summary>
        public const string GetAppointmentVideoChatApi = BaseUrl + "VideoChat/StartAppointmentVideoChat?SessionId={0}&ProviderId={1}";

        public const string GetClinicalPatientDemographics = BaseUrl + "Patient/GetClinicalPatientDemographics?AppointmentId={0}";
        public const string GetClinicalAppointmentCountApi = BaseUrl + "Patient/GetClinicalAppointmentCount?AppointmentId={0}";

        public const string GetClinicalAllergyMedicationCaseMemoApi = BaseUrl + "Patient/GetClinicalAllergyMedicationCaseMemo?AppointmentId={0}";
        public const string GetClinicalAssesmentsDetailsApi = BaseUrl + "Patient/GetClinicalAssesmentsDetails?AppointmentId={0}";
        public const string GetClinicalProviderFilterApi = BaseUrl + "Patient/GetClinicalProvidersForFilter?AppointmentId={0}";
        /// <summary>
        /// The past and upcoming templates on this line and the next share one order: appointment
        /// id, provider id, appointment type id. One argument list fits both.
        /// </summary>
        public const string GetClinicalPastAppointmentsApi = BaseUrl + "Patient/GetClinicalPastAppointment?AppointmentId={0}&ProviderId={1}&AppointmentTypeId={2}";
        public const string GetClinicalUpcomingAppointmentsApi = BaseUrl + "Patient/GetClinicalUpcomingAppointment?AppointmentId={0}&ProviderId={1}&AppointmentTypeId={2}";
        public const string GetClinicalAppointmentTypesForFilter = BaseUrl + "Patient/GetClinicalAppointmentTypesForFilter?AppointmentId={0}";
        public const string PostRescheduleTelMedAppointmentApi = BaseUrl + "Patient/RescheduleTelMedAppointment";
        public const string PostRescheduleTelMedAppointmentLaterApi = BaseUrl + "Patient/RescheduleTelMedAppLater";

        /// <summary>
        /// Three placeholders: appointment id, report type id, file name. The file name needs
        /// encoding as elsewhere.
        /// </summary>
        public const string GetClinicalAppointmentReportApi = BaseUrl + "Patient/GetClinicalAppointmentReport?AppointmentId={0}&ReportTypeId={1}&FileName={2}";
        /// <summary>
        /// Uses a different host from BaseUrl and has no api/ segment. It is a complete literal
        /// whose {0} receives the enc value, so it has to be edited on its own when hosts change.
        /// </summary>
        public const string WebviewLoadAssesmentReport = "https://qa.medportal.example/Patient/TreatmentSummary?enc={0}";

        ////Telemedecine API'S
        public const string GetPatientUploadedDocumentsApi = BaseUrl + "Patient/GetPatientUploadedDocuments?AppointmentId={0}";

        public const string PostPatientDocumentsApi = BaseUrl + "Patient/PatientFileUploadFromVideoCall";

        /// <summary>
        /// SearchModelJson again. The argument is serialized model text and must be encoded before
        /// formatting.
        /// </summary>
        public const string GetTelemedicineAppointmentListApi = BaseUrl + "Patient/TelMedProviderSchedules?SearchModelJson={0}";
        public const string PostSendPatientMailORSMSApi = BaseUrl + "VideoChat/SendPatientMailORSMS";
        public const string GetVirtualVisitStatusesListApi = BaseUrl + "Account/GetVirtualVisitStatuses";

        /// <summary>
        /// Final posting target, with no placeholders.
        /// </summary>
        public const string PostVirtualDetailsApi = BaseUrl + "Patient/PublishVideoConferenceUpdates";
    }
}
