/*
 * Shows a bottom sheet that offers three sources for attachments (gallery, camera and document)
 * and launches the matching system picker. Each handler sets the selection flags on the viewing
 * dialog fragment it was given, starts the activity from that fragment with its own request code
 * (1001 gallery, 1002 camera, 1003 document), and then dismisses the sheet. The camera path also
 * creates the target file and stores its URI on that fragment before launching. If a handler
 * throws, the message goes to the console and the sheet stays open.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Android.Support.V4.OS;
using Android.Util;
using Android.Provider;
using Android.Database;
using Android.Content.Res;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    public class VideoCallUploadDcomentsDialogPickerFragment: BottomSheetDialogFragment
    {
        /// <summary>
        /// Receives the activity results and the flags. It is set only through the constructor, and
        /// every click handler dereferences it.
        /// </summary>
        VideoCallUploadedFilesViewingDialogFragment _videoCallUploadedFilesViewingDialogFragment;
        Button document;
        Button gallery;
        Button camera;
        LinearLayout mainLinearLayout;
        public VideoCallUploadDcomentsDialogPickerFragment(VideoCallUploadedFilesViewingDialogFragment videoCallUploadedFilesViewingDialogFragment)
        {
            _videoCallUploadedFilesViewingDialogFragment = videoCallUploadedFilesViewingDialogFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.VideoCallImageAndDocumentPickerView, container, false);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            base.Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.imgTransparent);

            // Hides the bsMessage text view in the inflated layout.
            View.FindViewById<TextView>(Resource.Id.bsMessage).Visibility = Android.Views.ViewStates.Gone;

            gallery = View.FindViewById<Button>(Resource.Id.select_gallery);
            camera = View.FindViewById<Button>(Resource.Id.select_camera);
            document = View.FindViewById<Button>(Resource.Id.select_document);

            View cancelButton = view.FindViewById<TextView>(Resource.Id.cancel);
            mainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.messageOptionsLayout);

            // Removing each handler before adding it keeps one subscription per button if
            // OnViewCreated runs again for the same views.
            cancelButton.Click -= Cancel_btn_Click;
            cancelButton.Click += Cancel_btn_Click;

            gallery.Click -= Gallery_Click;
            gallery.Click += Gallery_Click;

            camera.Click -= Camera_Click;
            camera.Click += Camera_Click;

            document.Click -= Document_Click;
            document.Click += Document_Click;
        }

        private void Document_Click(object sender, EventArgs e)
        {
            try
            {
                string[] mimeTypes = { "image/*", "application/pdf" };

                Intent documentIntent = new Intent(Intent.ActionOpenDocument);
                documentIntent.AddCategory(Intent.CategoryOpenable);
                documentIntent.SetType("*/*");
                documentIntent.PutExtra(Intent.ExtraMimeTypes, mimeTypes);

                documentIntent.PutExtra("status", "document");

                // Both flags are set before launching, so they are in place when the result
                // returns to the viewing fragment.
                _videoCallUploadedFilesViewingDialogFragment.isDocumentSelected = true;
                _videoCallUploadedFilesViewingDialogFragment.isCameraSelected = false;

                // The activity is started from the viewing fragment rather than from this sheet,
                // so the result is delivered to that fragment even after this sheet is dismissed.
                _videoCallUploadedFilesViewingDialogFragment.StartActivityForResult(Intent.CreateChooser(documentIntent, "Select documents"), 1003);
                Dismiss();
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.Message);
            }
        }

        void Cancel_btn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void Camera_Click(object sender, EventArgs e)
        {
            try
            {
                // The name uses only the long date string, so every capture on the same day gets
                // the same name. The existing file is deleted and recreated, so a later capture
                // that day replaces the earlier one.
                String filename = "outputImage_" + DateTime.Now.ToLongDateString() + ".png";

                Java.IO.File file = null;
                // The file goes in the first entry of pictureSaveFolderPath. The using block
                // disposes the Java File wrapper after the launch.
                using (file = new Java.IO.File(_videoCallUploadedFilesViewingDialogFragment.pictureSaveFolderPath[0], filename))
                {
                    if (file.Exists())
                    {
                        file.Delete();
                    }

                    file.CreateNewFile();

                    // The viewing fragment builds the URI for this OS version. Passing it as
                    // ExtraOutput makes the camera write the full image to that file.
                    _videoCallUploadedFilesViewingDialogFragment.outputImgUri = _videoCallUploadedFilesViewingDialogFragment.getImageFileUriByOsVersion(file);

                    Intent cameraIntent = new Intent(MediaStore.ActionImageCapture);
                    cameraIntent.PutExtra(MediaStore.ExtraOutput, _videoCallUploadedFilesViewingDialogFragment.outputImgUri);

                    cameraIntent.PutExtra("status", "camera");
                    _videoCallUploadedFilesViewingDialogFragment.isCameraSelected = true;
                    _videoCallUploadedFilesViewingDialogFragment.isDocumentSelected = false;

                    _videoCallUploadedFilesViewingDialogFragment.StartActivityForResult(cameraIntent, 1002);
                    Dismiss();
                }
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.Message);
            }
        }

        private void Gallery_Click(object sender, EventArgs e)
        {
            try
            {
                Intent galleryIntent = new Intent(Intent.ActionPick);
                galleryIntent.SetType("image/*");
                galleryIntent.PutExtra(Intent.ExtraAllowMultiple, true);

                galleryIntent.PutExtra("status", "gallery");

                galleryIntent.SetAction(Intent.ActionGetContent);
                // Clearing both flags is how the viewing fragment is told that the gallery was
                // chosen.
                _videoCallUploadedFilesViewingDialogFragment.isCameraSelected = false;
                _videoCallUploadedFilesViewingDialogFragment.isDocumentSelected = false;

                _videoCallUploadedFilesViewingDialogFragment.StartActivityForResult(Intent.CreateChooser(galleryIntent, "Select photos"), 1001);
                Dismiss();
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.Message);
            }
        }
    }
}
