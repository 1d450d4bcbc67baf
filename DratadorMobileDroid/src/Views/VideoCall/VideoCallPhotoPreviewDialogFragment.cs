/*
 * Shows a photo saved in the video-call document folder inside a dialog that cannot be cancelled,
 * and zooms a ScaleImageView on touch. The file name goes into the fragment arguments as well as a
 * field, so the view setup can still find it when the fragment is rebuilt through the
 * parameterless constructor. When the view is ready, the file is read fully into memory, decoded
 * to a bitmap and set on the image view from the UI thread. Touch and single-tap handlers zoom the
 * ScaleImageView passed to its own constructor to the touch point and then call Cutting. The other
 * gesture callbacks do nothing beyond consuming the event.
 */
using Android.Views;
using System.IO;
using Android.Widget;
using Android.Graphics;
using Android.OS;
using System;
using Android.Util;
using Dratador.Mobile.Droid.Utility;
using Xamarin.Essentials;
using Android.Views.Animations;
using static Android.Views.View;
using static Android.Runtime.JNIEnv;
using static Java.Util.Logging.Logger;
using Float = System.Single;
using AUri = Android.Net.Uri;
using Android.Support.V4.App;
using Android.Content;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    public class VideoCallPhotoPreviewDialogFragment : DialogFragment, View.IOnTouchListener, Android.Views.GestureDetector.IOnGestureListener
    {
        private string _photoFileName;
        ImageView EDImageView;
        readonly ScaleImageView m_ScaleImageView;

        public VideoCallPhotoPreviewDialogFragment() : base()
        {
        }

        /// <summary>
        /// Storing the name under "photoname" in Arguments keeps it available after the system
        /// recreates the fragment.
        /// </summary>
        public VideoCallPhotoPreviewDialogFragment(string photoname) : base()
        {
            _photoFileName = photoname;
            var args = new Bundle();
            args.PutString("photoname", photoname);
            Arguments = args;
        }

        public VideoCallPhotoPreviewDialogFragment(ScaleImageView imageView)
        {
            m_ScaleImageView = imageView;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With both flags off, the back button and outside taps do not close the dialog, so
            // only code can dismiss it.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            var view = inflater.Inflate(2131034207, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            EDImageView = view.FindViewById<ImageView>(2131624589);

            // The field wins when the constructor set it. After recreation the field is null, so
            // the name comes from the Bundle. With neither, the view stays empty.
            _photoFileName = _photoFileName ?? Arguments?.GetString("photoname");
            if (_photoFileName == null)
                return;

            var filePath = System.IO.Path.Combine(FileAccessHelper.GetVideoCallDocumentFolderPath(), _photoFileName);

            // A missing file leaves the image view blank without an error.
            if (File.Exists(filePath))
            {
                var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using (var memoryStream = new BinaryReader(fs))
                {
                    // The file length is cast to int and read in a single call, so the whole image
                    // is held in memory before decoding.
                    byte[] imageBytes = memoryStream.ReadBytes((int)fs.Length);
                    using (var decodedByte = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length))
                        Activity.RunOnUiThread(() => EDImageView.SetImageBitmap(decodedByte));
                }
            }
        }

        public bool OnDown(MotionEvent e)
        {
            // Returning true from OnDown makes a GestureDetector deliver the later events of the
            // same gesture.
            return true;
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            m_ScaleImageView.MaxZoomTo((int)e.GetX(), (int)e.GetY());
            m_ScaleImageView.Cutting();
            return true;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // This runs for every touch event, moves included, and returning true consumes each
            // one.
            m_ScaleImageView.MaxZoomTo((int)e.GetX(), (int)e.GetY());
            m_ScaleImageView.Cutting();
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, Float velocityX, Float velocityY)
        {
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, Float distanceX, Float distanceY)
        {
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // A full collection runs and pending finalizers finish before the shared Common flag
            // is reset.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            Common.IsPdfDocumentLoaded = false;
        }
    }
}
