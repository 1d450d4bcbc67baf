/*
 * Shows a patient's dictation photos as a horizontal strip of thumbnails with one large image
 * above it; tapping a thumbnail swaps the large image. OnViewCreated parses the comma-separated
 * name list. For each name it either decodes the file from the manual dictation folder at once,
 * or, when the file is missing, fetches the attachment through the view model on a background
 * task, saves it into that folder and decodes it. Both paths feed DictationImageList, which builds
 * the thumbnail on the UI thread and puts the first photo to arrive into the large view. The
 * second constructor instead supplies a ScaleImageView, which the touch and gesture callbacks
 * zoom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using Android;
namespace Dratador.Mobile.Droid.Views
{    
    public class DictationPhotoViewerDialogFragment : DialogFragment, View.IOnTouchListener, GestureDetector.IOnGestureListener
    {        
        DictationFragment _dictationFragment;
        private LinearLayout DictationImageLinearLayout;
        private ImageView DictationPhoto;
        /// <summary>
        /// Holds the row most recently built by DictationImageList; each call replaces it.
        /// </summary>
        private LinearLayout SubLinearLayout;
        MainActivity _thisActivity;         
        /// <summary>
        /// Raw comma-separated photo names as passed to the constructor; OnViewCreated parses them
        /// into PhotoNameList.
        /// </summary>
        string _photoNameList;
        private DictationViewModel _dictationViewModel;
        /// <summary>
        /// Name of the first photo that reached DictationImageList; that photo is the one shown in
        /// the large image view.
        /// </summary>
        private string firstPhotoName;
        private List<string> PhotoNameList;       
        private Button DictationsPhotoHeader;
        /// <summary>
        /// Set only by the ScaleImageView constructor; the touch and gesture callbacks act on it.
        /// </summary>
        private readonly ScaleImageView m_ScaleImageView;

        public DictationPhotoViewerDialogFragment(DictationFragment _fragment, DictationViewModel dictationViewModel, string photoNameList)
        {
            _dictationFragment = _fragment;
            _dictationViewModel = dictationViewModel;
            _photoNameList = photoNameList;
        }

        /// <summary>
        /// The instance built here holds only the ScaleImageView; the fragment, the view model and
        /// the name list stay unset.
        /// </summary>
        public DictationPhotoViewerDialogFragment(ScaleImageView imageView)
        {
            m_ScaleImageView = imageView;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {           
            var view = inflater.Inflate(Resource.Layout.PictureListViewerDialog, container, false);
            return view;
        }     

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            SetStyle(StyleNormal, Resource.Style.DialogFragmentTheme);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;            
            DictationsPhotoHeader = view.FindViewById<Button>(Resource.Id.dictationphoto_viewerheader);            
            if (!string.IsNullOrEmpty(_dictationViewModel.PatientName))
            {
                DictationsPhotoHeader.Text = _dictationViewModel.PatientName;
            }                
            DictationImageLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.photo_viewer);
            DictationPhoto = view.FindViewById<ImageView>(Resource.Id.dictation_photo); 
            try
            {                
                // Duplicates are dropped, keeping first occurrences, and the order is then
                // reversed so later names show first. For example, "a.png,b.png,a.png" becomes
                // [a.png, b.png] and then [b.png, a.png]. A null list throws here, and the outer
                // catch posts the exception.
                PhotoNameList = _photoNameList.Split(',').ToList<string>().Distinct().ToList();
                if (PhotoNameList != null)
                {
                    PhotoNameList.Reverse();
                }
                #region Load Dictation Photo Properly
                // Cleared so that the first photo loaded in this pass becomes the large image.
                firstPhotoName = string.Empty;
                foreach (string _photoName in PhotoNameList)
                {                    
                    string FilePath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), _photoName);
                    if (File.Exists(FilePath))
                    {
                       
                        using (var fileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                        {                            
                            using (BinaryReader reader = new BinaryReader(fileStream))
                            {                                
                                // Empty files are skipped and get no thumbnail.
                                if (fileStream.Length > 0)
                                {
                                    byte[] image = null;
                                    try
                                    {
                                        image = reader.ReadBytes((int)fileStream.Length);
                                        // Local files are decoded synchronously, so they keep list
                                        // order among themselves.
                                        Bitmap decodedByte = BitmapFactory.DecodeByteArray(image, 0, image.Length);
                                        DictationImageList(decodedByte, _photoName);
                                    }
                                    catch (Exception ex)
                                    {
                                        _dictationViewModel.PostException(ex);
                                    }
                                }
                            }
                        }                            
                            
                    }
                    else
                    {
                        // Missing files are fetched in the background. These tasks finish in any
                        // order, so their thumbnails are appended, and may claim firstPhotoName,
                        // as each one completes rather than in list order.
                        Task.Run(async () =>
                        {
                            Core.Model.Attachment attachement = await _dictationViewModel.GetDicatationAttachment(_photoName);
                            // An attachment without a name or without content is ignored and gets
                            // no thumbnail.
                            if (attachement != null && !string.IsNullOrEmpty(attachement.Name) && !string.IsNullOrEmpty(attachement.Content))
                            {
                                byte[] image = null;
                                try
                                {                                
                                    string _folder = FileAccessHelper.GetManualDictationFolderPath();
                                    string _path = System.IO.Path.Combine(_folder, attachement.Name);
                                    // The attachment's own name decides where it is written, so
                                    // the path is checked to resolve inside the dictation folder
                                    // before anything is saved.
                                    if (IsWithinFolder(_folder, _path))
                                    {
                                        image = Convert.FromBase64String(attachement.Content);                                
                                        // Saving the decoded bytes means the next opening finds
                                        // the file locally and skips the download.
                                        File.WriteAllBytes(_path, image);                                
                                        Bitmap decodedByte = BitmapFactory.DecodeByteArray(image, 0, image.Length);
                                        DictationImageList(decodedByte, attachement.Name);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _dictationViewModel.PostException(ex);
                                }
                                finally
                                {
                                    if (image != null)
                                        image = null;
                                }
                            }
                        });

                        
                    }                    
                }
                #endregion
            }
            catch (Exception ex)
            {
                _dictationViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Resolves both paths to full form and tests, ordinally, whether the target lies under the
        /// folder. The folder gets a trailing separator first. With folder /data/dict, the name
        /// ../x.png resolves to /data/x.png and fails; /data/dictx/a.png also fails, because it
        /// does not start with /data/dict/. An empty folder is treated as the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                baseFull += System.IO.Path.DirectorySeparatorChar;
            }
            return System.IO.Path.GetFullPath(path).StartsWith(baseFull, StringComparison.Ordinal);
        }

        /// <summary>
        /// May be called from any thread. The first caller sets firstPhotoName; the row and its 250
        /// by 250 thumbnail are then built on the UI thread and appended to the strip. Clicking the
        /// thumbnail shows this photo's bitmap in the large view, and the photo that matches
        /// firstPhotoName is shown there straight away.
        /// </summary>
        private void DictationImageList( Bitmap decodedByte, string PhotoName)
        {
            try
            {
                if (string.IsNullOrEmpty(firstPhotoName))
                {
                    firstPhotoName = PhotoName;
                }
                _thisActivity.RunOnUiThread(() =>
                {
                    DictationImageLinearLayout.Visibility = ViewStates.Visible;
                    SubLinearLayout = new LinearLayout(_thisActivity);
                    SubLinearLayout.Orientation = Orientation.Horizontal;
                    RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                    layoutParams.SetMargins(10, 10, 10, 10);
                    SubLinearLayout.LayoutParameters = layoutParams;
                    SubLinearLayout.SetBackgroundColor(Color.ParseColor("#DCDCDC"));
                    using (var imagePhoto = new Android.Widget.ImageView(_thisActivity))
                    {
                        RelativeLayout.LayoutParams imageParams = new RelativeLayout.LayoutParams(250, 250);
                        imageParams.SetMargins(1, 1, 1, 1);
                        imagePhoto.LayoutParameters = imageParams;                    
                        imagePhoto.SetImageBitmap(decodedByte);
                        imagePhoto.Click -= (object externaldictationSender, EventArgs eArgs) =>
                        {
                            DictationPhotoView_Click(externaldictationSender, eArgs, decodedByte, PhotoName);
                        };

                        imagePhoto.Click += (object externaldictationSender, EventArgs eArgs) =>
                        {
                            DictationPhotoView_Click(externaldictationSender, eArgs, decodedByte, PhotoName);
                        };                    
                        SubLinearLayout.AddView(imagePhoto);                        
                        // This already runs on the UI thread, so the row is added and the large
                        // image set immediately.
                        _thisActivity.RunOnUiThread(() =>
                        {
                            DictationImageLinearLayout.AddView(SubLinearLayout);                            
                            if (firstPhotoName.Equals(PhotoName))
                            {
                                DictationPhoto.SetImageBitmap(decodedByte);
                            }
                        });

                    }
                });
            }
            catch(Exception ex)
            {
                _dictationViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Swaps the large image to the tapped thumbnail's bitmap; the sender and the event
        /// arguments are not used.
        /// </summary>
        private void DictationPhotoView_Click(object sender, EventArgs e, Bitmap decodedByte, string PhotoName)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {                    
                    DictationPhoto.SetImageBitmap(decodedByte);
                });
            }
            catch (Exception ex)
            {
                _dictationViewModel.PostException(ex);
            }          
        }

        public override void OnStart()
        {
            base.OnStart();            
        }
        /// <summary>
        /// Returning true from OnDown keeps the gesture detector delivering the rest of the
        /// gesture.
        /// </summary>
        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        /// <summary>
        /// A single tap zooms the ScaleImageView fully at the tap point and then calls Cutting on
        /// it.
        /// </summary>
        public bool OnSingleTapUp(MotionEvent e)
        {
            m_ScaleImageView.MaxZoomTo((int)(e.GetX()), (int)(e.GetY()));
            m_ScaleImageView.Cutting();
            return true;
        }
        /// <summary>
        /// Every touch event, not only a tap, zooms to the touch point, and returning true consumes
        /// the event.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {

            m_ScaleImageView.MaxZoomTo((int)(e.GetX()), (int)(e.GetY()));
            m_ScaleImageView.Cutting();
            return true;
        }
        /// <summary>
        /// Flings and scrolls are consumed without any action.
        /// </summary>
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

        /// <summary>
        /// Clears firstPhotoName and disposes each row's first child and then the row itself. The
        /// finally block forces a collection even if disposal throws. Exceptions here go only to
        /// the console, not to the view model.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            try
            {
                firstPhotoName = string.Empty;
                if (DictationImageLinearLayout != null && DictationImageLinearLayout.ChildCount > 0)
                {
                    for (int i = 0; i < DictationImageLinearLayout.ChildCount; i++)
                    {
                        LinearLayout linearLayout = DictationImageLinearLayout.GetChildAt(i) as LinearLayout;
                        if (linearLayout != null && linearLayout.ChildCount > 0)
                        {
                            var images = linearLayout.GetChildAt(0) as ImageView;
                            images.Dispose();
                        }
                        linearLayout.Dispose();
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
