/*
 * Shows the front insurance card image as a page of the detail pager. On resume it weakly
 * subscribes to the view model's InsuranceFrontImageName and rebinds the preview whenever that
 * name changes. The preview reads from the local insurance card folder or, when the file is
 * absent, fetches base64 content through the view model and caches it there. Tapping the capture
 * area or icon checks permissions, sets the view model's front flag and opens a picker dialog that
 * gets this fragment and the parent; the parent's OnActivityResult later calls
 * BindingImageFrontView. Removing asks for confirmation, calls the view model's removal, then
 * deletes the local file and shows the placeholder.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using static Android.App.AlertDialog;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, FragmentContentId = Resource.Id.content_frame)]
    [Android.Runtime.Register("dratador.mobile.droid.views.PatientInsuranceFrontImageFrgament")]
    public class PatientInsuranceFrontImageFrgament : MvxFragment
    {
        PatientInsuranceDetailViewModel _viewmodel;
        ImageView InsuranceFrontImageView;
        TextView NoImageFoundText;
        /// <summary>
        /// Token for the name subscription; disposing it stops rebinding.
        /// </summary>
        private IDisposable _patientInsuranceFrontImage;
        ImageView InsuranceFrontImageCaptureBtn;
        MainActivity _thisActivity;
        PatientInsuranceDetailFragment _patientInsuranceDetailFragment;
        /// <summary>
        /// Filled from the activity's external cache directories in OnViewCreated; nothing else in
        /// this class reads it.
        /// </summary>
        public Java.IO.File[] pictureSaveFolderPath;

        /// <summary>
        /// The view model is passed in rather than taken from the base fragment, so every
        /// view-model access here goes through _viewmodel.
        /// </summary>
        public PatientInsuranceFrontImageFrgament(PatientInsuranceDetailFragment patientInsuranceDetailFragment, 
            PatientInsuranceDetailViewModel viewmodel)
        {
            _patientInsuranceDetailFragment = patientInsuranceDetailFragment;
            _viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.patient_insurance_back_fragment_layout, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("Insurance Detail");
            pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();

            InsuranceFrontImageView = view.FindViewById<ImageView>(Resource.Id.insurance_front_image);
            NoImageFoundText = view.FindViewById<TextView>(Resource.Id.noImageFoundText);

            InsuranceFrontImageCaptureBtn = view.FindViewById<ImageView>(Resource.Id.InsuranceFrontImageCaptureBtn);
            var InsuranceFrontImageCapture = view.FindViewById<RelativeLayout>(Resource.Id.InsuranceFrontImageCapture);
            // The layout and the icon share one handler so tapping either opens the picker;
            // detaching before attaching avoids duplicate dialogs when the view is recreated.
            InsuranceFrontImageCapture.Click -= InsuranceFrontImageCaptureBtn_Click;
            InsuranceFrontImageCapture.Click += InsuranceFrontImageCaptureBtn_Click;
            InsuranceFrontImageCaptureBtn.Click -= InsuranceFrontImageCaptureBtn_Click;
            InsuranceFrontImageCaptureBtn.Click += InsuranceFrontImageCaptureBtn_Click;

            var RemoveInsuranceFrontImage = view.FindViewById<Button>(Resource.Id.RemoveInsuranceFrontImage);
            RemoveInsuranceFrontImage.Click -= RemoveInsuranceFrontImage_Click;
            RemoveInsuranceFrontImage.Click += RemoveInsuranceFrontImage_Click;
        }

        private void RemoveInsuranceFrontImage_Click(object sender, EventArgs e)
        {
            // A hidden placeholder means an image name is bound, because BindInsuranceFrontImage
            // hides it only for a non-empty name.
            if (NoImageFoundText.Visibility == ViewStates.Gone)
            {
                Builder dialog = new Builder(_thisActivity);
                Android.App.AlertDialog alert = dialog.Create();
                alert.SetTitle("Info");
                alert.SetCancelable(false);
                alert.SetCanceledOnTouchOutside(false);
                alert.SetMessage("Do you want to remove the insuarnce front image.");
                alert.SetIcon(Resource.Drawable.comment_ic);
                alert.SetButton("OK", (c, ev) =>
                {
                    // Removal runs on the thread pool while the dialog closes at once; the local
                    // file is deleted only if RemoveInsuranceImage completes without throwing.
                    Task.Run(async () =>
                    {
                        await _viewmodel.RemoveInsuranceImage(1);
                        RemoveInsuarnceFrontImageFromLocal();
                    });
                    alert.Dismiss();
                });
                alert.SetButton2("CANCEL", (c, ev) =>
                {
                    alert.Dismiss();
                });
                alert.Show();
            }
            else
            {
                Toast.MakeText(_thisActivity, "Please capture insurance image.", ToastLength.Long).Show();
            }
        }

        private void RemoveInsuarnceFrontImageFromLocal()
        {
            string filePath = System.IO.Path.Combine(FileAccessHelper.GetInsuranceCardImage(), _viewmodel.InsuranceFrontImageName);
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }

            // Called from a thread-pool task, so the view changes are marshalled to the UI thread.
            _thisActivity.RunOnUiThread(() =>
            {
                InsuranceFrontImageView.SetImageBitmap(null);
                NoImageFoundText.Visibility = ViewStates.Visible;
            });
        }

        public void BindingImageFrontView(Bitmap bitmap)
        {
            // The call is ignored unless the front flag is set, which matches how the parent
            // routes results.
            if (_viewmodel.IsInsuranceFrontImage)
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    InsuranceFrontImageView.SetImageBitmap(bitmap);
                });
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            try
            {
                // Any earlier subscription is disposed so each resume holds exactly one, and the
                // direct call below binds the current name at once.
                _patientInsuranceFrontImage?.Dispose();
                _patientInsuranceFrontImage = _viewmodel.WeakSubscribe(() => _viewmodel.InsuranceFrontImageName, (sender, eventArgs) =>
                {
                    BindInsuranceFrontImage();
                });
                BindInsuranceFrontImage();
            }
            catch (Exception ex)
            {
                _viewmodel.PostException(ex);
            }
        }

        private void BindInsuranceFrontImage()
        {
            // An empty or null name shows the placeholder and leaves the image view unchanged.
            if (!string.IsNullOrEmpty(_viewmodel.InsuranceFrontImageName))
            {
                InsurancImagePreview(_viewmodel.InsuranceFrontImageName);
                NoImageFoundText.Visibility = ViewStates.Gone;
            }
            else
            {
                NoImageFoundText.Visibility = ViewStates.Visible;
            }
        }

        void InsurancImagePreview(string insuarnceImageName)
        {
            string filePath = System.IO.Path.Combine(FileAccessHelper.GetInsuranceCardImage(), insuarnceImageName);
            // A cached file is read whole and decoded; otherwise the content is downloaded.
            if (System.IO.File.Exists(filePath))
            {
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using (BinaryReader binaryReader = new BinaryReader(fileStream))
                {
                    byte[] bytes = binaryReader.ReadBytes((int)fileStream.Length);
                    using (Bitmap decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            InsuranceFrontImageView.SetImageBitmap(decodedByte);
                        });
                    }
                }
            }
            else
            {
                Task.Run(async () =>
                {
                    // The fetch fills InsuranceImageContent; when it is null nothing is written or
                    // shown.
                    await _viewmodel.GetPatientInsuranceImageFileContent(insuarnceImageName);
                    if (_viewmodel.InsuranceImageContent != null)
                    {
                        byte[] bytes = Convert.FromBase64String(_viewmodel.InsuranceImageContent);
                        // The bytes are cached under the same path, so the next preview for this
                        // name reads locally.
                        System.IO.File.WriteAllBytes(filePath, bytes);
                        // Activity may be null by now if the fragment was detached during the
                        // fetch, in which case the view is not updated.
                        Activity?.RunOnUiThread(() =>
                        {
                            using (Bitmap decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                            {
                                InsuranceFrontImageView.SetImageBitmap(decodedByte);
                            }
                        });
                    }
                });
            }
        }

        private void InsuranceFrontImageCaptureBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // When this returns false, nothing further happens on the tap.
                var result2 = _thisActivity.CheckVideoPermissions();
                if (result2)
                {
                    // The flag is set before the dialog opens so the parent's OnActivityResult
                    // routes the chosen image to this page.
                    _viewmodel.IsInsuranceFrontImage = true;
                    FragmentManager manager = base.FragmentManager;
                    InsuranceFrontImagePickerDialogFrgament newFragment = new InsuranceFrontImagePickerDialogFrgament(this, _patientInsuranceDetailFragment);
                    newFragment.Show(manager, "submit_tag");
                }
            }
            catch (Exception ex)
            {
                _viewmodel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Hides the placeholder and drops the name subscription; OnResume creates a fresh one.
            NoImageFoundText.Visibility = ViewStates.Gone;
            _patientInsuranceFrontImage?.Dispose();
        }
    }
}
