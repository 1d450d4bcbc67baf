/*
 * Shows the back image of an insurance card, keyed by the view model's InsuranceBackImageName and
 * cached as a file under FileAccessHelper.GetInsuranceCardImage(). The view model and the parent
 * detail fragment are handed in through the constructor. While the fragment is resumed, a weak
 * subscription to InsuranceBackImageName re-runs BindInsuranceBackImage. That method reads the
 * cached file, or downloads base64 content through the view model, writes it to the cache and
 * displays it. Capture opens a picker dialog after a permission check. Removal asks for
 * confirmation, calls the view model, then deletes the cached file and clears the view.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.WeakSubscription;
using Fragment = Android.Support.V4.App.Fragment;

using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Android.Content;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientInsuranceBackImageFrgament")]
    public class PatientInsuranceBackImageFrgament : MvxFragment
    {
		#region Private members
		/// <summary>
		/// This view model is shared with the detail fragment; it is not resolved for this fragment
		/// by MvvmCross.
		/// </summary>
		PatientInsuranceDetailViewModel _viewmodel;
        private ImageView InsuranceBackImageView;
        private TextView NoImageFoundText;
        /// <summary>
        /// Holds the token from WeakSubscribe. It is created in OnResume and disposed in OnPause,
        /// so name changes are handled only while the fragment is resumed.
        /// </summary>
        private IDisposable _patientInsuranceBackImage;
        private ImageView InsuranceBackImageCaptureBtn;
        private MainActivity _thisActivity;
		private PatientInsuranceDetailFragment _patientInsuranceDetailFragment;
		#endregion

		#region Constructor
		/// <summary>
		/// Both references are kept for later use: the view model for display and removal, and the
		/// detail fragment to pass on to the picker dialog.
		/// </summary>
		public PatientInsuranceBackImageFrgament(PatientInsuranceDetailFragment patientInsuranceDetailFragment, PatientInsuranceDetailViewModel viewmodel)
        {
            _viewmodel = viewmodel;
			_patientInsuranceDetailFragment = patientInsuranceDetailFragment;
		}
		#endregion

		#region Override Method
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.PatientInsuranceBackImageFrgament, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("Insurance Detail");
            // Stores the activity's external cache directories in the public pictureSaveFolderPath
            // field.
            pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();
            InsuranceBackImageView = view.FindViewById<ImageView>(Resource.Id.InsuranceBackImageView);
            NoImageFoundText = view.FindViewById<TextView>(Resource.Id.NoImageFoundText);
            InsuranceBackImageCaptureBtn = view.FindViewById<ImageView>(Resource.Id.InsuranceBackImageCaptureBtn);
            var captureImageBtn = view.FindViewById<RelativeLayout>(Resource.Id.InsuranceBackImageCaptureLayout);
            // Both the surrounding layout and the image itself open the capture dialog. Removing
            // each handler before adding it prevents duplicate subscriptions.
            captureImageBtn.Click -= InsuranceBackImageCaptureBtn_Click;
            captureImageBtn.Click += InsuranceBackImageCaptureBtn_Click;
            InsuranceBackImageCaptureBtn.Click -= InsuranceBackImageCaptureBtn_Click;
            InsuranceBackImageCaptureBtn.Click += InsuranceBackImageCaptureBtn_Click;
            var RemoveInsuranceBackImg = view.FindViewById<Button>(Resource.Id.RemoveInsuranceBackImgBtn);
            RemoveInsuranceBackImg.Click -= RemoveInsuranceBackImage_Click;
            RemoveInsuranceBackImg.Click += RemoveInsuranceBackImage_Click;
        }

        private void RemoveInsuranceBackImage_Click(object sender, EventArgs e) {
            // A hidden NoImageFoundText is taken to mean that an image is present. Otherwise the
            // user is asked, by toast, to capture one first.
            if (NoImageFoundText.Visibility == ViewStates.Gone) {
                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                var alert = builder.Create();
                alert.SetTitle("Info");
                alert.SetCancelable(false);
                alert.SetCanceledOnTouchOutside(false);
                alert.SetMessage("Do you want to remove the insuarnce back image.");
                alert.SetIcon(Resource.Drawable.alert);
                alert.SetButton("OK", (c, ev) => {
                    Task.Run(async () => {
                        try {
                            // The cached file is deleted only if RemoveInsuranceImage(2) completes
                            // without throwing. A failure is reported through PostException.
                            await _viewmodel.RemoveInsuranceImage(2);
                            RemoveInsuarnceBackImageFromLocal();
                        } catch (Exception ex) {
                            _viewmodel.PostException(ex);
                        }
                    });
                    alert.Dismiss();
                });
                alert.SetButton2("CANCEL", (c, ev) => { alert.Dismiss(); });
                alert.Show();

            } else {
                Toast.MakeText(_thisActivity, "Please capture insurance image.", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Deletes the cached file named by InsuranceBackImageName, if it exists. It then clears
        /// the image and shows the no-image text on the UI thread, because this method is called
        /// from a background task.
        /// </summary>
        private void RemoveInsuarnceBackImageFromLocal() {
            var libraryPath = FileAccessHelper.GetInsuranceCardImage();
            var _fileName = Path.Combine(libraryPath, _viewmodel.InsuranceBackImageName);
            if (File.Exists(_fileName)) {
                File.Delete(_fileName);
            }
            _thisActivity.RunOnUiThread(() => {
                InsuranceBackImageView.SetImageBitmap(null);
                NoImageFoundText.Visibility = ViewStates.Visible;
            });
        }

        private void InsuranceBackImageCaptureBtn_Click(object sender, EventArgs e)
        {
            try {
                // The picker dialog opens only when CheckVideoPermissions returns true.
                // IsInsuranceFrontImage is set to false first, so BindingImageBackView will apply
                // the next bitmap.
                if (_thisActivity.CheckVideoPermissions()) {
					_viewmodel.IsInsuranceFrontImage = false;
                    var fManager = FragmentManager;

					InsuranceBackImagePickerDialogFrgament newFragment = new InsuranceBackImagePickerDialogFrgament(this, _patientInsuranceDetailFragment);
                    newFragment.Show(fManager, "submit_tag");
                }
            }
            catch(Exception ex)
            {
                _viewmodel.PostException(ex);
            }
        }

        public void BindingImageBackView(Android.Graphics.Bitmap bitmap)
        {
            // Bitmaps arriving while the front image is the active side are ignored.
            if (!_viewmodel.IsInsuranceFrontImage) {
                _thisActivity.RunOnUiThread(() => {
                    InsuranceBackImageView.SetImageBitmap(bitmap);
                });
            }
        }

		#region Private Methods
		public Java.IO.File[] pictureSaveFolderPath;

		public override void OnResume()
		{
			base.OnResume();
			try {
				// The subscription is created and the image is bound right away, so the image
				// shows even if the name did not change while the fragment was paused.
				_patientInsuranceBackImage = _viewmodel.WeakSubscribe(() => _viewmodel.InsuranceBackImageName, ImageChanged);
				BindInsuranceBackImage();
			} catch (Exception e) {
				_viewmodel.PostException(e);
			}
		}

		public override void OnPause()
		{
			// The subscription is disposed and cleared before base.OnPause, so no name change is
			// handled while the fragment is paused.
			_patientInsuranceBackImage?.Dispose();
			_patientInsuranceBackImage = null;
			base.OnPause();
		}

		private void ImageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs) {
            BindInsuranceBackImage();
        }

        private void BindInsuranceBackImage() {
            // A null or empty name shows the no-image text instead of loading anything.
            if (!string.IsNullOrEmpty(_viewmodel.InsuranceBackImageName)) {
                InsurancImagePreview(_viewmodel.InsuranceBackImageName);
                NoImageFoundText.Visibility = ViewStates.Gone;
            } else {
                NoImageFoundText.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Uses the cache first. If the file exists, all of its bytes are read, decoded and shown.
        /// If it does not, the image is fetched through the view model on a background task.
        /// </summary>
        private void InsurancImagePreview(string insuarnceImageName) {
            var libraryPath = FileAccessHelper.GetInsuranceCardImage();
            var _fileName = Path.Combine(libraryPath, insuarnceImageName);
            if (File.Exists(_fileName)) {
                using (var stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read)) {
                    using (BinaryReader br = new BinaryReader(stream)) {
                        // The whole file is read in one call, sized by casting the stream length
                        // to int.
                        byte[] sdText = br.ReadBytes((int)stream.Length);
                        using (Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(sdText, 0, sdText.Length)) {
                            Activity.RunOnUiThread(() => {
                                InsuranceBackImageView.SetImageBitmap(bitmap);
                            });
                        }
                    }
                }
            } else {
                // The downloaded base64 content is decoded and written to the same cache path, so
                // the next call finds the file locally. The bytes are then decoded again on the UI
                // thread for display.
                Task preFrontImageTask = Task.Run(async () => {
                    try {
                        await _viewmodel.GetPatientInsuranceImageFileContent(insuarnceImageName);
                        // Null content writes and shows nothing. NoImageFoundText stays hidden,
                        // because BindInsuranceBackImage hides it right after this method returns.
                        if (_viewmodel.InsuranceImageContent != null) {
                            var bytes = System.Convert.FromBase64String(_viewmodel.InsuranceImageContent);
                            File.WriteAllBytes(_fileName, bytes);
                            // Activity?. skips the UI update when the fragment has no activity,
                            // but the file is still written to the cache.
                            Activity?.RunOnUiThread(() => {
                                using (Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length)) {
                                    InsuranceBackImageView.SetImageBitmap(bitmap);
                                }
                            });
                        }
                    } catch (Exception ex) {
                        _viewmodel.PostException(ex);
                    }
                });
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // The no-image text is hidden again when the view is torn down.
            NoImageFoundText.Visibility = ViewStates.Gone;
        }
        #endregion
        #endregion
    }
}
