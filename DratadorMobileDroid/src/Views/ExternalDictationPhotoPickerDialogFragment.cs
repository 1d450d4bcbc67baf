/*
 * Shows a bottom sheet for adding a photo to a manual dictation, either by taking one with the
 * camera or by picking from the gallery. The sheet keeps no result of its own. Each button writes
 * state into the ExternalDictationFragment given to the constructor (output URI, isCameraSelected)
 * and then starts the activity from that fragment, so the result comes back to the fragment with
 * request code 0 for the camera or 1 for the gallery. After starting either intent, the sheet
 * dismisses itself.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Provider;
using Android.Database;
using System.Timers;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Android.Support.V4.App;
using Java.IO;
using Android.App;
using Xamarin.Essentials;
using Dratador.Mobile.Droid.Utility;
using Android.Support.Design.Widget;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    public class ExternalDictationPhotoPickerDialogFragment : BottomSheetDialogFragment
    {        
        /// <summary>
        /// Owning fragment. Its save folder, output URI and camera flag are read or written here
        /// before launching, and it receives the activity result.
        /// </summary>
        private ExternalDictationFragment _externalDictationPicDialogFragment;

        private Button remove_pic, gallery, camera = null;
        private LinearLayout mainLinearLayout = null;

        public ExternalDictationPhotoPickerDialogFragment(ExternalDictationFragment _fragment)
        {
            _externalDictationPicDialogFragment = _fragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style is set in OnAttach, so it is in place before the dialog is created.
            SetStyle(0, Resource.Style.AppBottomSheetDialogTheme);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        { 
            return inflater.Inflate(Resource.Layout.ExternalDictationPic_DialogFragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Manual Dictation");
            Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.curve_shape);
            // The option label and remove button of the shared layout are hidden, so this sheet
            // offers only gallery, camera and cancel.
            this.View.FindViewById<TextView>(Resource.Id.Option).Visibility = ViewStates.Gone;
            gallery = View.FindViewById<Button>(Resource.Id.Gallery);
            camera = View.FindViewById<Button>(Resource.Id.Camera);
            remove_pic = View.FindViewById<Button>(Resource.Id.remove_pic);
            remove_pic.Visibility = ViewStates.Gone;
            View cancel_btn = view.FindViewById<TextView>(Resource.Id.cancelbtn);
            mainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.Layoutsecond);

            // Removing each handler before adding it means every button has at most one
            // subscription to its handler.
            cancel_btn.Click -= Cancel_btn_Click;
            cancel_btn.Click += Cancel_btn_Click;

            gallery.Click -= Gallery_Click;
            gallery.Click += Gallery_Click;

            camera.Click -= Camera_Click;
            camera.Click += Camera_Click;
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        private void Camera_Click(object sender, EventArgs e)
        {
            try
            {
                // The name carries only the date. A second capture on the same day gets the same
                // name, so the existing file is deleted and recreated empty before the camera
                // writes into it.
                String fileName = "outputImage_" + DateTime.Now.ToLongDateString() + ".png";
                Java.IO.File file = null;

                using (file = new Java.IO.File(_externalDictationPicDialogFragment.pictureSaveFolderPath[0], fileName))
                {
                    if (file.Exists())
                    {
                        file.Delete();
                    }

                    file.CreateNewFile();

                    // The fragment builds the URI from the empty file, and it is handed to the
                    // camera through ExtraOutput, so the picture is written to that file instead
                    // of being returned in the result intent.
                    _externalDictationPicDialogFragment.outputImgUri = _externalDictationPicDialogFragment.getImageFileUriByOsVersion(file);

                    Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);
                    takePictureIntent.PutExtra(MediaStore.ExtraOutput,
                       _externalDictationPicDialogFragment.outputImgUri);//To pass an image from camera to intent
                    takePictureIntent.PutExtra("imagefrom", "camera"); //To identify the selected selection
                    // This is set before launching so the fragment's result handling can tell
                    // which source the image came from.
                    _externalDictationPicDialogFragment.isCameraSelected = true;

                    _externalDictationPicDialogFragment.StartActivityForResult(takePictureIntent, 0);
                    this.Dismiss();
                }
            }
            catch (Exception exp)
            {
                // A failure while creating the file or starting the camera is only written to the
                // console, and the sheet stays open because Dismiss is not reached.
                System.Console.WriteLine(exp.Message);
            }
        }

        private void Gallery_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            intent.PutExtra("imagefrom", "Gallery");
            // SetAction replaces ActionPick with ActionGetContent, so the chooser lists image
            // content providers, and ExtraAllowMultiple lets the user select several images.
            intent.SetAction(Intent.ActionGetContent);
            _externalDictationPicDialogFragment.isCameraSelected = false;
            // Request code 1 marks a gallery result. The chooser is started from the owning
            // fragment so that the result reaches it.
            _externalDictationPicDialogFragment.StartActivityForResult(Intent.CreateChooser(intent, "Select photos"), 1);
            this.Dismiss();
        }
    }
}
