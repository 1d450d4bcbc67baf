/*
 * Shows one stored manual-dictation photo in a dialog that cannot be cancelled. The photo is
 * looked up by name in the manual dictation folder, read fully into memory, decoded into a bitmap
 * and set on the image view; if the file is absent, the view stays empty. The fragment also
 * implements touch and gesture callbacks that zoom a ScaleImageView. Only the second constructor
 * sets that view, and only the first sets the file name.
 */
using System;
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Java.Nio;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    public class ExternalDictationPhotoPreviewDialogFragment : Android.Support.V4.App.DialogFragment, View.IOnTouchListener, GestureDetector.IOnGestureListener
    {
        private string _photoFileName;
        private ImageView EDImageView;

        //Scale ImageView
        private readonly ScaleImageView m_ScaleImageView;

        public ExternalDictationPhotoPreviewDialogFragment(string photoname)
        {
            _photoFileName = photoname;
        }

        public ExternalDictationPhotoPreviewDialogFragment(ScaleImageView imageView)
        {
            this.m_ScaleImageView = imageView;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Neither an outside tap nor the back key dismisses this dialog, so it closes only
            // when it is dismissed explicitly.
            this.Dialog.SetCanceledOnTouchOutside(false);
            this.Dialog.SetCancelable(false);
            View ExternaldictationPhotoPreviewView = inflater.Inflate(Resource.Layout.EDPhotoPreviewDialogFragment, container, false);

            return ExternaldictationPhotoPreviewView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            EDImageView = view.FindViewById<ImageView>(Resource.Id.EDphotoImageView);
            string photoFilePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), _photoFileName);
            if (System.IO.File.Exists(photoFilePath))
            {
                // The stream is closed when the BinaryReader that wraps it is disposed.
                FileStream fs = new FileStream(photoFilePath, FileMode.Open, FileAccess.Read);
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // The whole file is read into one array, and the cast limits the size to the
                    // int range.
                    byte[] bytes = br.ReadBytes((Int32)fs.Length);
                    using (var decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            EDImageView.SetImageBitmap(decodedByte);
                        });
                    }
                }
            }
        }
        #region Private events

        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            // A single tap zooms the scale view to its maximum at the tap point and then calls
            // Cutting on it.
            m_ScaleImageView.MaxZoomTo((int)e.GetX(), (int)e.GetY());
            m_ScaleImageView.Cutting();
            return true;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Every touch event, not only a tap, triggers the same maximum zoom, and returning
            // true consumes the event.
            m_ScaleImageView.MaxZoomTo((int)e.GetX(), (int)e.GetY());
            m_ScaleImageView.Cutting();
            return true;
        }


        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {

        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        #endregion

        /// <summary>
        /// Once the view is gone, this forces a collection, waits for pending finalizers and then
        /// resets the shared IsPdfDocumentLoaded flag in Common.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Common.IsPdfDocumentLoaded = false;
        }
    }
}
