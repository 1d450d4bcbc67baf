/*
 * Completion listener for a Firebase Remote Config fetch. It activates the fetched values when the
 * fetch succeeded, then reads the update and cleanup settings from either the production or the
 * QA-suffixed keys. Next it compares the installed app version with the remote one and may show a
 * forced or optional update alert on whichever of three activities checkFlag selects. Last, it
 * prunes old files from two local folders when the matching flags are set. OnComplete must run
 * before CheckLatestUpdate, because the check reads the fields OnComplete fills.
 */
using System;
namespace Dratador.Mobile.Droid.CustomControls
{
    using System.IO;
    using Android.Content.PM;
    using Android.Gms.Tasks;
    using Android.Util;
    using Firebase.RemoteConfig;
    using Mobile.Droid.Activities;
    using Microsoft.AppCenter.Crashes;
    using Mobile.Droid.Utility;
    using GmsTask = Android.Gms.Tasks.Task;

    internal class RemoteConfigFetchCompleteListener : Java.Lang.Object, IOnCompleteListener
    {
        FirebaseRemoteConfig mRemoteConfig;
        LoginAndSignUpActivity loginAndSignUpActivity;
        PinActivity pinActivity;
        Dratador.Mobile.Droid.Activities.MainActivity mainActivity;
        /// <summary>
        /// Selects the activity used for the version lookup and the alerts: 1 uses
        /// loginAndSignUpActivity, 2 uses pinActivity, any other value uses mainActivity. Only the
        /// selected activity needs to be non-null.
        /// </summary>
        int checkFlag;
        /// <summary>
        /// Chooses the key set OnComplete reads: the plain key names when true, the same names with
        /// a QA suffix when false.
        /// </summary>
        bool IsProductionRelease;
        /// <summary>
        /// These are filled from remote values in OnComplete and read by CheckLatestUpdate. Until a
        /// fetch completes they hold their defaults, false or null.
        /// </summary>
        bool ClearAttachmentFiles;
        bool ClearOldDictationFiles;
        bool IsAppUpdateAvailable;
        bool IsForceUpdate;
        string AppUpdateAlert;
        string ForceUpdateAlert;
        string AppstoreUrl;
        string AppUpdateVersion;

        public RemoteConfigFetchCompleteListener(FirebaseRemoteConfig mRemoteConfig, LoginAndSignUpActivity loginAndSignUpActivity, PinActivity pinActivity, Dratador.Mobile.Droid.Activities.MainActivity mainActivity, int checkFlag)
        {
            this.mRemoteConfig = mRemoteConfig;
            this.loginAndSignUpActivity = loginAndSignUpActivity;
            this.pinActivity = pinActivity;
            this.mainActivity = mainActivity;
            this.checkFlag = checkFlag;
        }

