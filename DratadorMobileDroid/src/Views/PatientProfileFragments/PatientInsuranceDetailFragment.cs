/*
 * Runs the insurance card screen. It inflates a bound layout, shows the activity's shared done
 * button wired to post the insurance details through the view model, hides the activity's filter
 * button, and builds a two-page pager (Front and Back). Both page fragments receive this fragment
 * and the same view model. When a camera or picker activity returns, OnActivityResult decodes the
 * image, either from outputImgUri or by resolving the returned URI to a file path. It then hands
 * the bitmap to the front or back page according to ViewModel.IsInsuranceFrontImage, stores JPEG
 * base64 content and a generated name on the view model, and writes the same bytes to the local
 * insurance card folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Services;
using Dratador.Mobile.Droid.Utility;
using static Android.App.AlertDialog;
using Java.IO;
using Android.OS.Strictmode;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        true,
        FragmentContentId = Resource.Id.content_frame
    )]
    [Android.Runtime.Register("dratador.mobile.droid.views.PatientInsuranceDetailFragment")]
    public class PatientInsuranceDetailFragment : MvxFragment<PatientInsuranceDetailViewModel>
    {
        /// <summary>
        /// Set in OnViewCreated and used afterwards for activity-level views, the UI thread and the
        /// content queries in GetRealPathFromURI.
        /// </summary>
        public MainActivity _thisActivity;
        TabLayout tabLayout;
        ViewPager viewPager;
        PatientInsuranceFrontImageFrgament _patientInsuranceFrontImageFrgament;
        PatientInsuranceBackImageFrgament _patientInsuranceBackImageFrgament;
        Button InsuranceImageSaveBtn;
        /// <summary>
        /// Nothing in this class assigns it; OnActivityResult reads it to choose between reading
        /// outputImgUri and reading the returned intent's data.
        /// </summary>
        public bool isCameraSelectedIsTrue;

        /// <summary>
        /// Filled only on the picker path of OnActivityResult; the camera path decodes straight
        /// from the stream.
        /// </summary>
        byte[] imageInBytes;
        /// <summary>
        /// Location read back by OnActivityResult after a camera capture.
        /// </summary>
        public Android.Net.Uri outputImgUri;
        /// <summary>
        /// Holds the local path most recently written by OnActivityResult, under the front or back
        /// image name.
        /// </summary>
        string filePath;
        /// <summary>
        /// An activity-level button hidden while this screen is shown and made visible again in
        /// OnDestroyView.
        /// </summary>
        Android.Support.V7.Widget.AppCompatImageButton epiosde_filter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated with a null root so the view is not attached here; the binding context ties
            // the layout to ViewModel.
            return this.BindingInflate(Resource.Layout.patient_insruance_detail_layout, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Insurance");
            _thisActivity = Activity as MainActivity;

            // The done button lives in the activity, not in this fragment's view, so it must be
            // shown here and hidden again in OnDestroyView.
            InsuranceImageSaveBtn = _thisActivity.FindViewById<Button>(Resource.Id.CustomDoneBtn);
            InsuranceImageSaveBtn.Visibility = ViewStates.Visible;
            // Detaching first keeps one handler even when the view is recreated on the same
            // activity button, so a tap posts once.
            InsuranceImageSaveBtn.Click -= InsuranceImageSaveBtn_Click;
            InsuranceImageSaveBtn.Click += InsuranceImageSaveBtn_Click;

            viewPager = view.FindViewById<ViewPager>(Resource.Id.view_pager);
            // The adapter must be set before SetupWithViewPager so the tabs pick up the "Front"
            // and "Back" titles.
            SetupViewPager(viewPager);

            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            tabLayout.SetupWithViewPager(viewPager);

            epiosde_filter = _thisActivity.FindViewById<Android.Support.V7.Widget.AppCompatImageButton>(Resource.Id.epiosde_filter);
            epiosde_filter.Visibility = ViewStates.Gone;
        }

        private void InsuranceImageSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    // The post runs on the thread pool and is not awaited, so the handler returns
                    // at once and the catch below only sees errors raised while scheduling it.
                    Task.Run(async () => await ViewModel.PostPatientInsuranceDetails());
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        void InitialFragment()
        {
            // Both pages share this fragment and the single view model, so image names and content
            // set by either page, or by OnActivityResult, are seen everywhere.
            _patientInsuranceFrontImageFrgament = new PatientInsuranceFrontImageFrgament(this, ViewModel);
            _patientInsuranceBackImageFrgament = new PatientInsuranceBackImageFrgament(this, ViewModel);
        }

        public void SetupViewPager(ViewPager viewPager)
        {
            InitialFragment();
            // ChildFragmentManager is used because the pages are nested inside this fragment.
            var adapter = new CustomControls.PagerAdapter(base.ChildFragmentManager);
            adapter.addFragment(_patientInsuranceFrontImageFrgament, "Front");
            adapter.addFragment(_patientInsuranceBackImageFrgament, "Back");
            viewPager.Adapter = adapter;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            InsuranceImageSaveBtn.Visibility = ViewStates.Gone;
            InsuranceImageSaveBtn.Click -= InsuranceImageSaveBtn_Click;
            // Clears the routing flag so a later activity result does not go to the front page by
            // a stale value.
            ViewModel.IsInsuranceFrontImage = false;
            epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            var contentResolver = Activity.ContentResolver;
            Bitmap InsuranceImageView;
            try
            {
                // A cancelled or failed result does nothing.
                if(resultCode == (int)Result.Ok)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        if (isCameraSelectedIsTrue)
                        {
                            using (var imageStream = contentResolver.OpenInputStream(outputImgUri))
                            {
                                InsuranceImageView = BitmapFactory.DecodeStream(imageStream);
                            }
                            // Landscape images are turned 90 degrees, so a 4000x3000 decode
                            // becomes 3000x4000; portrait images are kept as decoded.
                            if (InsuranceImageView.Width > InsuranceImageView.Height)
                            {
                                Matrix matrix = new Matrix();
                                matrix.PostRotate(90);
                                InsuranceImageView = Bitmap.CreateBitmap(InsuranceImageView, 0, 0, InsuranceImageView.Width, InsuranceImageView.Height, matrix, true);
                            }
                        }
                        else
                        {
                            // The picker path resolves the URI to a file path and decodes the
                            // file's bytes.
                            Android.Net.Uri selectedImage = data.Data;
                            string selectedImagePath = GetRealPathFromURI(selectedImage);
                            imageInBytes = ImageHelper.ImageToBinary(selectedImagePath);
                            InsuranceImageView = BitmapFactory.DecodeByteArray(imageInBytes, 0, imageInBytes.Length);
                        }

                        // The flag was set by the page that opened the picker, so the bitmap goes
                        // back to that page.
                        if (ViewModel.IsInsuranceFrontImage)
                        {
                            _patientInsuranceFrontImageFrgament.BindingImageFrontView(InsuranceImageView);
                        }
                        else
                        {
                            _patientInsuranceBackImageFrgament.BindingImageBackView(InsuranceImageView);
                        }

                        if (InsuranceImageView != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            // JPEG at quality 70; the same bytes feed both the base64 content and
                            // the local file.
                            InsuranceImageView.Compress(Bitmap.CompressFormat.Jpeg, 70, stream);
                            byte[] bytes = stream.ToArray();
                            string base64String = Convert.ToBase64String(bytes);
                            // The last hyphen group of a GUID is 12 hex digits, so a name looks
                            // like "jdoe-3f2a9c1d7e4b.jpg".
                            string guid = Guid.NewGuid().ToString().Split('-')[4];
                            if (ViewModel.IsInsuranceFrontImage)
                            {
                                ViewModel.InsuranceFrontImageContent = base64String;
                                ViewModel.InsuranceFrontImageName = UserAccount.UserName + "-" + guid + ".jpg";
                                filePath = System.IO.Path.Combine(FileAccessHelper.GetInsuranceCardImage(), ViewModel.InsuranceFrontImageName);
                            }
                            else
                            {
                                ViewModel.InsuranceBackImageContent = base64String;
                                ViewModel.InsuranceBackImageName = UserAccount.UserName + "-" + guid + ".jpg";
                                filePath = System.IO.Path.Combine(FileAccessHelper.GetInsuranceCardImage(), ViewModel.InsuranceBackImageName);
                            }
                            // Any file already at that path is removed before the bytes are
                            // written, so the local copy matches the content now on the view
                            // model.
                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.File.Delete(filePath);
                            }
                            System.IO.File.WriteAllBytes(filePath, bytes);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// On API 24 and above it returns a content URI from FileProvider with Common.BundleId as
        /// the authority; if that throws, the exception is posted and null is returned. Older
        /// versions get a plain file URI.
        /// </summary>
        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file)
        {
            Android.Net.Uri uriForFile = null;
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                try
                {
                    uriForFile = FileProvider.GetUriForFile(Activity.ApplicationContext, Common.BundleId, file);
                }
                catch (Exception ex)
                {
                    ViewModel.PostException(ex);
                }
            }
            else
            {
                uriForFile = Android.Net.Uri.FromFile(file);
            }
            return uriForFile;
        }

        /// <summary>
        /// Maps a picked URI to a filesystem path according to its provider or scheme, and returns
        /// null when no branch yields one.
        /// </summary>
        private string GetRealPathFromURI(Android.Net.Uri uri)
        {
            // DocumentProvider
            if ((int)Build.VERSION.SdkInt >= 19 && DocumentsContract.IsDocumentUri(_thisActivity, uri))
            {
                // ExternalStorageProvider
                if (isExternalStorageDocument(uri))
                {
                    // A document ID such as "primary:DCIM/card.jpg" becomes the external storage
                    // directory plus "/DCIM/card.jpg"; non-primary volumes fall through to null.
                    string docId = DocumentsContract.GetDocumentId(uri);
                    string[] split = docId.Split(':');
                    string type = split[0];

                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                    }
                }
                // DownloadsProvider
                else if (isDownloadsDocument(uri))
                {
                    string id = DocumentsContract.GetDocumentId(uri);
                    // A "raw:" ID already holds the path. An "msf:" ID is looked up by _id in the
                    // external Files table. Any other ID is parsed as a number and appended to the
                    // public downloads URI.
                    if (id.StartsWith("raw:", StringComparison.Ordinal))
                        return id.Substring(4);
                    if (id.StartsWith("msf:", StringComparison.Ordinal))
                        return getDataColumn(_thisActivity, MediaStore.Files.GetContentUri("external"), "_id=?", new string[] { id.Substring(4) });
                    Android.Net.Uri contentUri = ContentUris.WithAppendedId(
                            Android.Net.Uri.Parse("content://downloads/public_downloads"), Convert.ToInt64(id));
                    return getDataColumn(_thisActivity, contentUri, null, null);
                }
                // MediaProvider
                else if (isMediaDocument(uri))
                {

                    // An ID such as "image:42" queries Images external content with _id=42; a type
                    // other than image, video or audio leaves contentUri null.
                    string docId = DocumentsContract.GetDocumentId(uri);
                    string[] split = docId.Split(':');
                    string type = split[0];

                    Android.Net.Uri contentUri = null;
                    if ("image".Equals(type))
                    {
                        contentUri = MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        contentUri = MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        contentUri = MediaStore.Audio.Media.ExternalContentUri;
                    }

                    string selection = "_id=?";
                    string[] selectionArgs = new string[] { split[1] };

                    return getDataColumn(_thisActivity, contentUri, selection, selectionArgs);
                }
            }
            // MediaStore (and general)
            else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {

                // Return the remote address
                if (isGooglePhotosUri(uri))
                    return uri.LastPathSegment;

                // Other content URIs are queried directly for their _data column.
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
        /// Queries only the _data column and returns it from the first row, or null when the cursor
        /// is null or empty. The finally block closes the cursor even on the early return.
        /// </summary>
        public static string getDataColumn(Context context, Android.Net.Uri uri, string selection, string[] selectionArgs)
        {
            ICursor cursor = null;
            string column = "_data";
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
        /// This predicate and the three below compare the URI authority by exact, case-sensitive
        /// equality with fixed provider authority strings.
        /// </summary>
        public static bool isExternalStorageDocument(Android.Net.Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }
        public static bool isDownloadsDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }
        public static bool isMediaDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }
        public static bool isGooglePhotosUri(Android.Net.Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }
    }
}
