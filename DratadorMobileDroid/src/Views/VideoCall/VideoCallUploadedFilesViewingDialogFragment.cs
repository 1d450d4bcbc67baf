using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Services;
using Dratador.Mobile.Droid.Utility;
using Uri = Android.Net.Uri;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    /// <summary>
    /// Gives the generated Android wrapper for this fragment the Java class name shown, so Android
    /// refers to the fragment by that name.
    /// </summary>
    [Register("dratador.mobile.droid.views.VideoCallUploadedFilesViewingDialogFragment")]
    public class VideoCallUploadedFilesViewingDialogFragment : MvxDialogFragment<VideoCallDocumentUploadViewModel>
    {
        /// <summary>
        /// Only assigned on the practice side in OnViewCreated; BindVideoCallUploadedFilesList sets
        /// its adapter.
        /// </summary>
        private RecyclerView VideocallDocumentRecyclerView;
        /// <summary>
        /// Token for the PatientUploadedDocuments subscription; OnResume disposes it before
        /// subscribing again, so at most one subscription from this fragment is live at a time.
        /// </summary>
        private IDisposable _uploadedFilesChanged;
        private UplodedVideoCallAttachmentAdapter _uplodedVideoCallAttachmentAdapter;
        private RecyclerView.LayoutManager layoutManager;
        /// <summary>
        /// Filled on the patient side with the activity's external cache directories.
        /// </summary>
        public Java.IO.File[] pictureSaveFolderPath;
        /// <summary>
        /// Read by the camera branch of OnActivityResult, both as the target handed to the next
        /// capture intent and as the stream the captured picture is decoded from, so it must be set
        /// before a camera result arrives.
        /// </summary>
        public Uri outputImgUri;
        public VideoCallActivity _thisActivity;
        /// <summary>
        /// Chooses the camera branch of OnActivityResult when isDocumentSelected is false; unlike
        /// isDocumentSelected it is not reset when the result is handled.
        /// </summary>
        public bool isCameraSelected;
        /// <summary>
        /// Checked first in OnActivityResult and reset there, so each document pick is handled by
        /// the document branch once.
        /// </summary>
        public bool isDocumentSelected;
        private LinearLayout VideoCallSelectedPhotoLinearLayout;
        private LinearLayout VideoCallSelectedDocumentLinearLayout;
        private Button SubmitDocument;
        private Button VideoCallSelectPhotoButton;
        /// <summary>
        /// Static, so the fragment instances share one dialog; LoadProgressBar replaces it each
        /// time a view is created.
        /// </summary>
        public static Android.App.AlertDialog UploadProgressBar;
        /// <summary>
        /// While below 1000, each camera result starts one more capture into outputImgUri and
        /// increments this counter.
        /// </summary>
        public int PIC_CODE;
        /// <summary>
        /// Bytes of the item being added right now; overwritten for every pick or capture and
        /// consumed by DuplicateImages, DuplicateFiles or SavingVideoCallToLocal before the next
        /// item is read.
        /// </summary>
        private byte[] fileInByte;
        /// <summary>
        /// Generated local name of the most recent photo, set by BindToPhotoListView and used as
        /// the file name by the SavingVideoCallToLocal call that follows it.
        /// </summary>
        private string videoCallPhotoName = string.Empty;
        /// <summary>
        /// Generated local name of the most recent PDF, set by BindToFileListView and used by the
        /// SavingVideoCallToLocal call in DuplicateFiles.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// Last path segment of the picked file, compared with entries already added to find
        /// duplicates.
        /// </summary>
        private string originalFileName;
        private RelativeLayout Viewuploadedfileslayout;
        private RelativeLayout Uploadfileslayout;
        private EditText VideoCallUploadDescription;
        /// <summary>
        /// Rebuilt from disk by SaveImagesFilesList before every submit and passed to
        /// PostPatientDocuments.
        /// </summary>
        public List<Attachment> ViedoCallFileList = new List<Attachment>();
        /// <summary>
        /// Entries are never removed one by one: removal sets isDeleted and clears
        /// originalFileName, and the whole list is cleared once no entry is left that is not
        /// deleted, or after a successful upload.
        /// </summary>
        public List<VideoCallFile> _videocallAddedFileList = new List<VideoCallFile>();
        /// <summary>
        /// Same rules as _videocallAddedFileList, using idDeleted as the removal flag.
        /// </summary>
        public List<VideoCallPhotos> _videocallAddedPhotoList = new List<VideoCallPhotos>();
        private List<byte[]> images = new List<byte[]>();

        
        /// <summary>
        /// The base call's result is ignored; the view comes from MvvmCross BindingInflate so
        /// bindings in the layout attach to the view model. _thisActivity is null if the host is
        /// not a VideoCallActivity.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _thisActivity = (Activity as VideoCallActivity);
            return this.BindingInflate(Resource.Layout.VideoCallUploadedFilesViewingDialogLayout, null);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Set in OnAttach so the style is in place before the dialog is created, since
            // DialogFragment applies its style when it builds the dialog.
            this.SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.RoundeCornerDialog);
           
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Creates the progress dialog up front so SubmitDocument_Click can show it straight
            // away.
            LoadProgressBar();
            Viewuploadedfileslayout = view.FindViewById<RelativeLayout>(Resource.Id.videocall_viewuploadedfileslayout);
            Uploadfileslayout = view.FindViewById<RelativeLayout>(Resource.Id.videocall_uploadfileslayout);
            

            // Practice users get only the list of uploaded files; patients get only the picking
            // and upload controls, so fields for the hidden half stay null.
            if (!Constants.IsPatientLogin)
            {
                //In Practice side
                Viewuploadedfileslayout.Visibility = ViewStates.Visible;
                Uploadfileslayout.Visibility = ViewStates.Gone;
                VideocallDocumentRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.videocall_recyclerView_uploadfilesList);
                // The RecyclerView needs a layout manager before it can lay out rows from the
                // adapter set later in BindVideoCallUploadedFilesList.
                layoutManager = new LinearLayoutManager(Activity);
                VideocallDocumentRecyclerView.SetLayoutManager(layoutManager);
                
            }
            else
            {
                //In Patient Side
                Uploadfileslayout.Visibility = ViewStates.Visible;
                Viewuploadedfileslayout.Visibility = ViewStates.Gone;
                pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();
                VideoCallSelectPhotoButton = view.FindViewById<Button>(Resource.Id.selectPhotoForVideoCallBtn);
                // Removing the handler before adding it keeps a single handler on the button even
                // if this runs twice for it.
                VideoCallSelectPhotoButton.Click -= VideoCallSelectPhotoButton_Click;
                VideoCallSelectPhotoButton.Click += VideoCallSelectPhotoButton_Click;
                VideoCallSelectedPhotoLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.videocallSelectedPhotosLinearLayout);
                // The photo and document rows and the submit button stay hidden until
                // SaveImagesToList or SaveDocumentsToList adds the first item.
                VideoCallSelectedPhotoLinearLayout.Visibility = ViewStates.Gone;
                VideoCallSelectedDocumentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.videocallSelectedDocumentLinearLayout);
                VideoCallSelectedDocumentLinearLayout.Visibility = ViewStates.Gone;
                VideoCallUploadDescription = view.FindViewById<EditText>(Resource.Id.videocall_uploaddescription);
                SubmitDocument = view.FindViewById<Button>(Resource.Id.videocallSubmitPhotoBtn);
                SubmitDocument.Visibility = ViewStates.Gone;
                SubmitDocument.Click -= SubmitDocument_Click;
                SubmitDocument.Click += SubmitDocument_Click;
            }
        }

        /// <summary>
        /// Opens the picker dialog and hands it this fragment; the flags and outputImgUri read
        /// later in OnActivityResult are public fields it can set.
        /// </summary>
        private void VideoCallSelectPhotoButton_Click(object sender, EventArgs e)
        {
            try
            {
                var fm = FragmentManager;

                var newDialogFragmentFromTag = new VideoCallUploadDcomentsDialogPickerFragment(this);
                newDialogFragmentFromTag.Show(fm, "submit_tag");
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// The dialog is not cancelable, so back or outside taps cannot close it; only the Dismiss
        /// calls in SubmitDocument_Click close it.
        /// </summary>
        private void LoadProgressBar()
        {
            //The custom layout is only used to provide the custom progress bar view.
            Android.App.AlertDialog.Builder dialogbuilder = new Android.App.AlertDialog.Builder(Activity);
            dialogbuilder.SetCancelable(false);
            dialogbuilder.SetView(Resource.Layout.loading);
            UploadProgressBar = dialogbuilder.Create();

        }

        /// <summary>
        /// Builds the attachment list from the files saved so far, then uploads them off the UI
        /// thread; on success it empties every list and row and closes the dialog, on failure it
        /// only hides the spinner so the user can try again.
        /// </summary>
        private void SubmitDocument_Click(object sender, EventArgs e)
        {
            try
            { 
                // UploadProgressBar is static, so this recreates it if nothing has built one yet.
                if (UploadProgressBar == null)
                {
                    LoadProgressBar();
                }
                // Reads the saved files back from disk; if the user removed every item, or no file
                // is found, the count below is 0 and only a toast is shown.
                SaveImagesFilesList();
                if (ViedoCallFileList.Count > 0)
                {
                    UploadProgressBar.Show();
                    // The network call runs on a pool thread; every view change after it is sent
                    // back through RunOnUiThread.
                    Task.Run(async () =>
                    {
                        // The description is copied only when non-empty; otherwise the view model
                        // keeps whatever Descreption value it already holds.
                        if (VideoCallUploadDescription != null && !string.IsNullOrEmpty(VideoCallUploadDescription.Text))
                        {
                            ViewModel.Descreption = VideoCallUploadDescription.Text;
                        }
                        if (await ViewModel.PostPatientDocuments(ViedoCallFileList))
                        {
                            _thisActivity.RunOnUiThread(() =>
                            {
                                ViedoCallFileList.Clear();
                                _videocallAddedPhotoList.Clear();
                                _videocallAddedFileList.Clear();
                                VideoCallSelectedPhotoLinearLayout.RemoveAllViews();
                                VideoCallSelectedDocumentLinearLayout.RemoveAllViews();
                                SubmitDocument.Visibility = ViewStates.Gone;
                                // After RemoveAllViews both containers have no children, so these
                                // checks always hide them here.
                                if (VideoCallSelectedPhotoLinearLayout.ChildCount <= 0)
                                {
                                    VideoCallSelectedPhotoLinearLayout.Visibility = ViewStates.Gone;
                                }
                                if (VideoCallSelectedDocumentLinearLayout.ChildCount <= 0)
                                {
                                    VideoCallSelectedDocumentLinearLayout.Visibility = ViewStates.Gone;
                                }
                                if (UploadProgressBar != null && UploadProgressBar.IsShowing)
                                {
                                    UploadProgressBar.Dismiss();
                                }
                                Toast.MakeText(_thisActivity, "Uploaded sucessfully.", ToastLength.Long).Show();
                                // Closes this dialog after the toast is queued on the activity.
                                Dismiss();
                            });
                        }
                        else
                        {
                            // On failure the picked items, rows and local files are kept, so
                            // pressing submit again resends the same set.
                            _thisActivity.RunOnUiThread(() =>
                            {
                                if (UploadProgressBar != null && UploadProgressBar.IsShowing)
                                {
                                    UploadProgressBar.Dismiss();
                                }
                            });
                        }
                    });
                }
                else
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(_thisActivity, "Please select image to submit.", ToastLength.Long).Show();
                    });
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Handles results from the picker and camera: documents, camera captures and gallery picks
        /// (single or multiple) each end in DuplicateFiles, DuplicateImages or a direct save, which
        /// add a row for the item.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            try
            {
                var contentResolver = _thisActivity.ContentResolver;
                // -1 is Android's RESULT_OK, so cancelled or failed picks do nothing.
                if (resultCode == -1)
                {
                    if (isDocumentSelected)
                    {
                        isDocumentSelected = false;
                        if (data.DataString != null)
                        {
                            Uri uri = Uri.Parse(data.DataString);
                            string authority = uri.Authority;

                            string FilePath = null;
                            // A URI without an authority goes straight to GetRealPathFromURI.
                            if (authority == "")
                            {
                                FilePath = GetRealPathFromURI(uri);

                            }
                            else
                            {
                                ICursor cursor = null;
                                try
                                {
                                    // Asks the provider for the display name column only, to get
                                    // the file name the user sees.
                                    cursor = Context.ContentResolver
                                            .Query(uri, new String[] { "_display_name" }, null, null, null);
                                    if (cursor != null && cursor.MoveToFirst())
                                    {
                                        string fileName = cursor.GetString(0);
                                        var str = uri.SchemeSpecificPart.Replace("//", "").Split("/")[0];
                                        if (str.Equals("com.android.providers.downloads.documents"))
                                        {
                                            // Files from the downloads provider are assumed to sit
                                            // in the Download folder of external storage under
                                            // their display name.
                                            FilePath = Android.OS.Environment.ExternalStorageDirectory + "/Download/" + fileName;
                                        }
                                        else
                                        {
                                            FilePath = GetRealPathFromURI(uri);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (cursor != null)
                                        cursor.Close();
                                }

                            }

                            // For /storage/emulated/0/Download/report.pdf the last slash is before
                            // report.pdf, which becomes originalFileName; a path without a slash
                            // leaves originalFileName at its previous value.
                            int cut = FilePath.LastIndexOf('/');
                            if (cut != -1)
                            {
                                originalFileName = FilePath.Substring(cut + 1);
                            }
                            // Only a pdf extension (any case, via getFileType) takes the PDF
                            // route; every other document is read and handled as an image.
                            if (getFileType(originalFileName).Equals("pdf"))
                            {
                                //this piece of code is for Pdf reader, no need for Camera
                                fileInByte = System.IO.File.ReadAllBytes(FilePath);
                                DuplicateFiles();
                            }
                            else
                            {
                                // Non-PDF documents are read through ImageHelper.ImageToBinary and
                                // then checked and saved like gallery images.
                                fileInByte = ImageHelper.ImageToBinary(FilePath);
                                DuplicateImages();
                            }
                        }
                    }
                    else
                    {
                        if (isCameraSelected)
                        {
                            // Starts another capture into the same outputImgUri with request code
                            // 0 before the current picture is read below, so the new result comes
                            // back to this method.
                            if (PIC_CODE < 1000)
                            {
                                Intent intent = new Intent("android.media.action.IMAGE_CAPTURE");
                                intent.PutExtra(MediaStore.ExtraOutput, outputImgUri);
                                StartActivityForResult(intent, 0);
                                PIC_CODE++;
                            }

                            try
                            {
                                using (var stream = contentResolver.OpenInputStream(outputImgUri))
                                using (var options = new BitmapFactory.Options())
                                {
                                    // Decodes at half width and height, a quarter of the pixels: a
                                    // 4000x3000 capture becomes 2000x1500.
                                    options.InSampleSize = 2;
                                    using (Bitmap originalImage = BitmapFactory.DecodeStream(stream, null, options))
                                    {
                                        Bitmap rotatedImage = originalImage;
                                        // Landscape pictures are turned 90 degrees to portrait, so
                                        // 2000x1500 becomes 1500x2000; square or portrait pictures
                                        // are kept as they are.
                                        if (rotatedImage.Width > rotatedImage.Height)
                                        {
                                            Matrix matrix = new Matrix();
                                            matrix.PostRotate(90);
                                            rotatedImage = Bitmap.CreateBitmap(rotatedImage, 0, 0, rotatedImage.Width, rotatedImage.Height, matrix, true);
                                        }

                                        var memStream = new MemoryStream();
                                        // Re-encodes as JPEG at quality 60 to keep the file small.
                                        rotatedImage.Compress(Bitmap.CompressFormat.Jpeg, 60, memStream);

                                        fileInByte = memStream.ToArray();
                                        var s = System.Convert.ToBase64String(fileInByte);
                                        // Captures get a null original name, so they are never
                                        // matched as duplicates; BindToPhotoListView must run
                                        // first because it sets videoCallPhotoName, the file name
                                        // SavingVideoCallToLocal writes to.
                                        BindToPhotoListView(null);
                                        SavingVideoCallToLocal(videoCallPhotoName, fileInByte);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ViewModel.PostException(ex);
                            }

                        }
                        else
                        {
                            // ClipData is present when several items were picked at once; each
                            // item is read, named and checked in turn, reusing fileInByte and
                            // originalFileName.
                            if (data.ClipData != null)
                            {
                                using (ClipData clipdata = data.ClipData)
                                {
                                    for (int i = 0; i < clipdata.ItemCount; i++)
                                    {
                                        Uri selectedItemByUri = clipdata.GetItemAt(i).Uri;
                                        string Imagepath = GetRealPathFromURI(selectedItemByUri);
                                        fileInByte = ImageHelper.ImageToBinary(Imagepath);
                                        int cut = Imagepath.LastIndexOf('/');
                                        if (cut != -1)
                                        {
                                            originalFileName = Imagepath.Substring(cut + 1);
                                        }
                                        DuplicateImages();

                                    }
                                }
                            }
                            else
                            {

                                // handle Image which select from Action Get Content(gallery or other source which return URI)


                                Uri uri = data.Data;
                                // Single pick: the URI in Data is turned into a path and handled
                                // like one ClipData item.
                                string Imagepath = GetRealPathFromURI(uri);

                                fileInByte = ImageHelper.ImageToBinary(Imagepath);

                                int cut = Imagepath.LastIndexOf('/');
                                if (cut != -1)
                                {
                                    originalFileName = Imagepath.Substring(cut + 1);
                                }

                                DuplicateImages();
                            }

                        }



                    }
                }
            }
            catch (Exception ex)
            {
                // A file that cannot be found at the resolved path gets a message to the user; any
                // other failure is reported through the view model.
                if (ex is FileNotFoundException)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(_thisActivity, "Please select the correct document.", ToastLength.Long).Show();
                    });
                }
                else
                {
                    ViewModel.PostException(ex);
                }
            }
        }

        /// <summary>
        /// A PDF whose name matches an entry still in the list is turned away with a toast; removed
        /// entries have a null name and isDeleted true, so a removed file can be added again.
        /// </summary>
        private void DuplicateFiles()
        {
            try
            {
                var checkFileDuplicate = _videocallAddedFileList.Where(p => p.originalFileName != null).ToList().Where(s => s.originalFileName.Equals(originalFileName) && s.isDeleted.Equals(false)).FirstOrDefault();
                if (checkFileDuplicate != null)
                {

                    Toast.MakeText(_thisActivity, "This file is already added", ToastLength.Long).Show();
                    return;
                }
                // Order matters: BindToFileListView sets fileName, which SavingVideoCallToLocal
                // then uses as the local file name.
                BindToFileListView(originalFileName);
                SavingVideoCallToLocal(fileName, fileInByte);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// The name is the fifth dash-separated group of a new GUID (12 hex characters) followed by
        /// the current tick count and .pdf, so a GUID ending in -0123456789ab gives 0123456789ab,
        /// then the ticks, then .pdf.
        /// </summary>
        private void BindToFileListView(string OriginalFileName)
        {
            try
            {
                fileName = Guid.NewGuid().ToString().Split('-')[4] + DateTime.Now.Ticks.ToString() + ".pdf";
                var videocallfile = new VideoCallFile();
                videocallfile.fileName = fileName;
                videocallfile.isDeleted = false;
                videocallfile.originalFileName = OriginalFileName;
                _videocallAddedFileList.Add(videocallfile);

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Returns the text after the last dot, lowercased: scan.final.PDF splits into scan, final
        /// and PDF and gives pdf; a name with no dot returns the whole name lowercased, and a null
        /// name throws.
        /// </summary>
        private string getFileType(string originalFileName)
        {
            string[] uploaded_file_name = originalFileName.Split(".");
            string ext = uploaded_file_name[uploaded_file_name.Length - 1].ToLower();
            return ext;
        }
        /// <summary>
        /// Same duplicate rule as DuplicateFiles, against photos that are not marked deleted; an
        /// accepted image is named, kept in memory and written to disk.
        /// </summary>
        public void DuplicateImages()
        {
            try
            {
                var checkDuplicate = _videocallAddedPhotoList.Where(p => p.originalPhotoName != null).ToList().Where(s => s.originalPhotoName.Equals(originalFileName) && s.idDeleted.Equals(false)).FirstOrDefault();
                if (checkDuplicate != null)
                {

                    Toast.MakeText(_thisActivity, "This image already added", ToastLength.Long).Show();
                    return;
                }
                BindToPhotoListView(originalFileName);
                // temp and the list entry point to the same array as fileInByte.
                byte[] temp = fileInByte;
                images.Add(fileInByte);
                SavingVideoCallToLocal(videoCallPhotoName, temp);
            }
            catch (Exception ex)
            {

                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Same naming scheme as BindToFileListView with a .jpeg extension, which is what later
        /// routes the file to the photo row.
        /// </summary>
        private void BindToPhotoListView(string OriginalFileName)
        {
            try
            {
                videoCallPhotoName = Guid.NewGuid().ToString().Split('-')[4] + DateTime.Now.Ticks.ToString() + ".jpeg";
                var videocallPhoto = new VideoCallPhotos();
                videocallPhoto.photoname = videoCallPhotoName;
                videocallPhoto.idDeleted = false;
                videocallPhoto.originalPhotoName = OriginalFileName;
                _videocallAddedPhotoList.Add(videocallPhoto);

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Replaces any file of the same name, writes the bytes, then rereads the file and adds a
        /// row for it; if the bytes are null the old file is deleted and nothing new is shown.
        /// </summary>
        private void SavingVideoCallToLocal(string FileName, byte[] FileInByte)
        {
            try
            {
                var PdfpathfileName = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), FileName);

                if (System.IO.File.Exists(PdfpathfileName))
                {
                    System.IO.File.Delete(PdfpathfileName);
                }

                if (FileInByte != null)
                {
                    System.IO.File.WriteAllBytes(PdfpathfileName, FileInByte);
                }

                var filePath = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), FileName);


                if (System.IO.File.Exists(filePath))
                {
                    using (var streamReader = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader reader = new BinaryReader(streamReader))
                        {
                            byte[] getPhotoInBytes = null;
                            try
                            {
                                getPhotoInBytes = reader.ReadBytes((int)streamReader.Length);
                                // PDF bytes do not decode as a bitmap, so decodedByte is null for
                                // PDFs; a using statement with a null resource simply skips
                                // disposal.
                                using (Bitmap decodedByte = BitmapFactory.DecodeByteArray(getPhotoInBytes, 0, getPhotoInBytes.Length))
                                {
                                    // The generated name decides the row: .pdf names get a
                                    // document row, .jpeg names a photo row.
                                    if (getFileType(FileName).Equals("pdf"))
                                    {
                                        SaveDocumentsToList(fileInByte, FileName);
                                    }
                                    else
                                    {
                                        SaveImagesToList(decodedByte, FileName);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ViewModel.PostException(ex);
                            }
                            finally
                            {
                                if (getPhotoInBytes != null)
                                {
                                    getPhotoInBytes = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Maps a picker URI to a filesystem path: document URIs from the storage, downloads and
        /// media providers are handled by their own rules, other content URIs are asked for their
        /// data column, and file URIs give their path; any case not matched returns null.
        /// </summary>
        private String GetRealPathFromURI(Uri uri)
        {

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat && DocumentsContract.IsDocumentUri(this.Context, uri))
            {

                // A document id such as primary:DCIM/photo.jpg splits into primary and
                // DCIM/photo.jpg and gives the external storage root followed by /DCIM/photo.jpg;
                // ids for other volumes fall through to the null return.
                if (isExternalStorageDocument(uri))
                {

                    String docId = DocumentsContract.GetDocumentId(uri);

                    String[] split = docId.Split(':');

                    String type = split[0];

                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {

                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];

                    }
                }
                else if (isDownloadsDocument(uri))
                {

                    // Downloads ids come in three forms: raw: followed by a path, which is
                    // returned without its prefix; msf: followed by a number, looked up as that
                    // _id in the external files table; or a bare number appended to the public
                    // downloads URI. Any other id makes long.Parse throw.
                    String id = DocumentsContract.GetDocumentId(uri);
                    if (id.StartsWith("raw:", StringComparison.Ordinal))
                        return id.Substring(4);
                    if (id.StartsWith("msf:", StringComparison.Ordinal))
                        return getDataColumn(this.Context, MediaStore.Files.GetContentUri("external"), "_id=?", new String[] { id.Substring(4) });

                    Uri contentUri = ContentUris.WithAppendedId(Uri.Parse("content://downloads/public_downloads"), long.Parse(id));

                    return getDataColumn(this.Context, contentUri, null, null);

                }
                else if (isMediaDocument(uri))
                {

                    // An id such as image:1234 selects the external images table and _id 1234; a
                    // type other than image, video or audio leaves contentUri null for the query.
                    String docId = DocumentsContract.GetDocumentId(uri);

                    String[] split = docId.Split(':');

                    String type = split[0];

                    Uri contentUri = null;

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

                    String selection = "_id=?";
                    String[] selectionArgs = { split[1] };
                    return getDataColumn(this.Context, contentUri, selection, selectionArgs);
                }
            }

            else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {

                // For the authority checked by isGooglePhotosUri the last path segment is returned
                // as the path, with no query.
                if (isGooglePhotosUri(uri))
                {

                    return uri.LastPathSegment;

                }


                // Any other content URI is asked for its _data column, which gives null if the
                // provider returns no row.
                return getDataColumn(this.Context, uri, null, null);
            }

            else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {

                // File URIs already carry the path.
                return uri.Path;

            }
            return null;
        }
        /// <summary>
        /// Queries only the _data column and returns it from the first row, or null when the cursor
        /// is null or empty; a provider without that column makes GetColumnIndexOrThrow throw, and
        /// the cursor is closed in every case.
        /// </summary>
        public static String getDataColumn(Context context, Uri uri, String selection, String[] selectionArgs)
        {
            ICursor cursor = null;

            String column = "_data";

            String[] projection = { column };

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
        /// True when the URI comes from the external storage documents provider.
        /// </summary>
        public static bool isExternalStorageDocument(Uri uri)
        {

            return "com.android.externalstorage.documents".Equals(uri.Authority);

        }

        /// <summary>
        /// True when the URI comes from the downloads documents provider; also tested by text in
        /// OnActivityResult.
        /// </summary>
        public static bool isDownloadsDocument(Uri uri)
        {

            return "com.android.providers.downloads.documents".Equals(uri.Authority);

        }

        /// <summary>
        /// True when the URI comes from the media documents provider.
        /// </summary>
        public static bool isMediaDocument(Uri uri)
        {

            return "com.android.providers.media.documents".Equals(uri.Authority);

        }

        /// <summary>
        /// True when the URI has the photos content authority that GetRealPathFromURI handles by
        /// last path segment.
        /// </summary>
        public static bool isGooglePhotosUri(Uri uri)
        {

            return "com.google.android.apps.photos.content".Equals(uri.Authority);

        }

        /// <summary>
        /// Rebuilds ViedoCallFileList from the files on disk: photos not marked deleted come first
        /// as image/jpeg, then documents as application/pdf, each with base64 content and its
        /// generated name; missing or empty files are skipped.
        /// </summary>
        private void SaveImagesFilesList()
        {
            try
            {
                if (ViedoCallFileList != null)
                {
                    ViedoCallFileList.Clear();
                }
                foreach (var savePhotoFile in _videocallAddedPhotoList.Where(s => s.idDeleted.Equals(false)).ToList())
                {

                    var filename = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), savePhotoFile.photoname);
                    if (System.IO.File.Exists(filename))
                    {
                        using (var streamReader = new FileStream(filename, FileMode.Open, FileAccess.Read))
                        using (var reader = new BinaryReader(streamReader))
                        if (streamReader.Length > 0)
                        {
                            var file = System.Convert.ToBase64String(reader.ReadBytes((int)streamReader.Length));
                            var attachment = new Attachment
                            {
                                Content = file,
                                Name = savePhotoFile.photoname,
                                AttachmentType = "image/jpeg"
                            };
                            ViedoCallFileList.Add(attachment);
                        }
                    }
                }

                // Same reading as for photos, for documents that are not marked deleted.
                foreach (var saveDocument in _videocallAddedFileList.Where(s => s.isDeleted.Equals(false)).ToList())
                {
                    var filename = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), saveDocument.fileName);
                    if (System.IO.File.Exists(filename))
                    {
                        using (var streamReader = new FileStream(filename, FileMode.Open, FileAccess.Read))
                        using (var reader = new BinaryReader(streamReader))
                        if (streamReader.Length > 0)
                        {
                            var file = System.Convert.ToBase64String(reader.ReadBytes((int)streamReader.Length));
                            var attachment = new Attachment
                            {
                                Content = file,
                                Name = saveDocument.fileName,
                                AttachmentType = "application/pdf"
                            };
                            ViedoCallFileList.Add(attachment);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Adds a row holding the document's generated name and a remove icon; clicking the name
        /// previews the bytes captured here, clicking the icon removes this row.
        /// </summary>
        private void SaveDocumentsToList(byte[] docInByte, string docName)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    VideoCallSelectedDocumentLinearLayout.Visibility = ViewStates.Visible;
                    SubmitDocument.Visibility = ViewStates.Visible;

                    LinearLayout SubLinearLayout = new LinearLayout(_thisActivity);
                    SubLinearLayout.Orientation = Orientation.Horizontal;

                    RelativeLayout.LayoutParams Sublayout = new RelativeLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                    Sublayout.SetMargins(10, 10, 10, 10);

                    SubLinearLayout.LayoutParameters = Sublayout;
                    SubLinearLayout.SetBackgroundColor(Color.ParseColor("#DCDCDC"));
                    SubLinearLayout.SetPadding(20, 4, 20, 4);
                    TextView docTextView = new TextView(Context);
                    // Sizes and margins here are in raw pixels, not density-independent units.
                    RelativeLayout.LayoutParams docTVparams = new RelativeLayout.LayoutParams(250, 150);
                    docTVparams.SetMargins(1, 1, 1, 1);
                    docTextView.LayoutParameters = docTVparams;
                    docTextView.Text = docName;
                    // The name opens the bytes captured when the row was built in a PDF viewer
                    // dialog.
                    docTextView.Click -= (documentationSender, eArgs) => { DocTextView_Click(documentationSender, eArgs, docInByte); };
                    docTextView.Click += (documentationSender, eArgs) => { DocTextView_Click(documentationSender, eArgs, docInByte); };

                    ImageView removeDocFromList = new ImageView(Context);
                    RelativeLayout.LayoutParams deleteParams = new RelativeLayout.LayoutParams(48, 48);
                    removeDocFromList.LayoutParameters = deleteParams;
                    // The tag holds the generated file name, matching the name shown in
                    // docTextView.
                    removeDocFromList.Tag = docName;
                    removeDocFromList.SetPadding(5, 0, 5, 0);
                    removeDocFromList.SetBackgroundResource(Resource.Drawable.btn_red_remove);

                    // The remove handler gets the name view, the icon and the row itself so it can
                    // clear and detach exactly this row.
                    removeDocFromList.Click -= (externalDocumentationSender, eArgs) => { RemoveDocFromList_Click(externalDocumentationSender, eArgs, docTextView, removeDocFromList, SubLinearLayout); };
                    removeDocFromList.Click += (externalDocumentationSender, eArgs) => { RemoveDocFromList_Click(externalDocumentationSender, eArgs, docTextView, removeDocFromList, SubLinearLayout); };

                    SubLinearLayout.AddView(docTextView);
                    SubLinearLayout.AddView(removeDocFromList);

                    VideoCallSelectedDocumentLinearLayout.AddView(SubLinearLayout);
                });
            }
            catch (Exception ex)
            {

                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// The preview's title comes from the clicked TextView, which shows the generated file
        /// name.
        /// </summary>
        private void DocTextView_Click(object sender, EventArgs e, byte[] docInByte)
        {
            try
            {
                string base64Content = Convert.ToBase64String(docInByte);
                var fm = _thisActivity.SupportFragmentManager;
                var frg = new PdfFragment(((TextView)sender).Text, base64Content);
                frg.Show(fm, "docfragmentManager");

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Marks the document deleted, takes its row off screen, hides the document area and submit
        /// button when nothing is left, and deletes its local file.
        /// </summary>
        private void RemoveDocFromList_Click(object externalDocumentationSender, EventArgs eArgs, TextView docTextView, ImageView removeDocFromList, LinearLayout subLinearLayout)
        {
            try
            {
                // The name is read before the UI block below clears the text.
                string docName = docTextView.Text.ToString();
                var externaldoc = _videocallAddedFileList.Where(ed => ed.fileName.Equals(docName)).FirstOrDefault();
                if (externaldoc != null)
                {
                    externaldoc.isDeleted = true;
                    externaldoc.originalFileName = null;
                }
                // Runs at once when called on the UI thread, as a click handler is, so the child
                // count checked next already reflects the removal.
                _thisActivity.RunOnUiThread(() =>
                {
                    docTextView.Text = null;
                    removeDocFromList.SetBackgroundResource(0);
                    VideoCallSelectedDocumentLinearLayout.RemoveView(subLinearLayout);
                    docTextView?.Dispose();
                    removeDocFromList?.Dispose();
                });
                if (VideoCallSelectedDocumentLinearLayout.ChildCount <= 0)
                {
                    VideoCallSelectedDocumentLinearLayout.Visibility = ViewStates.Gone;
                }
                // With two documents, removing one leaves one active entry and the list is kept;
                // removing the second leaves none, so the list is emptied.
                if (_videocallAddedFileList.Where(s => s.isDeleted.Equals(false)).ToList().Count == 0)
                {
                    _videocallAddedFileList.Clear();
                    // The photo list is cleared as soon as its last active entry is removed, so
                    // any entry left there means at least one photo still needs the submit button.
                    if (_videocallAddedPhotoList.Count <= 0)
                    {
                        SubmitDocument.Visibility = ViewStates.Gone;
                    }
                }
                // The generated name is also the local file name, so this removes the file
                // SavingVideoCallToLocal wrote.
                var delfilename = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), docName);
                if (System.IO.File.Exists(delfilename))
                {
                    System.IO.File.Delete(delfilename);
                }
            }
            catch (Exception ex)
            {

                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Adds a row with a 250 by 250 pixel thumbnail and a remove icon; both carry the generated
        /// file name in Tag, which the preview and removal handlers read.
        /// </summary>
        private void SaveImagesToList(Bitmap DecodedByte, string PhotoFileName)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    VideoCallSelectedPhotoLinearLayout.Visibility = ViewStates.Visible;
                    SubmitDocument.Visibility = ViewStates.Visible;

                    LinearLayout SubLinearLayout = new LinearLayout(_thisActivity);
                    SubLinearLayout.Orientation = Orientation.Horizontal;

                    RelativeLayout.LayoutParams Sublayout = new RelativeLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                    Sublayout.SetMargins(10, 10, 10, 10);

                    SubLinearLayout.LayoutParameters = Sublayout;
                    SubLinearLayout.SetBackgroundColor(Color.ParseColor("#DCDCDC"));

                    ImageView externalAttachmentPhoto = new ImageView(Context);
                    RelativeLayout.LayoutParams photoparams = new RelativeLayout.LayoutParams(250, 250);
                    photoparams.SetMargins(1, 1, 1, 1);
                    externalAttachmentPhoto.LayoutParameters = photoparams;
                    externalAttachmentPhoto.SetImageBitmap(DecodedByte);
                    externalAttachmentPhoto.Tag = PhotoFileName;
                    externalAttachmentPhoto.Click -= externalAttachmentPhoto_Click;
                    externalAttachmentPhoto.Click += externalAttachmentPhoto_Click;

                    ImageView removeImageFromList = new ImageView(Context);
                    RelativeLayout.LayoutParams deleteparams = new RelativeLayout.LayoutParams(80, 80);
                    removeImageFromList.LayoutParameters = deleteparams;
                    removeImageFromList.Tag = PhotoFileName;
                    removeImageFromList.SetPadding(5, 0, 5, 0);
                    removeImageFromList.SetBackgroundResource(Resource.Drawable.btn_red_remove);

                    // The handler reads the name from the sender's Tag and gets the thumbnail,
                    // icon and row so it can clear and detach exactly this row.
                    removeImageFromList.Click -= (externaldictationSender, eArgs) => { RemoveImageFromList_Click(externaldictationSender, eArgs, externalAttachmentPhoto, removeImageFromList, SubLinearLayout); };
                    removeImageFromList.Click += (externaldictationSender, eArgs) => { RemoveImageFromList_Click(externaldictationSender, eArgs, externalAttachmentPhoto, removeImageFromList, SubLinearLayout); };


                    SubLinearLayout.AddView(externalAttachmentPhoto);
                    SubLinearLayout.AddView(removeImageFromList);


                    VideoCallSelectedPhotoLinearLayout.AddView(SubLinearLayout);
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }


        /// <summary>
        /// Same steps as RemoveDocFromList_Click for photos, except that the name comes from the
        /// remove icon's Tag rather than from a text view.
        /// </summary>
        private void RemoveImageFromList_Click(object sender, EventArgs e, ImageView imageView, ImageView DeleteIcon, LinearLayout linearLayout)
        {
            try
            {
                ImageView img = sender as ImageView;
                string itemname = img.Tag.ToString();
                // The Tag was set to the generated photo name, which is what photoname holds.
                var savePhotoFile = _videocallAddedPhotoList.Where(ed => ed.photoname.Equals(itemname)).FirstOrDefault();
                if (savePhotoFile != null)
                {
                    savePhotoFile.idDeleted = true;
                    savePhotoFile.originalPhotoName = null;
                }
                _thisActivity.RunOnUiThread(() =>
                {
                    imageView.SetImageBitmap(null);
                    DeleteIcon.SetBackgroundResource(0);
                    VideoCallSelectedPhotoLinearLayout.RemoveView(linearLayout);
                    imageView?.Dispose();
                    DeleteIcon?.Dispose();
                });
                if (VideoCallSelectedPhotoLinearLayout.ChildCount <= 0)
                {
                    VideoCallSelectedPhotoLinearLayout.Visibility = ViewStates.Gone;
                }
                // Once no active photo remains the list is emptied; the submit button is hidden
                // only if no document entry remains either.
                if (_videocallAddedPhotoList.Where(s => s.idDeleted.Equals(false)).ToList().Count == 0)
                {
                    _videocallAddedPhotoList.Clear();
                    if (_videocallAddedFileList.Count <= 0)
                    {
                        SubmitDocument.Visibility = ViewStates.Gone;
                    }
                }
                // Deletes the local copy that SaveImagesFilesList would otherwise upload.
                var filename = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), itemname);
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }
            }
            catch (Exception ex)
            {

                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Opens the photo preview dialog, passing only the generated name stored in the
        /// thumbnail's Tag.
        /// </summary>
        private void externalAttachmentPhoto_Click(object sender, EventArgs e)
        {
            try
            {
                var senderImage = (sender as ImageView);
                string itemname = senderImage.Tag.ToString();

                var fragment = Activity.SupportFragmentManager;
                var dialog = new VideoCallPhotoPreviewDialogFragment(itemname);
                dialog.Show(fragment, "VideoCallPhotoPreviewDialogFragment");
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// One picked or captured photo: photoname is the generated local file name,
        /// originalPhotoName the picked name used for duplicate checks (null for captures and after
        /// removal), idDeleted the removal flag.
        /// </summary>
        public class VideoCallPhotos
        {
            public string photoname { get; set; }
            public bool idDeleted { get; set; }
            public string originalPhotoName { get; set; }
        }

        /// <summary>
        /// One picked PDF, with the same meaning as VideoCallPhotos for fileName, originalFileName
        /// and isDeleted.
        /// </summary>
        public class VideoCallFile
        {
            public string fileName { get; set; }
            public bool isDeleted { get; set; }
            public string originalFileName { get; set; }
        }

        public class VideoCallDocument
        {
            public string documentname { get; set; }
            public bool isDeleted { get; set; }
            public string originalDocumentName { get; set; }
        }

        /// <summary>
        /// A weak MvvmCross subscription, so the view model does not keep this fragment alive;
        /// disposing the old token first keeps repeated resumes from stacking handlers.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _uploadedFilesChanged?.Dispose();
            _uploadedFilesChanged = ViewModel.WeakSubscribe<PatientUploadDocuments>(() => ViewModel.PatientUploadedDocuments, (sender, eventArgs) =>
            {
                BindVideoCallUploadedFilesList();
            });
        }
        /// <summary>
        /// Shows uploaded documents with their dates, provider and description, and fetches and
        /// opens a document when its view button is pressed.
        /// </summary>
        public class UplodedVideoCallAttachmentAdapter : RecyclerView.Adapter
        {
            private Context _context;
            private VideoCallUploadedFilesViewingDialogFragment _videoCallUploadedFilesViewingDialogFragment;
            private VideoCallDocumentUploadViewModel _viewModel;
            private List<PatientUploadDocument> _patientUploadDocumentsList;
            public UplodedVideoCallAttachmentAdapter(Context context, VideoCallUploadedFilesViewingDialogFragment videoCallUploadedFilesViewingDialogFragment)
            {
                _context = context;
                _videoCallUploadedFilesViewingDialogFragment = videoCallUploadedFilesViewingDialogFragment;
                _viewModel = _videoCallUploadedFilesViewingDialogFragment.ViewModel;
                // Keeps the list instance found at construction, so a new list from the view model
                // needs a new adapter, as BindVideoCallUploadedFilesList creates on each change.
                _patientUploadDocumentsList = _viewModel.PatientUploadedDocuments.PatientUploadDocumentList;
            }

            public override int ItemCount
            {
                get
                {
                    if (_patientUploadDocumentsList != null)
                    {
                        return Convert.ToInt32(_patientUploadDocumentsList.Count());
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// Item ids are positions, so an id follows the row position, not the document.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Returning the position gives every row its own view type, so a holder is only reused
            /// for the same position; OnCreateViewHolder ignores the type and always inflates the
            /// same layout.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new VideoCallAttachmentItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.VideoCallAttachmentItemLayout, parent, false));
            }
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewHolder = holder as VideoCallAttachmentItemViewHolder;

                var model = _patientUploadDocumentsList[position];

                // Dates are shown as month/day/four-digit year, and missing values as NA.
                viewHolder.CreatedDate.Text = !model.CreatedDate.HasValue ? "NA" : model.CreatedDate.Value.ToString("MM/dd/yyyy");
                viewHolder.AppointmentDate.Text = !model.AppointmentDate.HasValue ? "NA" : model.AppointmentDate.Value.ToString("MM/dd/yyyy");
                viewHolder.ProviderName.Text = string.IsNullOrEmpty(model.ProviderName) ? "NA" : model.ProviderName;
                viewHolder.Description.Text = string.IsNullOrEmpty(model.Description) ? "NA" : model.Description;

                // A reused holder still carries the handler from its last bind; removing it first
                // leaves exactly one handler, bound to the current position.
                if (viewHolder.ViewDocumentClick != null)
                    viewHolder.ViewDocumentButton.Click -= viewHolder.ViewDocumentClick;
                viewHolder.ViewDocumentClick = (objSender, eArgs) => { ItemLayout_Click(objSender, eArgs, _patientUploadDocumentsList[position]); };
                viewHolder.ViewDocumentButton.Click += viewHolder.ViewDocumentClick;

            }
            /// <summary>
            /// Common.IsPdfDocumentLoaded acts as a busy flag: a press while it is true is ignored,
            /// it is set before the fetch and cleared after a preview opens or on any failure, so
            /// only one document load runs at a time.
            /// </summary>
            private void ItemLayout_Click(object sender, EventArgs e, PatientUploadDocument patientUploadDocument)
            {
                try
                {
                    if (!Common.IsPdfDocumentLoaded)
                    {
                        Common.IsPdfDocumentLoaded = true;
                        Task.Run(async () =>
                        {
                            EpisodeDocument episodeDocument = await _viewModel.GetPatientUploadedDocumentFile(patientUploadDocument.FileName);
                            // Only a response with a header and status 200 goes on; anything else
                            // falls through to the reset and the not-found message.
                            if (episodeDocument != null && episodeDocument.Header != null)
                            {
                                if (episodeDocument.Header.StatusCode.Equals(200))
                                {
                                    if (!string.IsNullOrEmpty(episodeDocument.FileName) && !string.IsNullOrEmpty(episodeDocument.Base64Content))
                                    {
                                        byte[] file = null;

                                        try
                                        {
                                            var documentFolderPath = FileAccessHelper.GetVideoCallDocumentFolderPath();
                                            var avFilePath = System.IO.Path.Combine(documentFolderPath, episodeDocument.FileName);
                                            // A server file name that resolves outside the
                                            // document folder, such as one containing ../, is
                                            // refused before anything is written.
                                            if (!IsPathInsideFolder(documentFolderPath, avFilePath))
                                            {
                                                UploadedDocumentNotFoundMessage();
                                                return;
                                            }

                                            file = Convert.FromBase64String(episodeDocument.Base64Content);

                                            System.IO.File.WriteAllBytes(avFilePath, file);

                                            // The extension is uppercased, so extensions in
                                            // ImageExtensions and the .PDF check later must be
                                            // uppercase with a leading dot to match.
                                            var fileExtension = System.IO.Path.GetExtension(episodeDocument.FileName.ToUpper());
                                            if (_viewModel.ImageExtensions.Contains(fileExtension))
                                            {
                                                // Images are decoded here only so
                                                // UploadedVideoCallDocumentView has a non-null
                                                // value; the preview is given the file name and the
                                                // bytes written to the folder above.
                                                Bitmap DecodedByteForPhotos = BitmapFactory.DecodeByteArray(file, 0, file.Length);
                                                UploadedVideoCallDocumentView(episodeDocument.FileName, DecodedByteForPhotos, null);
                                            }
                                            else
                                            {
                                                UploadedVideoCallDocumentView(episodeDocument.FileName, null, episodeDocument.Base64Content);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Common.IsPdfDocumentLoaded = false;
                                            _viewModel.PostException(ex);
                                        }

                                        finally
                                        {
                                            if (file != null)
                                            {
                                                file = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        UploadedDocumentNotFoundMessage();
                                    }
                                    // Returning here skips the shared reset below, since each
                                    // branch above already showed a preview or a message.
                                    return;
                                }
                            }
                            Common.IsPdfDocumentLoaded = false;
                            UploadedDocumentNotFoundMessage();
                        });
                    }

                }
                catch (Exception ex)
                {
                    Common.IsPdfDocumentLoaded = false;
                    _viewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Adds a trailing separator to the base so /data/docs does not match
            /// /data/docs2/a.pdf; with base /data/docs, the path /data/docs/../x.pdf resolves to
            /// /data/x.pdf and is refused. An empty folder path means the current directory.
            /// </summary>
            private static bool IsPathInsideFolder(string folderPath, string filePath)
            {
                var baseFolder = string.IsNullOrEmpty(folderPath) ? "." : folderPath;
                var basePath = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                return System.IO.Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.Ordinal);
            }

            /// <summary>
            /// Opens image extensions in the photo preview by file name, .PDF in the PDF viewer
            /// with the base64 content, and anything else in the general document dialog; a missing
            /// name or missing content shows the not-found message instead.
            /// </summary>
            private void UploadedVideoCallDocumentView(string fileName, Bitmap decodedByte, string base64Content)
            {
                try
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (decodedByte != null || !string.IsNullOrEmpty(base64Content))
                        {
                            var fileExtension = System.IO.Path.GetExtension(fileName.ToUpper());
                            if ((_viewModel.ImageExtensions.Contains(fileExtension)))
                            {
                                var viewDocumentFragmentManager = ((AppCompatActivity)_context).SupportFragmentManager;
                                var dialogFragment = new VideoCallPhotoPreviewDialogFragment(fileName);
                                dialogFragment.Show(viewDocumentFragmentManager, "VideoCallPhotoPreviewDialogFragment");
                            }
                            else if (fileExtension.Equals(".PDF"))
                            {
                                var viewDocumentFragmentManager = ((AppCompatActivity)_context).SupportFragmentManager;
                                var frg = new PdfFragment(fileName, base64Content);
                                frg.Show(viewDocumentFragmentManager, "fragmentManager");
                            }
                            else
                            {
                                var viewDocumentFragmentManager = ((AppCompatActivity)_context).SupportFragmentManager;
                                var dialog = new VideoCallFileDocumentViewDialogFragment(_videoCallUploadedFilesViewingDialogFragment, base64Content);
                                dialog.Show(viewDocumentFragmentManager, "videoCallFileDocumentViewDialogFragment");
                            }
                            // Clears the busy flag once a preview dialog has been shown, so
                            // another row can be opened.
                            Common.IsPdfDocumentLoaded = false;
                        }
                        else
                        {
                            UploadedDocumentNotFoundMessage();
                        }
                    }
                    else
                    {
                        UploadedDocumentNotFoundMessage();
                    }
                }
                catch (Exception ex)
                {
                    Common.IsPdfDocumentLoaded = false;
                    _viewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Clears the busy flag and shows a short centred toast; both happen on the UI thread,
            /// so the flag clears only when that queued action runs.
            /// </summary>
            private void UploadedDocumentNotFoundMessage()
            {
                try
                {
                    ((Activity)_context).RunOnUiThread(() =>
                    {
                        Common.IsPdfDocumentLoaded = false;
                        Toast toast = Toast.MakeText(((Activity)_context), "Document Not Available", ToastLength.Short);
                        toast.SetGravity(GravityFlags.Center, 0, 0);
                        toast.Show();
                    });
                }
                catch (Exception ex)
                {
                    Common.IsPdfDocumentLoaded = false;
                    _viewModel.PostException(ex);
                }
            }
        }

        #region	Follow this Recycler item layout
        /// <summary>
        /// A new adapter is set only when the list has at least one entry; an empty or missing list
        /// leaves whatever adapter is already showing.
        /// </summary>
        private void BindVideoCallUploadedFilesList()
        {
            if (ViewModel.PatientUploadedDocuments != null
                && ViewModel.PatientUploadedDocuments.PatientUploadDocumentList != null
                && ViewModel.PatientUploadedDocuments.PatientUploadDocumentList.Count > 0)
            {
                _uplodedVideoCallAttachmentAdapter = new UplodedVideoCallAttachmentAdapter(Context, this);
                VideocallDocumentRecyclerView.SetAdapter(_uplodedVideoCallAttachmentAdapter);
            }
        }
        #endregion

        /// <summary>
        /// On API 24 and above a file URI shared with another app is rejected, so a content URI
        /// from the FileProvider registered under Common.BundleId is used; older versions use a
        /// plain file URI. A FileProvider failure is reported and null returned.
        /// </summary>
        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file)
        {
            Android.Net.Uri FilePath = null;

            if ((int)Build.VERSION.SdkInt >= 24)
            {
                try
                {
                    FilePath = Android.Support.V4.Content.FileProvider.GetUriForFile(_thisActivity.ApplicationContext, Common.BundleId, file);
                }
                catch (Exception ex)
                {
                    ViewModel.PostException(ex);
                }
            }
            else
            {
                FilePath = Uri.FromFile(file);
            }
            return FilePath;
        }
    }

}
