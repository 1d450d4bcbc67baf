/*
 * Presents a dialog for choosing the insurance front image from the gallery or the camera. The
 * front-image fragment passed in receives the cache folder list. The detail fragment passed in
 * starts the picker activity and so receives its result: request code 1 for gallery, 0 for camera.
 * Before launching, the dialog sets the detail fragment's isCameraSelectedIsTrue and, for the
 * camera, its outputImgUri. Each successful choice and cancel dismisses the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    public class InsuranceFrontImagePickerDialogFrgament : Android.Support.V4.App.DialogFragment
    {
        private PatientInsuranceFrontImageFrgament _patientInsuranceFrontImageFrgament;

        private Button RemoveImageBtn;
        private Button GalleyBtn;
        private Button CameraBtn;
        private LinearLayout mainLinearLayout;
        private PatientInsuranceDetailFragment _patientInsuranceDetailFragment;

        public InsuranceFrontImagePickerDialogFrgament(PatientInsuranceFrontImageFrgament _fragment, PatientInsuranceDetailFragment patientInsuranceDetailFragment)
        {
            _patientInsuranceFrontImageFrgament = _fragment;
            _patientInsuranceDetailFragment = patientInsuranceDetailFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            
            // The view is not attached here; DialogFragment places it in its own dialog window.
            return inflater.Inflate(Resource.Layout.choose_insurance_picture_dialog, container, false);

        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var frag = (Activity as MainActivity);
            frag.SetCustomTitle("Insurance");

            // The dialog window's default background is swapped for the round_box drawable.
            Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.round_box);

            CameraBtn = this.View.FindViewById<Button>(Resource.Id.camerabtn);
            GalleyBtn = this.View.FindViewById<Button>(Resource.Id.galleybtn);
            Button Cancel_btn = view.FindViewById<Button>(Resource.Id.cancel_btn);

            // The -= before += keeps a single handler per button when OnViewCreated is called
            // again.
            Cancel_btn.Click -= Cancel_btn_Click;
            Cancel_btn.Click += Cancel_btn_Click;

            GalleyBtn.Click -= GalleyBtn_Click;
            GalleyBtn.Click += GalleyBtn_Click;

            CameraBtn.Click -= CameraBtn_Click;
            CameraBtn.Click += CameraBtn_Click;
        }

        private void GalleyBtn_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            // Clearing the flag tells the detail fragment that the coming result is a gallery
            // pick.
            _patientInsuranceDetailFragment.isCameraSelectedIsTrue = false;
            // The chooser result is delivered to the detail fragment, since this dialog dismisses
            // at once; code 1 identifies the gallery.
            _patientInsuranceDetailFragment.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), 1);
            Dismiss();
        }

        private void CameraBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The camera output file is placed in the first external cache directory returned
                // here.
                _patientInsuranceFrontImageFrgament.pictureSaveFolderPath = Activity.GetExternalCacheDirs();

                // Only the date varies in this name, so all captures on one day share a single
                // file name.
                var outputImage = "outputImage_" + DateTime.Now.ToLongDateString() + ".png";

                var outputImageFile = new Java.IO.File(_patientInsuranceFrontImageFrgament.pictureSaveFolderPath[0], outputImage);

                // A same-day file left from before is removed, then an empty file is created for
                // the camera to fill.
                if (outputImageFile.Exists())
                {
                    outputImageFile.Delete();
                }
                outputImageFile.CreateNewFile();
                // The detail fragment keeps this URI to locate the captured image when the
                // activity returns.
                _patientInsuranceDetailFragment.outputImgUri = _patientInsuranceDetailFragment.getImageFileUriByOsVersion(outputImageFile);
                Intent captureIntent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                // ExtraOutput directs the camera app to save the full-size image at this URI.
                captureIntent.PutExtra(Android.Provider.MediaStore.ExtraOutput, _patientInsuranceDetailFragment.outputImgUri);
                _patientInsuranceDetailFragment.isCameraSelectedIsTrue = true;
                // Code 0 identifies a camera capture in the detail fragment's result handling.
                _patientInsuranceDetailFragment.StartActivityForResult(captureIntent, 0);
                Dismiss();
            }
            catch (Exception ex)
            {
                // If anything fails, the flag and URI are reset so no camera target remains; the
                // dialog stays open because Dismiss is skipped.
                System.Console.WriteLine(ex);
                _patientInsuranceDetailFragment.isCameraSelectedIsTrue = false;
                _patientInsuranceDetailFragment.outputImgUri = null;
            }
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}
