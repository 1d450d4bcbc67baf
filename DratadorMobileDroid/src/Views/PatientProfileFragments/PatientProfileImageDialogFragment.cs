/*
 * Presents a bottom sheet with gallery, camera, remove and cancel actions for the profile photo,
 * acting on the PatientProfileMenuFragment passed in. Gallery and camera set the parent's
 * isCameraSelectedIsTrue flag, and for the camera its outputImgUri, before launching an activity
 * from the parent. The result therefore reaches the parent's OnActivityResult, which reads that
 * flag. Remove defers to the parent's confirmation dialog, and each action dismisses the sheet
 * after starting its work.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    public class PatientProfileImageDialogFragment : BottomSheetDialogFragment
    {
        private PatientProfileMenuFragment _patientProfileMenuFragment;
        private PatientProfileMenuViewModel _patientProfileMenuViewModel;
        private Button RemoveImageBtn, GalleyBtn, CameraBtn;
        private LinearLayout mainLinearLayout;
        public PatientProfileImageDialogFragment()
        {
        }
        /// <summary>
        /// Both references must be set for the buttons to work; the parameterless constructor
        /// leaves them null.
        /// </summary>
        public PatientProfileImageDialogFragment(PatientProfileMenuFragment _fragment, PatientProfileMenuViewModel viewModel)
        {
            _patientProfileMenuFragment = _fragment;
            _patientProfileMenuViewModel = viewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PatientProfilePhotoDialog, container, false);
            return view;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // A sheet recreated by Android through the parameterless constructor has no parent
            // fragment to act on, so it closes at once without wiring any buttons.
            if (_patientProfileMenuFragment == null)
            {
                DismissAllowingStateLoss();
                return;
            }
            (Activity as MainActivity).SetCustomTitle("");
            Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.RectangleBorder);
            GalleyBtn = View.FindViewById<Button>(Resource.Id.GalleyBtn);
            CameraBtn = View.FindViewById<Button>(Resource.Id.CameraBtn);
            RemoveImageBtn = View.FindViewById<Button>(Resource.Id.RemoveImageBtn);
            var CancelBtn = view.FindViewById<TextView>(Resource.Id.CancelBtn);
            mainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.mainLinearLayout);
            // Removing each handler before adding it keeps one subscription per button even if
            // this method runs again for the same views.
            CancelBtn.Click -= Cancel_btn_Click;
            CancelBtn.Click += Cancel_btn_Click;
            GalleyBtn.Click -= GalleyBtn_Click;
            GalleyBtn.Click += GalleyBtn_Click;
            CameraBtn.Click -= CameraBtn_Click;
            CameraBtn.Click += CameraBtn_Click;
            RemoveImageBtn.Click -= RemoveImageBtn_Click;
            RemoveImageBtn.Click += RemoveImageBtn_Click;
        }
        public override void OnResume()
        {
            base.OnResume();
            // Null here means OnViewCreated returned early, so no buttons were found.
            if (mainLinearLayout == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(UserAccount.User.ProfilePhoto))
            {
                // With a stored photo the remove button is shown and the row's weight sum is set
                // to 3; without one the button is hidden.
                mainLinearLayout.WeightSum = 3f;
                RemoveImageBtn.Visibility = ViewStates.Visible;
            }
            else
            {
                RemoveImageBtn.Visibility = ViewStates.Gone;
            }
        }
        private void GalleyBtn_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            _patientProfileMenuFragment.isCameraSelectedIsTrue = false;
            // Started from the parent fragment so the parent receives the result; request code 1
            // is passed, but the parent picks its branch from the flag set above.
            _patientProfileMenuFragment.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), 1);
            Dismiss();
        }
        private void CameraBtn_Click(object sender, EventArgs e)
        {
            // The name carries only the date, so a second capture on the same day reuses it; any
            // old file is deleted and an empty one created in the first external cache directory
            // for the camera app to write into.
            string sdPath = $"outputImage_{DateTime.Now.ToLongDateString()}.png";
            Java.IO.File file = new Java.IO.File(_patientProfileMenuFragment.pictureSaveFolderPath[0], sdPath);
            if (file.Exists())
            {
                file.Delete();
            }
            file.CreateNewFile();
            // The URI is kept on the parent because its OnActivityResult reopens it to read the
            // captured image.
            _patientProfileMenuFragment.outputImgUri = _patientProfileMenuFragment.getImageFileUriByOsVersion(file);
            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, _patientProfileMenuFragment.outputImgUri);
            _patientProfileMenuFragment.isCameraSelectedIsTrue = true;
            _patientProfileMenuFragment.StartActivityForResult(intent, 0);
            Dismiss();
        }
        private void RemoveImageBtn_Click(object sender, EventArgs e)
        {
            _patientProfileMenuFragment.RemoveProfileImage();
            Dismiss();
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}
