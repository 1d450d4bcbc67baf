/*
 * Bottom sheet that lets the user take a new profile photo, pick one from the gallery, or remove
 * the current one, acting for the MemberProfileFragment passed to its constructor. OnViewCreated
 * finds the buttons and wires their handlers, and OnResume shows the remove option only when the
 * current user already has a photo. Each handler either calls into the owning fragment or stores
 * state on it and launches a picker activity from it, then dismisses the sheet.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Support.Design.Widget;
using Android.Widget;
using Android.Content;
using Android.Provider;
using static Android.Widget.ImageView;
using Java.IO;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Views
{
    internal class MemberProfilePicDialogFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// Holds the owning profile fragment, not a dialog; every action reads or writes its
        /// members.
        /// </summary>
        private MemberProfileFragment _memberProfilePicDialogFragment;
        Button remove_pic, gallery, camera;
        LinearLayout mainLinearLayout;

        public MemberProfilePicDialogFragment(MemberProfileFragment _fragment)
        {
            _memberProfilePicDialogFragment = _fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.dealer_profile_pic_dialog_bottom_sheet, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as Activities.MainActivity).SetCustomTitle("Profile");
            this.Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.profile_pic_background);
            gallery = this.View.FindViewById<Button>(Resource.Id.profile_gallery);
            camera = this.View.FindViewById<Button>(Resource.Id.profile_camera);
            remove_pic = this.View.FindViewById<Button>(Resource.Id.profile_remove_pic);
            View cancel_btn = view.FindViewById<TextView>(Resource.Id.cancelButton);
            mainLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.profile_mainLayout);
            // Removing each handler before adding it keeps a button from firing its action twice
            // if this runs again on the same views.
            cancel_btn.Click -= Cancel_btn_Click;
            cancel_btn.Click += Cancel_btn_Click;
            gallery.Click -= Gallery_Click;
            gallery.Click += Gallery_Click;
            camera.Click -= Camera_Click;
            camera.Click += Camera_Click;
            remove_pic.Click -= Remove_pic_Click;
            remove_pic.Click += Remove_pic_Click;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so the remove button reflects whether the user has a photo
            // each time the sheet is shown.
            if (UserAccount.User != null && !string.IsNullOrEmpty(UserAccount.User.ProfilePhoto))
            {
                // With the remove button shown, the layout's weight sum is set to 3 so that three
                // buttons share the row.
                mainLinearLayout.WeightSum = 3;
                remove_pic.Visibility = ViewStates.Visible;
            }
            else
            {
                remove_pic.Visibility = ViewStates.Gone;
            }
        }

        void Cancel_btn_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        void Remove_pic_Click(object sender, EventArgs e)
        {
             _memberProfilePicDialogFragment.RemoveProfileImage();
            this.Dismiss();
        }

        void Camera_Click(object sender, EventArgs e)
        {
            // The name changes only with the calendar day, so two captures on the same day map to
            // the same file.
            string fileName = "outputImage_" + DateTime.Now.ToLongDateString() + ".png";
            Java.IO.File file = new Java.IO.File(_memberProfilePicDialogFragment.pictureSaveFolderPath[0], fileName);
            // Deleting a file left from an earlier capture that day lets CreateNewFile start from
            // an empty file.
            if (file.Exists())
            {
                file.Delete();
            }

            file.CreateNewFile();
            // The URI is stored on the owning fragment so that its result handling can find where
            // the camera wrote the image.
            _memberProfilePicDialogFragment.outputImgUri = _memberProfilePicDialogFragment.getImageFileUriByOsVersion(file);
            Intent iCamera = new Intent(MediaStore.ActionImageCapture);
            iCamera.PutExtra(MediaStore.ExtraOutput, (IParcelable)_memberProfilePicDialogFragment.outputImgUri);
            _memberProfilePicDialogFragment.isCameraSelectedIsTrue = true;
            // Starting from the owning fragment sends the result there rather than to this sheet,
            // which is dismissed next; request code 0 marks the camera, and the gallery uses 1.
            _memberProfilePicDialogFragment.StartActivityForResult(iCamera, 0);
            this.Dismiss();
        }

        void Gallery_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");
            _memberProfilePicDialogFragment.isCameraSelectedIsTrue = false;
            _memberProfilePicDialogFragment.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), 1);
            this.Dismiss();
        }
    }
}
