/*
 * Presents a bottom sheet that offers the camera or the gallery as photo sources for the owning
 * DictationFragment, and launches the chosen activity on that fragment's behalf. OnAttach sets the
 * sheet style, and OnViewCreated hides the header and the remove button, then wires the cancel,
 * gallery and camera buttons. Each picture handler writes state onto the fragment
 * (isCameraSelected, and for the camera also outputImgUri) before calling the fragment's
 * StartActivityForResult, so the result returns to the fragment rather than to this sheet. The
 * sheet then dismisses itself, and failures are passed to the view model's PostException.
 */
using System;
using System.IO;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Provider;
using Android.Support.Design.Widget;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Droid.Views
{
    public class DictationPhotoPickerDialogFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// Owning fragment: it supplies the save folder and the URI helper, and it receives the
        /// activity result and the isCameraSelected flag.
        /// </summary>
        private DictationFragment _dictationPicDialogFragment;
        private DictationViewModel _dictationViewModel;
        private Button remove_pic;
        private Button gallery;
        private Button camera;
        private LinearLayout mainLinearLayout;
        public DictationPhotoPickerDialogFragment(DictationFragment _fragment, DictationViewModel dictationViewModel)
        {
            _dictationPicDialogFragment = _fragment;
            _dictationViewModel = dictationViewModel;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            SetStyle(StyleNormal, Resource.Style.AppCompatBottomSheetDialog);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.dictation_photopicker_dialog, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.rounded_dialog);
            (View.FindViewById<TextView>(Resource.Id.header_dictation)).Visibility = ViewStates.Gone;
            gallery = View.FindViewById<Button>(Resource.Id.picker_gallery);
            camera = View.FindViewById<Button>(Resource.Id.picker_camera);
            remove_pic = View.FindViewById<Button>(Resource.Id.picker_remove);
            // With remove hidden, this sheet only ever offers adding photos.
            remove_pic.Visibility = ViewStates.Gone;
            View cancel_btn = view.FindViewById<TextView>(Resource.Id.picker_header_cancel);
            mainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.dictation_linearlayout);
            // Removing before adding keeps exactly one subscription per button if the view is set
            // up again with the same widgets.
            cancel_btn.Click -= Cancel_btn_Click;
            cancel_btn.Click += Cancel_btn_Click;
            gallery.Click -= Gallery_Click;
            gallery.Click += Gallery_Click;
            camera.Click -= Camera_Click;
            camera.Click += Camera_Click;
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void Camera_Click(object sender, EventArgs e)
        {
            try
            {
                // The name changes only with the calendar day, so a second capture on the same day
                // reuses the same file.
                string filename = "outputImage_" + DateTime.Now.ToLongDateString() + ".png";
                Java.IO.File imageFile = new Java.IO.File(_dictationPicDialogFragment.pictureSaveFolderPath[0], filename);
                // Deleting and then recreating the file gives the camera an empty file at a known
                // path to write into.
                if (imageFile.Exists())
                {
                    imageFile.Delete();
                }

                imageFile.CreateNewFile();
                // Kept on the fragment so the URI can still be reached after this sheet is
                // dismissed, when the capture result arrives.
                _dictationPicDialogFragment.outputImgUri = _dictationPicDialogFragment.getImageFileUriByOsVersion(imageFile);

                Intent cameraIntent = new Intent(MediaStore.ActionImageCapture);
                cameraIntent.PutExtra(MediaStore.ExtraOutput, _dictationPicDialogFragment.outputImgUri);
                cameraIntent.PutExtra("imagefrom", "camera");

                // Set before launching so the fragment can tell a camera result from a gallery
                // result; the camera uses request code 0 and the gallery uses 1.
                _dictationPicDialogFragment.isCameraSelected = true;
                _dictationPicDialogFragment.StartActivityForResult(cameraIntent, 0);
                this.Dismiss();
            }
            catch (Exception ex)
            {
                _dictationViewModel.PostException(ex);
            }
        }

        private void Gallery_Click(object sender, EventArgs e)
        {
            try
            {
                Intent gallery = new Intent(Intent.ActionPick);
                gallery.SetType("image/*");
                gallery.PutExtra(Intent.ExtraAllowMultiple, true);
                gallery.PutExtra("imagefrom", "Gallery");

                gallery.SetAction(Intent.ActionGetContent);
                _dictationPicDialogFragment.isCameraSelected = false;
                _dictationPicDialogFragment.StartActivityForResult(Intent.CreateChooser(gallery, "Select photos"), 1);
                this.Dismiss();
            }
            catch (Exception ex)
            {
                _dictationViewModel.PostException(ex);
            }
        }        
    }
}
