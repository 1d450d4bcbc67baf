/*
 * Shows every photo attached to a manual dictation as a row of thumbnails together with one
 * enlarged image, in a dialog set to full width. The names come from the dictation's
 * comma-separated PhotoNameList. Each file found in the manual dictation folder is decoded at
 * once, and each missing one is fetched through the view model on a background task, saved into
 * that folder and then shown. All thumbnails go through ManualDictationImageList, which makes the
 * first photo it receives the enlarged one; tapping any thumbnail swaps the enlarged image.
 * OnDestroyView disposes the thumbnail views it built and forces a collection.
 */
using Dictation = Dratador.Mobile.Core.Model.DB.Dictation;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Nio;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    public class ExternalDictationPhotoViewerDialogFragment : Android.Support.V4.App.DialogFragment, View.IOnTouchListener, GestureDetector.IOnGestureListener
    {

        private ExternalDictationFragment _externalDictationFragment;
        private LinearLayout manualDictationImageLinearLayout;
        private ImageView manualDictationPhoto;
        private LinearLayout SubLinearLayout;
        /// <summary>
        /// Host activity, used to create views and to post work back to the UI thread from the
        /// download tasks.
        /// </summary>
        MainActivity _thisActivity;
        private Dictation _manualDictationItem;
        ExternalDictationViewModel _externalDictationViewModel;
        /// <summary>
        /// Name of the photo shown enlarged. It stays empty until the first thumbnail is added.
        /// </summary>
        private string firstPhotoName;

        //Scale ImageView
        private readonly ScaleImageView m_ScaleImageView;

        public ExternalDictationPhotoViewerDialogFragment(ExternalDictationFragment _fragment, ExternalDictationViewModel externalDictationViewModel, Dictation ManualDictationItem)
        {
            _externalDictationFragment = _fragment;
            _manualDictationItem = ManualDictationItem;
            _externalDictationViewModel = externalDictationViewModel;
        }
        /// <summary>
        /// This constructor leaves the dictation, the view model and the owning fragment
        /// unassigned.
        /// </summary>
        public ExternalDictationPhotoViewerDialogFragment(ScaleImageView imageView)
        {
            this.m_ScaleImageView = imageView;
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View ExternaldictationPhotoViewView = inflater.Inflate(Resource.Layout.ExternalDictationPhotoViewerDialogFragment, container, false);

            return ExternaldictationPhotoViewView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Manual Dictation");

            _thisActivity = (Activity as MainActivity);

            //External dictation Pic Thumbnail using linear layout
            manualDictationImageLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.manualdictationLinearLayout);
            manualDictationPhoto = view.FindViewById<ImageView>(Resource.Id.EDphotoImageView);

            // Reset so that the first photo of this view, not one from an earlier view, becomes
            // the enlarged image.
            firstPhotoName = string.Empty;
            // Example: "a.png,b.png" gives two names. An empty list gives one empty name, whose
            // combined path is the folder itself; File.Exists returns false for a directory, so
            // that name takes the download branch.
            string[] arrayPhotoName = _manualDictationItem.PhotoNameList.Split(',');
            for (int i = 0; i < arrayPhotoName.Length; i++)
            {
                string _photoName = arrayPhotoName[i];
                string photoFilePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), _photoName);
                if (System.IO.File.Exists(photoFilePath))
                {
                    using (FileStream fs = new FileStream(photoFilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader br = new BinaryReader(fs))
                        {
                            // Zero-length files are skipped and get no thumbnail.
                            if (fs.Length > 0)
                            {
                                byte[] bytes = br.ReadBytes((Int32)fs.Length);
                                // The bitmap is not disposed here because the thumbnail, the
                                // enlarged view and the click handler keep using it.
                                Bitmap decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                                ManualDictationImageList(decodedByte, _photoName);
                            }
                        }
                    }
                }
                else
                {
                    // Missing files are fetched without blocking the UI thread. Each task runs on
                    // its own, so downloaded photos can appear in any order and after the local
                    // ones.
                    Task.Run(async () =>
                    {
                        var response = await _externalDictationViewModel.GetDicatationAttachment(_photoName);
                        // Nothing is saved or shown unless the response carries both a name and
                        // content.
                        if (response != null && !string.IsNullOrEmpty(response.Name) && !string.IsNullOrEmpty(response.Content))
                        {
                            byte[] decodedString = null;
                            try
                            {
                                string manualDictationFolderPath = FileAccessHelper.GetManualDictationFolderPath();
                                // The file is saved under the name from the response, not the name
                                // that was requested.
                                string pdfFilePath = System.IO.Path.Combine(manualDictationFolderPath, response.Name);
                                // The returned name must resolve inside the folder. A name such as
                                // "../x.png" resolves outside it, and the attachment is then
                                // neither saved nor shown.
                                if (!IsInsideFolder(manualDictationFolderPath, pdfFilePath))
                                {
                                    return;
                                }
                                // The content arrives as Base64. The decoded bytes are written to
                                // disk and then decoded again as a bitmap for display.
                                decodedString = Convert.FromBase64String(response.Content);
                                System.IO.File.WriteAllBytes(pdfFilePath, decodedString);

                                var decodedByte = BitmapFactory.DecodeByteArray(decodedString, 0, decodedString.Length);
                               
                                _thisActivity.RunOnUiThread(() =>
                                {
                                    ManualDictationImageList(decodedByte, response.Name);                                    
                                });
                            }
                            catch (Exception ex)
                            {
                                // A failure in decoding, writing or path handling goes to the view
                                // model's exception reporting, and that photo is skipped.
                                _externalDictationViewModel.PostException(ex);
                            }
                            finally
                            {
                                if (decodedString != null)
                                    decodedString = null;
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Returns whether filePath resolves within folderPath. Both paths are made absolute and
        /// the folder gets a trailing separator, so with folder "/data/md" the path
        /// "/data/md/a.png" passes, while "/data/md2/a.png" and "/data/md/../a.png" fail. An empty
        /// folder path means the current directory, and the comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private static bool IsInsideFolder(string folderPath, string filePath)
        {
            string fullFolder = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? Directory.GetCurrentDirectory() : folderPath);
            if (!fullFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                fullFolder += System.IO.Path.DirectorySeparatorChar;
            }
            return System.IO.Path.GetFullPath(filePath).StartsWith(fullFolder, StringComparison.Ordinal);
        }

        /// <summary>
        /// Adds one thumbnail for the bitmap and also shows it enlarged if it is the first photo
        /// received. It is called both from the UI thread and from background tasks, so every view
        /// change is posted to the UI thread.
        /// </summary>
        private void ManualDictationImageList(Bitmap decodedByte, string PhotoName)
        {
            // The name is checked and recorded before anything is posted, so the first caller
            // becomes the enlarged photo.
            if (string.IsNullOrEmpty(firstPhotoName))
            {
                firstPhotoName = PhotoName;
            }
            _thisActivity.RunOnUiThread(() =>
            {
                manualDictationImageLinearLayout.Visibility = ViewStates.Visible;
                // Each photo gets its own grey horizontal container with 10-pixel margins; the
                // field holds only the most recent one.
                SubLinearLayout = new LinearLayout(_thisActivity);
                SubLinearLayout.Orientation = Android.Widget.Orientation.Horizontal;
                RelativeLayout.LayoutParams layoutparamssublinear = new RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                layoutparamssublinear.SetMargins(10, 10, 10, 10);

                SubLinearLayout.LayoutParameters = layoutparamssublinear;
                SubLinearLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor("#DCDCDC"));
                using (var imgManualDictationPhoto = new ImageView(_thisActivity))
                {
                    // Thumbnails are a fixed 250 by 250 pixels with a 1-pixel margin, so the grey
                    // container shows around each image as a border.
                    RelativeLayout.LayoutParams layoutparams = new RelativeLayout.LayoutParams(250, 250);
                    layoutparams.SetMargins(1, 1, 1, 1);


                    imgManualDictationPhoto.LayoutParameters = layoutparams;
                    imgManualDictationPhoto.SetImageBitmap(decodedByte);
                    imgManualDictationPhoto.Click -= (externaldictationSender, eArgs) => ManualDicPhoto_Click(externaldictationSender, eArgs, decodedByte, PhotoName);
                    // The handler captures this photo's bitmap, so tapping the thumbnail shows
                    // that photo in the enlarged view.
                    imgManualDictationPhoto.Click += (externaldictationSender, eArgs) => ManualDicPhoto_Click(externaldictationSender, eArgs, decodedByte, PhotoName);
                    SubLinearLayout.AddView(imgManualDictationPhoto);
                    _thisActivity.RunOnUiThread(() =>
                    {
                        manualDictationImageLinearLayout.AddView(SubLinearLayout);
                        // When photos load, only the one recorded in firstPhotoName is set as the
                        // enlarged image.
                        if (firstPhotoName.Equals(PhotoName))
                        {
                            manualDictationPhoto.SetImageBitmap(decodedByte);
                        }
                    });
                }
            });
        }

        private void ManualDicPhoto_Click(object sender, EventArgs e, Bitmap decodedByte, string PhotoName)
        {
            _thisActivity.RunOnUiThread(() =>
            {
                manualDictationPhoto.SetImageBitmap(decodedByte);
            });
        }

        /// <summary>
        /// Runs after the dialog exists, so its window can be made as wide as its parent and as
        /// tall as its content.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            Android.App.Dialog dialog = Dialog;
            if (dialog != null)
            {
                var width = LinearLayout.LayoutParams.MatchParent;
                var height = LinearLayout.LayoutParams.WrapContent;
                dialog.Window.SetLayout(width, height);
            }
        }

        #region Private events

        public bool OnDown(MotionEvent e)
        {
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
        /// Disposes the managed wrappers of each thumbnail container and of its first child. Any
        /// failure is only logged, and a collection is forced either way.
        /// </summary>
        public override void OnDestroyView()
        {

            base.OnDestroyView();
            try
            {
                
                // Cleared so that a later creation of the view starts with no first photo.
                firstPhotoName = string.Empty;
                if (manualDictationImageLinearLayout != null && manualDictationImageLinearLayout.ChildCount > 0)
                {
                    for (int i = 0; i < manualDictationImageLinearLayout.ChildCount; i++)
                    {
                        LinearLayout subLinearLayout = manualDictationImageLinearLayout.GetChildAt(i) as LinearLayout;
                        if (subLinearLayout != null && subLinearLayout.ChildCount > 0)
                        {
                            subLinearLayout.GetChildAt(0).Dispose();
                        }
                        subLinearLayout.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
