/*
 * Bottom sheet that lets the user attach photos to an external attachment by taking one with the
 * camera or picking images from a gallery. It does not handle the result itself. It writes
 * isCameraSelected, and for the camera outputImgUri, onto the parent ExternalAttachmentFragment
 * and calls StartActivityForResult on that fragment with request code 0 for the camera or 1 for
 * the gallery. That way the parent receives the result after this sheet dismisses itself.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    public class ExternalAttachmentPhotoPickerDialogFragment : BottomSheetDialogFragment
    {
        private ExternalAttachmentFragment _externalDictationPicDialogFragment;
        private Button remove_pic;
        private Button gallery;
        private Button camera;        
        private LinearLayout mainLinearLayout;

        public ExternalAttachmentPhotoPickerDialogFragment(ExternalAttachmentFragment _fragment)
        {
            this._externalDictationPicDialogFragment = _fragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style is set in OnAttach because a DialogFragment applies its style when it
            // creates the dialog, which happens after attach.
            this.SetStyle((int)Android.App.DialogFragmentStyle.Normal, Resource.Style.MyTransparentBottomSheetDialogTheme);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.external_photo_picker_dialog_fragment, container, false);
            return view;
        }
        
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);            
            (this.Activity as MainActivity).SetCustomTitle("External Attachment");            
            this.Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.rounded_lightgray);
            this.View.FindViewById<TextView>(Resource.Id.note_text_view_id).Visibility = ViewStates.Gone;

                gallery = this.View.FindViewById<Button>(Resource.Id.extgallerybtn_id);
                camera = this.View.FindViewById<Button>(Resource.Id.extcamerabtn_id);
                remove_pic = this.View.FindViewById<Button>(Resource.Id.extremovebtn_id);
                // The remove button in the shared layout is hidden here, so only camera, gallery
                // and cancel are offered.
                remove_pic.Visibility = ViewStates.Gone;
                var cancel_btn = (View)view.FindViewById<TextView>(Resource.Id.extcancel_button_id);
                mainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.photopickerlayout_id);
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
                // The name carries only the date, so a second photo taken on the same day reuses
                // it. That is why an existing file is deleted before a new empty one is created.
                String fileName = "outputImage_" + System.DateTime.Now.ToLongDateString() + ".png";
                Java.IO.File file = null;
                // The photo is created in the first folder of the parent's pictureSaveFolderPath.
                using (file = new Java.IO.File(_externalDictationPicDialogFragment.pictureSaveFolderPath[0], fileName))
                {
                    if (file.Exists())
                    {
                        file.Delete();
                    }
                    file.CreateNewFile();

                    // The URI is kept on the parent fragment so it can locate the full image after
                    // the camera writes to it through ExtraOutput.
                    _externalDictationPicDialogFragment.outputImgUri = _externalDictationPicDialogFragment.getImageFileUriByOsVersion(file);

                    Intent i = new Intent(MediaStore.ActionImageCapture);
                    i.PutExtra(MediaStore.ExtraOutput, _externalDictationPicDialogFragment.outputImgUri);
                    i.PutExtra("imagefrom", "camera");
                    _externalDictationPicDialogFragment.isCameraSelected = true;
                    _externalDictationPicDialogFragment.StartActivityForResult(i, 0);
                    this.Dismiss();
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, and the sheet stays open because Dismiss
                // is not reached.
                Console.WriteLine(ex.Message);
            }


        }

        private void Gallery_Click(object sender, EventArgs e)
        {
            var intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            intent.PutExtra("imagefrom", "Gallery");
            // SetAction replaces the ActionPick given to the constructor, so the chooser is built
            // for ActionGetContent with the image type and multiple selection allowed.
            intent.SetAction(Intent.ActionGetContent);
            _externalDictationPicDialogFragment.isCameraSelected = false;
            _externalDictationPicDialogFragment.StartActivityForResult(Intent.CreateChooser(intent, "Select photos"), 1);
            this.Dismiss();
        }
    }
}
