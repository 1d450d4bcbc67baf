using System;
using System.IO;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// The app's folders under its private files directory; each is made on first use.
    /// </summary>
    public static class FileAccessHelper
    {
        static string Root => Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        static string Folder(string name)
        {
            var path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string GetDictationFolderPath() => Folder("Dictations");
        public static string GetManualDictationFolderPath() => Folder("ManualDictations");
        public static string GetTranscriptionFolderPath() => Folder("Transcriptions");
        public static string GetProfilePicFolderPath() => Folder("ProfilePics");
        public static string GetPatientPhotoFolderPath() => Folder("PatientPhotos");
        public static string GetPatientProfilePhotoFolderPath() => Folder("PatientProfilePhotos");
        public static string GetInsuranceCardImage() => Folder("InsuranceCards");
        public static string GetVideoCallDocumentFolderPath() => Folder("VideoCallDocuments");
        public static string GetSuperBillDocumentFolderPath() => Folder("SuperBills");

        /// <summary>Gives the core the same places (its database and the files it reads).</summary>
        public static void SetCorePaths()
        {
            Constants.DBFilePath = Path.Combine(Root, "Dratador.db3");
            Constants.DictationAudioFilePath = GetDictationFolderPath();
            Constants.TrascriptionFilePath = GetTranscriptionFolderPath();
            Constants.ProfileImageFilePath = GetProfilePicFolderPath();
            Constants.ExternalDictationImageFilePath = GetManualDictationFolderPath();
            Constants.ExternalAttachmentFilePath = GetManualDictationFolderPath();
            Constants.VirtualVisitsDocumentsFilePath = GetVideoCallDocumentFolderPath();
            Constants.PatientProfileImageFilePath = GetPatientProfilePhotoFolderPath();
            Constants.InsuranceImageFilePath = GetInsuranceCardImage();
        }
    }
}