        public void OnComplete(GmsTask task)
        {
            // Fetched values are activated only on success. A failed fetch still falls through and
            // reads whatever values the config already holds.
            if (task.IsSuccessful)
            {
                FirebaseRemoteConfig.Instance.ActivateFetched();
                Log.Debug("RemoteConfigFetchListener", "Remote Config Fetched!");
            }
            else
            {
                Log.Debug("RemoteConfigFetchListener", "Remote Config not fetched...");
            }

            if (IsProductionRelease)
            {
                // bool.Parse accepts only true or false text, in any case and with surrounding
                // whitespace allowed. Anything else throws out of OnComplete, which has no catch,
                // and the remaining steps are skipped.
                ClearAttachmentFiles = bool.Parse(mRemoteConfig.GetString("ClearAttachmentFiles"));
                ClearOldDictationFiles = bool.Parse(mRemoteConfig.GetString("ClearOldDictationFiles"));
                IsAppUpdateAvailable = bool.Parse(mRemoteConfig.GetString("IsAppUpdateAvailable"));
                IsForceUpdate = bool.Parse(mRemoteConfig.GetString("IsForceUpdate"));
                AppUpdateAlert = mRemoteConfig.GetString("AppUpdateAlert");
                ForceUpdateAlert = mRemoteConfig.GetString("ForceUpdateAlert");
                AppstoreUrl = mRemoteConfig.GetString("AppstoreUrl");
                AppUpdateVersion = mRemoteConfig.GetString("AppUpdateVersion");
                // The version check runs after all fields are set, since it reads the availability
                // and force flags, the alert texts and the store URL. File pruning follows it.
                CheckLatestUpdate(AppUpdateVersion);
                if (ClearAttachmentFiles)
                {
                    DeleteLocalAttachmentsFile(); ;
                }
                if (ClearOldDictationFiles)
                {
                    DeleteLocalDictationFiles();
                }

            }
            else
            {
                ClearAttachmentFiles = bool.Parse(mRemoteConfig.GetString("ClearAttachmentFilesQA"));
                ClearOldDictationFiles = bool.Parse(mRemoteConfig.GetString("ClearOldDictationFilesQA"));
                IsAppUpdateAvailable = bool.Parse(mRemoteConfig.GetString("IsAppUpdateAvailableQA"));
                IsForceUpdate = bool.Parse(mRemoteConfig.GetString("IsForceUpdateQA"));
                AppUpdateAlert = mRemoteConfig.GetString("AppUpdateAlertQA");
                ForceUpdateAlert = mRemoteConfig.GetString("ForceUpdateAlertQA");
                AppstoreUrl = mRemoteConfig.GetString("AppstoreUrlQA");
                AppUpdateVersion = mRemoteConfig.GetString("AppUpdateVersionQA");
                CheckLatestUpdate(AppUpdateVersion);
                if (ClearAttachmentFiles)
                {
                    DeleteLocalAttachmentsFile();
                }
                if (ClearOldDictationFiles)
                {
                    DeleteLocalDictationFiles();
                }
            }
        }

        /// <summary>
        /// Check for the latest update please
        /// </summary>
        /// <param name="appUpdateVersion">App update version.</param>
        public void CheckLatestUpdate(string appUpdateVersion)
        {
            string CurrentAppInstalledVersion = "";
            if (checkFlag == 1)
            {
                // The installed version name comes from the package info of the activity chosen by
                // checkFlag.
                CurrentAppInstalledVersion = loginAndSignUpActivity.PackageManager.GetPackageInfo(loginAndSignUpActivity.PackageName, PackageInfoFlags.MetaData).VersionName;
            }
            else if (checkFlag == 2)
            {
                CurrentAppInstalledVersion = pinActivity.PackageManager.GetPackageInfo(pinActivity.PackageName, PackageInfoFlags.MetaData).VersionName;
            }
            else
            {
                CurrentAppInstalledVersion = mainActivity.PackageManager.GetPackageInfo(mainActivity.PackageName, PackageInfoFlags.MetaData).VersionName;
            }
           
            // Numbers are compared, not strings: installed '1.9' encodes to 100090000 and remote
            // '1.10' to 100100000, so an update is offered. Nothing is shown unless
            // IsAppUpdateAvailable is also true.
            if (GetVersionNumber(CurrentAppInstalledVersion) < GetVersionNumber(appUpdateVersion) && IsAppUpdateAvailable)
            {
                // A forced update takes priority over the optional alert. The optional alert is
                // skipped while Constants.IsRemindMeLater is set.
                if (IsForceUpdate)
                {
                    if (checkFlag == 1)
                    {
                        Common.ShowForceUpdateAlert(loginAndSignUpActivity, ForceUpdateAlert, AppstoreUrl);
                    }
                    else if (checkFlag == 2)
                    {
                        Common.ShowForceUpdateAlert(pinActivity, ForceUpdateAlert, AppstoreUrl);
                    }
                    else
                    {
                        Common.ShowForceUpdateAlert(mainActivity, ForceUpdateAlert, AppstoreUrl);
                    }
                }
                else if (!Core.Utility.Constants.IsRemindMeLater)
                {
                    if (checkFlag == 1)
                    {
                        Common.ShowUpdateAlert(loginAndSignUpActivity, AppUpdateAlert, AppstoreUrl);
                    }
                    else if (checkFlag == 2)
                    {
                        Common.ShowUpdateAlert(pinActivity, AppUpdateAlert, AppstoreUrl);
                    }
                    else
                    {
                        Common.ShowUpdateAlert(mainActivity, AppUpdateAlert, AppstoreUrl);
                    }
                }
            }
        }


