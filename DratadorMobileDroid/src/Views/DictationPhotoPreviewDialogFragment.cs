/*
 * Shows one dictation photo in a modal dialog headed with the patient name, reading the photo by
 * file name from the manual dictation folder. The constructor supplies the file name and the view
 * model. OnViewCreated then locates the file, reads it whole, decodes it into a bitmap and places
 * it in the image view. Any failure is posted to the view model.
 */
using System;
using System.IO;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    public class DictationPhotoPreviewDialogFragment : Android.Support.V4.App.DialogFragment
    {  
        string _photoFileName;
        private ImageView DictationImageView;
        private Button DictationsPhotoHeader;       
        public DictationViewModel _dictationViewModel;
        public DictationPhotoPreviewDialogFragment(string photoname, DictationViewModel dictationViewModel)
        {
            _photoFileName = photoname;
            _dictationViewModel = dictationViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Neither a touch outside nor the back key closes this dialog, so it has to be
            // dismissed from code.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            var view = inflater.Inflate(Resource.Layout.PictureDictationDialog, container, false);
            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            SetStyle(StyleNormal, Resource.Style.DialogFragmentTheme);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {            
            DictationsPhotoHeader = view.FindViewById<Button>(Resource.Id.dictation_photo_header);            
            // A null or empty patient name leaves the header text from the layout in place.
            if (!string.IsNullOrEmpty(_dictationViewModel.PatientName))
            {
                DictationsPhotoHeader.Text = _dictationViewModel.PatientName;
            }
            DictationImageView = view.FindViewById<ImageView>(Resource.Id.dictation_photo_dialog);                     
            string FileDictationPath = System.IO.Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), _photoFileName);
            // A missing file is not an error: the dialog simply opens with an empty image view.
            if (File.Exists(FileDictationPath))
            {
                try
                {
                    using (var fileStream = new FileStream(FileDictationPath, FileMode.Open, FileAccess.Read))
                    {                        
                        using (BinaryReader reader = new BinaryReader(fileStream))
                        {
                            byte[] image;
                            // The whole file is read at once and decoded by BitmapFactory, which
                            // yields null for bytes it cannot decode.
                            image = reader.ReadBytes((int)fileStream.Length);
                            using (Bitmap decodedByte = BitmapFactory.DecodeByteArray(image, 0, image.Length))
                            {
                                // OnViewCreated already runs on the UI thread, so this action runs
                                // immediately, inside the using block.
                                Activity.RunOnUiThread(() =>
                                {                                    
                                    DictationImageView.SetImageBitmap(decodedByte);
                                });
                            }                 
                        }
                    }
                }
                catch (Exception ex)
                {
                    _dictationViewModel.PostException(ex);
                }                
            }
        }
        
        public override void OnStart()
        {
            base.OnStart();            
        } 

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Requests a full collection once the view is gone, so that memory held for the
            // decoded bitmap can be reclaimed.
            GC.Collect();
        }
    }
}
