/*
 * Holds process-wide settings and flags as static members, so all code that reads or writes them
 * sees the same values. File paths, device details and the API host start empty and are assigned
 * at runtime. Most properties simply wrap a private field. The exceptions are
 * IsContiniousProcessing, whose setter also resets ProcessingTime, and ToApiHost, which rewrites
 * request URLs when ApiHost is non-empty.
 */
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Utility
{
	public static class Constants
    {
        public const string ApplicationName = "Dratador";


        /// <summary>
        /// Starts empty, and nothing in this class assigns the path fields, so readers see an empty
        /// string until other code sets them.
        /// </summary>
        public static string DBFilePath = "";
        // When set (e.g. "http://127.0.0.1:5080"), it replaces the scheme and host of every request.
        public static string ApiHost = "";
        /// <summary>
        /// Keeps only the path and query of the incoming URL and prefixes the override host with
        /// its trailing slashes trimmed, so a host ending in "/" plus a path "/api/x?id=1" yields
        /// one slash, not two. The url must be absolute, since System.Uri throws on a relative
        /// string; when ApiHost is empty the url is returned untouched without parsing.
        /// </summary>
        public static string ToApiHost(string url) => string.IsNullOrEmpty(ApiHost) ? url : ApiHost.TrimEnd('/') + new System.Uri(url).PathAndQuery;
        public static string DictationAudioFilePath = "";
        public static string TrascriptionFilePath = "";
        public static string ChatHubName = "chatHub";


        public static bool IsDeviceTokenChanged = false;
        public static string DeviceToken = string.Empty;
        public static string DeviceName = string.Empty;
        public static string DeviceOSVersion = string.Empty;
        public static string PlatformTypeId = "";
        public static bool IsVideoChatActive = false;
        public static int ProcessingTime = 0;
        public static string ProfileImageFilePath = "";
        public static string ExternalDictationImageFilePath = "";
        public static string VirtualVisitsDocumentsFilePath = "";
        public static string PatientProfileImageFilePath = "";
        public static string InsuranceImageFilePath = "";
        public static string ExternalAttachmentFilePath = "";

        /// <summary>
        /// AppVersion and the IM ids start at 0 and change only through assignment from outside
        /// this class.
        /// </summary>
        public static long AppVersion = 0;
        public static long IMSenderId = 0;
        public static long IMFriendId = 0;

        private static bool _isContiniousProcessing = false;
        /// <summary>
        /// Any assignment, even of the current value, zeroes ProcessingTime, so setting this
        /// property always restarts that counter.
        /// </summary>
        public static bool IsContiniousProcessing { get { return _isContiniousProcessing; } set { _isContiniousProcessing = value; ProcessingTime = 0; } }

        private static bool _isPatientLogin = false;
        public static bool IsPatientLogin { get { return _isPatientLogin; } set { _isPatientLogin = value; } }


        public static bool IsNavigatedFromMyHealthTab { get; set; }
         
        public static bool IsPatientInPerson { get; set; }
        public static bool IsPatientOnline { get; set; }

        private static bool _isAppUpdate = false;
        public static bool IsAppUpdate { get { return _isAppUpdate; } set { _isAppUpdate = value; } }

        private static bool _isTabMenuResponseSuccess = false;
        public static bool IsTabMenuResponseSuccess { get { return _isTabMenuResponseSuccess; } set { _isTabMenuResponseSuccess = value; } }
        private static bool isForceUpdate = false;
        public static bool IsForceUpdate { get { return isForceUpdate; } set { isForceUpdate = value; } }
        private static bool isRemindMeLater = false;
        public static bool IsRemindMeLater { get { return isRemindMeLater; } set { isRemindMeLater = value; } }
        private static string _appStoreUrl;
        public static string AppstoreUrl { get { return _appStoreUrl; } set { _appStoreUrl = value; } }
        private static string _appStoreAlertMessage;
        public static string AppStoreAlertMessage { get { return _appStoreAlertMessage; } set { _appStoreAlertMessage = value; } }

        private static  bool _isDictationListReload = false;
        public static bool IsDictationListReload { get { return _isDictationListReload; } set { _isDictationListReload = value; } }
    }
}