        /// <summary>
        /// Convert the versionname to numeric value to compare with latest one.
        /// </summary>
        /// <returns>The version number.</returns>
        /// <param name="input">Input.</param>
        private long GetVersionNumber(string input)
        {
            string versionnumber = "";
            // Packs up to three dot-separated parts into one number. The first two parts are
            // zero-padded to three digits and each followed by a 0, and the third is padded to
            // three digits, so '1.2.3' builds '00100020003', which is 100020003.
            string[] vals = input.Split(".");
            var appVersion = 0;
            if (vals.Length > 0)
            {
                // int.Parse throws on a part that is not an integer, such as '3-beta', and a null
                // input throws at Split.
                appVersion = int.Parse(vals[0]);
                if (appVersion < 10)
                {
                    versionnumber = versionnumber + "00" + vals[0];
                }
                else if (appVersion < 100)
                {
                    versionnumber = versionnumber + "0" + vals[0];
                }
                else
                {
                    versionnumber = versionnumber + vals[0];
                }
                versionnumber = versionnumber + "0";
            }
            else
            {
                versionnumber = versionnumber + "0000";
            }
            if (vals.Length > 1)
            {
                appVersion = int.Parse(vals[1]);
                if (appVersion < 10)
                {
                    versionnumber = versionnumber + "00" + vals[1];
                }
                else if (appVersion < 100)
                {
                    versionnumber = versionnumber + "0" + vals[1];
                }
                else
                {
                    versionnumber = versionnumber + vals[1];
                }
                versionnumber = versionnumber + "0";
            }
            else
            {
                // A missing second part appends 0000, the same width as a present part plus its
                // separator. A missing third part appends 000, so '2' and '2.0.0' encode equally.
                versionnumber = versionnumber + "0000";
            }
            if (vals.Length > 2)
            {
                appVersion = int.Parse(vals[2]);
                if (appVersion < 10)
                {
                    versionnumber = versionnumber + "00" + vals[2];
                }
                else if (appVersion < 100)
                {
                    versionnumber = versionnumber + "0" + vals[2];
                }
                else
                {
                    versionnumber = versionnumber + vals[2];
                }
            }
            else
            {
                versionnumber = versionnumber + "000";
            }
            return long.Parse(versionnumber);
        }


        /// <summary>
        /// Deletes files directly inside the folder from GetManualDictationFolderPath whose
        /// creation time is more than 45 days before now. Subfolders are not visited.
        /// </summary>
        private void DeleteLocalAttachmentsFile()
        {
            try
            {
                var dictationFolder = FileAccessHelper.GetManualDictationFolderPath();
                if (Directory.Exists(dictationFolder))
                {
                    string[] files = Directory.GetFiles(dictationFolder, "*");
                    foreach (string file in files)
                    {
                        FileInfo info = new FileInfo(file);
                        // The difference is negative for past files: a file created 50 days ago
                        // gives about -50, which is below -45, so it is deleted.
                        var creationDays = (info.CreationTime - DateTime.Now).TotalDays;
                        if (creationDays < -45)
                        {
                            info.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a file in use, is reported to App Center and ends the loop,
                // so the remaining files stay until the next run.
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Same pruning as DeleteLocalAttachmentsFile, but for the folder from
        /// GetDictationFolderPath and with a 90-day limit.
        /// </summary>
        private void DeleteLocalDictationFiles()
        {
            try
            {
                var dictationFolder = FileAccessHelper.GetDictationFolderPath();
                if (Directory.Exists(dictationFolder))
                {
                    string[] files = Directory.GetFiles(dictationFolder, "*");
                    foreach (string file in files)
                    {
                        FileInfo info = new FileInfo(file);
                        var creationDays = (info.CreationTime - DateTime.Now).TotalDays;
                        if (creationDays < -90)
                        {
                            info.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
