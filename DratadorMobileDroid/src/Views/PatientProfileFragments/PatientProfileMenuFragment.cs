/*
 * Turns the main activity's toolbar into a patient profile header while this fragment is shown: it
 * enlarges the toolbar, shows the name, date of birth and photo views, and hides the episode
 * filter, and OnDestroyView undoes these changes. The photo comes from a local cache folder, or is
 * fetched through the view model when the cached file is missing. Tapping the photo opens
 * PatientProfileImageDialogFragment, which starts a camera or gallery activity from this fragment.
 * OnActivityResult then shows the image, replaces the cached file with a compressed JPEG under a
 * new name, records that name on UserAccount.User.ProfilePhoto and uploads it as base64.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Refractored.Controls;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Services;

using Path = System.IO.Path;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.mainView, true)]
    [Register("dratador.mobile.droid.views.PatientProfileMenuFragment")]
    public class PatientProfileMenuFragment : MvxFragment<PatientProfileMenuViewModel>
    {
        /// <summary>
        /// Set in OnViewCreated; later methods reach the toolbar and header views through this
        /// reference.
        /// </summary>
        public MainActivity _thisActivity;
        private RelativeLayout PatientProfileRelativeLayout;
        private CircleImageView PatientProfilePicture;
        private TextView PatientNameText, PatientDOBText;
        private AppCompatImageButton epiosde_filter;
        /// <summary>
        /// Written by the image dialog just before it launches the camera or the gallery;
        /// OnActivityResult reads it to pick its branch, since it does not look at the request
        /// code.
        /// </summary>
        public bool isCameraSelectedIsTrue = false;
        /// <summary>
        /// Holds the raw bytes of the last gallery image, read from its resolved file path.
        /// </summary>
        private byte[] imageInBytes;
        
        /// <summary>
        /// External cache directories of the activity; the camera capture file is created in the
        /// first entry.
        /// </summary>
        public Java.IO.File[] pictureSaveFolderPath;
        /// <summary>
        /// Target the camera writes to, set by the dialog through getImageFileUriByOsVersion and
        /// read back in OnActivityResult.
        /// </summary>
        public Android.Net.Uri outputImgUri;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.PatientProfileMenu, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle(" ");
            _thisActivity = Activity as MainActivity;
            pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();
            var toolbarParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            // Raised to 400 pixels here and set back to 150 in OnDestroyView.
            toolbarParams.Height = 400;
            _thisActivity.toolbar.LayoutParameters = toolbarParams;
            // The header views live in the activity's toolbar rather than in this fragment's
            // layout, so they are looked up on the activity, shown here and hidden again in
            // OnDestroyView.
            PatientProfileRelativeLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.PatientProfileRelativeLayout);
            PatientProfilePicture = _thisActivity.FindViewById<CircleImageView>(Resource.Id.patientprofile_circleimageview);
            PatientNameText = _thisActivity.FindViewById<TextView>(Resource.Id.toolbaritle_text1);
            PatientDOBText = _thisActivity.FindViewById<TextView>(Resource.Id.toolbaritle_text2);
            PatientProfileRelativeLayout.Visibility = ViewStates.Visible;
            PatientProfilePicture.Visibility = ViewStates.Visible;
            PatientNameText.Visibility = ViewStates.Visible;
            PatientDOBText.Visibility = ViewStates.Visible;
            if (!string.IsNullOrEmpty(UserAccount.User.DisplayName))
            {
                PatientNameText.Text = UserAccount.User.DisplayName;
            }
            else
            {
                PatientNameText.Text = "-NA-";
            }
            // DOB is nullable: a null value converts to an empty string, which selects the
            // placeholder text.
            if (!string.IsNullOrEmpty(UserAccount.User.DOB.ToString()))
                PatientDOBText.Text = UserAccount.User.DOB?.ToString("DOB- MM/dd/yyyy");
            else
            {
                PatientDOBText.Text = "DOB- -NA-";
            }
            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.episode_filter);
            // The episode filter button stays hidden while the profile header is shown and is made
            // visible again in OnDestroyView.
            epiosde_filter.Visibility = ViewStates.Gone;
            PatientProfilePicture.Click -= PatientProfilePicture_Click;
            // Unsubscribing first keeps a single handler if the view is created again over the
            // same activity views.
            PatientProfilePicture.Click += PatientProfilePicture_Click;
            BindPatientProfilePhoto();
        }

        /// <summary>
        /// Shows the profile photo from one of three sources. If a name is stored but no matching
        /// local file exists, a background task clears the cache folder, fetches the content
        /// through the view model, decodes it from base64, saves it under that name and shows it on
        /// the UI thread; nothing is shown if no content comes back. An existing file is read and
        /// decoded directly. An empty file or no stored name shows the default user_logo
        /// background.
        /// </summary>
        public void BindPatientProfilePhoto()
        {
            if (UserAccount.User != null && !string.IsNullOrEmpty(UserAccount.User.ProfilePhoto))
            {
                var filename = UserAccount.User.ProfilePhoto;
                var filePath = Path.Combine(Utility.FileAccessHelper.GetPatientProfilePhotoFolderPath(), filename);
                if (!File.Exists(filePath))
                {
                    Task.Run(async () =>
                    {
                        // Every file in the photo folder is deleted before the fetched copy is
                        // written, as OnActivityResult also does.
                        var files = Directory.GetFiles(Utility.FileAccessHelper.GetPatientProfilePhotoFolderPath(), "*");
                        if (files.Length > 0)
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                File.Delete(files[i]);
                            }
                        }
                        await ViewModel.GetPatientProfileImageContent();
                        if (ViewModel.ProfilePhotoContent != null)
                        {
                            byte[] bytes = Convert.FromBase64String(ViewModel.ProfilePhotoContent);
                            File.WriteAllBytes(filePath, bytes);
                            Activity.RunOnUiThread(() =>
                            {
                                using (Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                                {
                                    PatientProfilePicture.SetImageBitmap(bitmap);
                                }
                            });
                        }
                    });
                }
                else
                {
                    using (var streamReader = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        using (var binaryReader = new BinaryReader(streamReader))
                        {
                            // A zero-length file is treated as no photo and shows the default
                            // logo.
                            if (streamReader.Length > 0)
                            {
                                var bytes = binaryReader.ReadBytes((int)streamReader.Length);
                                using (var decodedByte = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                                {
                                    Activity.RunOnUiThread(() =>
                                    {
                                        PatientProfilePicture.SetImageBitmap(decodedByte);
                                    });
                                }
                            }
                            else
                            {
                                Activity.RunOnUiThread(() =>
                                {
                                    PatientProfilePicture.SetImageBitmap(null);
                                    PatientProfilePicture.SetBackgroundResource(Resource.Drawable.user_logo);
                                });
                            }
                        }
                    }
                }
            }
            else
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    PatientProfilePicture.SetImageBitmap(null);
                    PatientProfilePicture.SetBackgroundResource(Resource.Drawable.user_logo);
                });

            }
        }
        /// <summary>
        /// The dialog opens only when CheckVideoPermissions returns true; it is handed this
        /// fragment so its camera and gallery launches report back to OnActivityResult here.
        /// </summary>
        private void PatientProfilePicture_Click(object sender, EventArgs e)
        {
            if (_thisActivity.CheckVideoPermissions())
            {
                var manager = FragmentManager;
                PatientProfileImageDialogFragment dialog = new PatientProfileImageDialogFragment(this, ViewModel);
                dialog.Show(manager, "profile_image");
            }
        }
        /// <summary>
        /// Handles both launches from the image dialog. Only resultCode -1, Android's RESULT_OK, is
        /// processed, so a cancelled pick leaves the current photo untouched. Camera results are
        /// read from outputImgUri, and gallery results are resolved to a file path and read as
        /// bytes. Either way the image is first set on the header and then read back from its
        /// drawable, so one path compresses, names, stores and uploads it. Caught exceptions go to
        /// ViewModel.PostException.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            var mContentResolver = Activity.ContentResolver;
            try
            {
                if (resultCode == -1/*Success*/)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (isCameraSelectedIsTrue)
                        {
                            using (var imageStream = mContentResolver.OpenInputStream(outputImgUri))
                            using (Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeStream(imageStream))
                            {
                                PatientProfilePicture.SetImageBitmap(bitmap);
                            }
                        }
                        else
                        {
                            // Gallery results carry the picked item's URI in data;
                            // GetRealPathFromURI turns it into a file path for ImageHelper to
                            // read.
                            Android.Net.Uri uri = data.Data;
                            var realPath = GetRealPathFromURI(uri);
                            imageInBytes = ImageHelper.ImageToBinary(realPath);
                            using (Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageInBytes, 0, imageInBytes.Length))
                            {
                                PatientProfilePicture.SetImageBitmap(bitmap);
                            }
                        }
                        // Remove Existing Files From Folder-
                        var files = Directory.GetFiles(Utility.FileAccessHelper.GetPatientProfilePhotoFolderPath(), "*");
                        if (files.Length > 0)
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                File.Delete(files[i]);
                            }
                        }
                        // The bitmap is taken back from the ImageView's drawable, so both branches
                        // feed the same compression below.
                        var _bitmap = ((BitmapDrawable)PatientProfilePicture.Drawable).Bitmap;
                        if (_bitmap != null)
                        {
                            string ProfilePicName;
                            var stream = new MemoryStream();
                            // Recompressed as JPEG at quality 60; the same bytes are written
                            // locally and, base64 encoded, passed to PostPatientProfileImage.
                            _bitmap.Compress(Bitmap.CompressFormat.Jpeg, 60, stream);
                            var bytes = stream.ToArray();
                            var fileBase64 = Convert.ToBase64String(bytes);
                            // Takes the last of the five hyphen groups of a new GUID, which is
                            // twelve hex digits. For 3f2504e0-4f89-11d3-9a0c-0305e82c3301 this is
                            // 0305e82c3301, giving a name like user1-0305e82c3301.jpg, or
                            // 0305e82c3301.jpg when the user name is empty.
                            var Guid = System.Guid.NewGuid().ToString().Split('-')[4];
                            if (!string.IsNullOrEmpty(UserAccount.User.UserName))
                            {
                                ProfilePicName = UserAccount.User.UserName + '-' + Guid + ".jpg";
                            }
                            else
                            {
                                ProfilePicName = Guid + ".jpg";
                            }
                            _thisActivity.RunOnUiThread(() =>
                            {
                                // ProfilePhoto now names the new file, and BindPatientProfilePhoto
                                // and RemoveProfileImage build its path from it.
                                UserAccount.User.ProfilePhoto = ProfilePicName;
                            });
                            var filePath = Path.Combine(Utility.FileAccessHelper.GetPatientProfilePhotoFolderPath(), ProfilePicName);
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }
                            File.WriteAllBytes(filePath, bytes);
                            // The upload runs on a background task and is not awaited; the local
                            // file and the header are already updated whatever its outcome.
                            Task.Run(async () =>
                            {
                                await ViewModel.PostPatientProfileImage(fileBase64);
                            });
                        }
                        else
                        {
                            _thisActivity.RunOnUiThread(() =>
                            {
                                PatientProfilePicture.SetImageBitmap(null);
                                PatientProfilePicture.SetBackgroundResource(Resource.Drawable.user_logo);
                            });
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file)
        {
            Android.Net.Uri outputImgUri = null;
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                try
                {
                    outputImgUri = FileProvider.GetUriForFile(Activity.ApplicationContext, Utility.Common.BundleId, file);
                }
                catch (Exception ex)
                {
                    ViewModel.PostException(ex);
                }
            }
            else
            {
                outputImgUri = Android.Net.Uri.FromFile(file);
            }
            return outputImgUri;
        }
        /// <summary>
        /// Maps a picked URI to a file system path, or null when none is found. Document URIs on
        /// API 19+ are split by provider; other content URIs are queried for their _data column,
        /// and file URIs give their path directly.
        /// </summary>
        private string GetRealPathFromURI(Android.Net.Uri uri)
        {
            // DocumentProvider
            if ((int)Android.OS.Build.VERSION.SdkInt >= 19 && DocumentsContract.IsDocumentUri(_thisActivity, uri))
            {

                // ExternalStorageProvider
                if (isExternalStorageDocument(uri))
                {
                    // External storage document IDs look like primary:DCIM/photo.jpg, giving the
                    // external storage directory plus /DCIM/photo.jpg; volumes other than primary
                    // fall through to null.
                    var docId = DocumentsContract.GetDocumentId(uri);
                    char[] chars = { ':' };
                    String[] split = docId.Split(chars);
                    String type = split[0];

                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                    }
                }
                // DownloadsProvider
                else if (isDownloadsDocument(uri))
                {

                    var id = DocumentsContract.GetDocumentId(uri);
                    // Download IDs come in three forms. raw: followed by a path returns that path
                    // as is. msf: followed by a row ID is looked up in the external Files table. A
                    // plain number is appended to the public downloads URI, and any other text
                    // makes long.Parse throw.
                    if (id.StartsWith("raw:", StringComparison.Ordinal))
                        return id.Substring(4);
                    if (id.StartsWith("msf:", StringComparison.Ordinal))
                        return getDataColumn(_thisActivity, MediaStore.Files.GetContentUri("external"), "_id=?", new String[] { id.Substring(4) });
                    var contentUri = ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://downloads/public_downloads"), long.Parse(id));

                    return getDataColumn(_thisActivity, contentUri, null, null);
                }
                // MediaProvider
                else if (isMediaDocument(uri))
                {
                    // Media IDs look like image:42, which queries the external images table for
                    // _id 42; a type other than image, video or audio leaves contentUri null for
                    // the query.
                    var docId = DocumentsContract.GetDocumentId(uri);
                    char[] chars = { ':' };
                    String[] split = docId.Split(chars);

                    String type = split[0];

                    Android.Net.Uri contentUri = null;
                    if ("image".Equals(type))
                    {
                        contentUri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        contentUri = Android.Provider.MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        contentUri = Android.Provider.MediaStore.Audio.Media.ExternalContentUri;
                    }

                    var selection = "_id=?";
                    var selectionArgs = new String[] { split[1] };

                    return getDataColumn(_thisActivity, contentUri, selection, selectionArgs);
                }
            }
            // MediaStore (and general)
            else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {

                // Return the remote address
                if (isGooglePhotosUri(uri))
                    return uri.LastPathSegment;

                return getDataColumn(_thisActivity, uri, null, null);
            }
            // File
            else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return uri.Path;
            }
            return null;
        }

        /// <summary>
        /// Queries uri for the _data column with the given selection and returns its value from the
        /// first row, or null when the cursor is null or empty. The cursor is closed in finally,
        /// including when the column is missing and GetColumnIndexOrThrow throws.
        /// </summary>
        public static string getDataColumn(Android.Content.Context context, Android.Net.Uri uri, string selection,
                string[] selectionArgs)
        {
            ICursor cursor = null;
            var column = "_data";
            string[] projection = {
                column
        };

            try
            {
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
                if (cursor != null && cursor.MoveToFirst())
                {
                    int index = cursor.GetColumnIndexOrThrow(column);
                    return cursor.GetString(index);
                }
            }
            finally
            {
                if (cursor != null)
                    cursor.Close();
            }
            return null;
        }
        /// <summary>
        /// Each of these helpers compares the URI authority with one provider's fixed authority
        /// string; a null authority compares false.
        /// </summary>
        public static bool isExternalStorageDocument(Android.Net.Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is DownloadsProvider.
        /// </summary>
        public static bool isDownloadsDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is MediaProvider.
        /// </summary>
        public static bool isMediaDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is Google Photos.
        /// </summary>
        public static bool isGooglePhotosUri(Android.Net.Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }
        /// <summary>
        /// Delete Patient profile Image
        /// </summary>
        public void RemoveProfileImage()
        {
            // Asks for confirmation first. OK starts the removal through the view model on a
            // background task and closes the dialog without waiting for it. Only when the view
            // model reports success are the local file deleted, ProfilePhoto cleared to empty and
            // the header reset to the default logo on the UI thread. Cancel just closes the
            // dialog.
            var alert = new AlertDialog.Builder(_thisActivity).Create();
            alert.SetMessage("Remove profile photo?");
            alert.SetButton("OK", (c, ev) =>
            {
                Task.Run(async () =>
                {
                    bool isDeleted = await ViewModel.RemovePatientProfileImage();
                    if (isDeleted)
                    {
                        var profilePhoto = UserAccount.User.ProfilePhoto.Trim();
                        var filePath = Path.Combine(Utility.FileAccessHelper.GetPatientProfilePhotoFolderPath(), profilePhoto);
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                        UserAccount.User.ProfilePhoto = string.Empty;
                        _thisActivity.RunOnUiThread(() =>
                        {
                            PatientProfilePicture.SetImageBitmap(null);
                            PatientProfilePicture.SetBackgroundResource(Resource.Drawable.user_logo);
                        });
                    }
                });
                alert.Dismiss();
            });

            alert.SetButton2("CANCEL", (c, ev) => { alert.Dismiss(); });
            alert.Show();
        }

        /// <summary>
        /// Reverses the changes OnViewCreated made to the shared activity toolbar: height back to
        /// 150, episode filter shown, header views hidden and the photo click handler removed. It
        /// then clears Utility.Common.IsRecordPastAppointmentClick.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            var toolbarParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarParams.Height = 150;
            _thisActivity.toolbar.LayoutParameters = toolbarParams;
            epiosde_filter.Visibility = ViewStates.Visible;
            PatientProfileRelativeLayout.Visibility = ViewStates.Gone;
            PatientProfilePicture.Visibility = ViewStates.Gone;
            PatientNameText.Visibility = ViewStates.Gone;
            PatientDOBText.Visibility = ViewStates.Gone;
            PatientProfilePicture.Click -= PatientProfilePicture_Click;
            Utility.Common.IsRecordPastAppointmentClick = false;
        }

    }
    
}
