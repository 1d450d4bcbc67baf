using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// The service endpoints by area, as the API services name them; each is the UrlConstants URL.
    /// </summary>
    public static class MobileServices
    {
        public static class AdminServices
        {
            public const string GetBillingCLaimStatuses = UrlConstants.BaseUrl + "Admin/GetBillingClaimStatuses";
            public const string GetLocations = UrlConstants.LocationsAPI;
            public const string GetLocationsForPractice = UrlConstants.GetMemberLocationsAPI;
            public const string GetMemberPractices = UrlConstants.GetMemberPracticesAPI;
            public const string GetPatientProvidersForFilter = UrlConstants.PatientProvidersForFiltersAPI;
            public const string GetProvidersForFilter = UrlConstants.ProvidersForFiltersAPI;
        }

        public static class DictationServices
        {
            public const string DownloadDictationFile = UrlConstants.DictationAudioFileDownloadAPI;
            public const string GetAppointmentSuperBillPDF = UrlConstants.GetSuperBillPDFAPI;
            public const string GetCptCodesForAppointmentType = UrlConstants.GetCptCodesForAppointmentTypeAPI;
            public const string GetDictationAttachment = UrlConstants.GetDicatationAttachmentApi;
            public const string GetDictationAudioFile = UrlConstants.DictationAudioFilesAPI;
            public const string GetDictationCount = UrlConstants.GetDictationCountAPI;
            public const string GetDictationPhotoNameList = UrlConstants.GetDictationAttachmentNameList;
            public const string GetExternalDictationAudioFile = UrlConstants.ExternalDictationAudioFilesAPI;
            public const string GetManualDictationPhotos = UrlConstants.GetManualDictationAttachments;
            public const string GetPreviousDictationAudioFiles = UrlConstants.PreviousDictationAudioFilesAPI;
            public const string PatientProfileImage = UrlConstants.GetPatientProfileImageApi;
            public const string PostDictationData = UrlConstants.PostDictationAPI;
            public const string PostExternalDictationData = UrlConstants.PostExternalDictationAPI;
            public const string PostTranscriptionStatFile = UrlConstants.PostTranscriptionStatFileApi;
            public const string UpdateDictationStatus = UrlConstants.UpdatetDictationStatusAPI;
            public const string ValidateDictationFileUploadToServer = UrlConstants.ValidateDictationFileUploadsAPI;
        }

        public static class ErxService
        {
            public const string GetPatientAddEazyMedication = UrlConstants.GetPatientAddEazyMedication;
        }

        public static class ExternalAttachmentServices
        {
            public const string GetExternalAttachmentDocument = UrlConstants.GetExternalAttachmentDocumentApi;
            public const string GetExternalAttachmentFiles = UrlConstants.GetExternalAttachmentFilesApi;
            public const string GetExternalAttachmentParticularItem = UrlConstants.GetExternalAttachmentParticularItemApi;
            public const string GetExternalDocumentTypes = UrlConstants.GetExternalDocumentTypesAPI;
            public const string GetImageExtensions = UrlConstants.GetImageExtensionsApi;
            public const string PostExternalAttachment = UrlConstants.PostExternalAttachmentApi;
        }

        public static class InstantMessageServices
        {
            public const string CreateOrUpdateChatGroupMembers = UrlConstants.CreateOrUpdateChatGroupMembersAPI;
            public const string DeleteChatGroup = UrlConstants.DeleteChatGroupAPI;
            public const string DeleteChatGroupMember = UrlConstants.DeleteChatGroupMemberAPI;
            public const string ExitGroupChatMember = UrlConstants.ExitChatGroutApi;
            public const string GetCallHistory = UrlConstants.CallHistoryApi;
            public const string GetChatContacts = UrlConstants.ChatContactsURL;
            public const string GetChatGroupMembers = UrlConstants.GroupChatMembersURL;
            public const string GetFriendsChatContactList = UrlConstants.FriendsChatContactListApi;
            public const string GetSignalRHubConnectionInfo = UrlConstants.SignalRHubConnectionInfoAPI;
            public const string InstantMessageSettings = UrlConstants.IMSettingsGetAPI;
            public const string IsUserAccountExsists = UrlConstants.ValidateChatUserAccount;
            public const string PostDeviceContact = UrlConstants.SynchContactListApi;
            public const string SaveIMValiditySettings = UrlConstants.IMSettingsPostAPI;
            public const string UpdateChatGroupInfo = UrlConstants.UpdateChatGroup;
        }

        public static class InviteServices
        {
            public const string GetMemberLocationsForRequestAppointment = UrlConstants.GetMemberLocationsForRequestAppointmentApi;
            public const string SaveAppointmentRequestLatest = UrlConstants.SaveAppointmentRequestApi;
        }

        public static class MainServices
        {
            public const string GetAppVersionUpdate = UrlConstants.GetAppStoreVersionApi;
            public const string GetAppointmentTypes = UrlConstants.GetAppointmentTypesAPI;
            public const string GetEpisodeDetails = UrlConstants.GetEpisodesApi;
            public const string GetPracticeLocationAssociatedProvider = UrlConstants.GetPracticeLocationAssociatedProviderAPI;
            public const string GetProviderPatientAppointmentCounts = UrlConstants.GetProviderPatientAppointmentsCountApi;
            public const string GetProviderSummary = UrlConstants.ProviderSummaryAPI;
            public const string GetTabMenuItems = UrlConstants.GetTabMenuItemsApi;
            public const string PostDeviceInfo = UrlConstants.PostDeviceInfoAPI;
            public const string PostExceptionInfo = UrlConstants.ExceptionInfoAPI;
            public const string PostTabMenuItems = UrlConstants.PostTabMenuItemsApi;
            public const string ValidateUserAccount = UrlConstants.ValidateAccountAPI;
        }
    }
}
