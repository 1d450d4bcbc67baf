/*
 * Lists attachment file names already saved in the manual dictation folder and opens one when its
 * row is tapped. Binding puts each name into a recycled row and attaches a single click handler.
 * That handler finds the tapped row's position through the outer adapter's RecyclerView and reads
 * the file from disk. It then hands either a decoded bitmap or a base64 string to
 * ExternalAttachmentDocumentView, which picks a photo preview or a PDF dialog by extension.
 * Failure paths either show a centered "Document Not Available" toast or post the exception to the
 * view model, and they clear the shared Common.IsPdfDocumentLoaded flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
namespace Dratador.Mobile.Droid.Views
{
    public class ExtAttachmentLocalSavedPerticularItemAdapter : RecyclerView.Adapter
    {
        Context mContext;
        /// <summary>
        /// Row data: each entry is a bare file name, resolved later against the manual dictation
        /// folder, so the list order defines adapter positions.
        /// </summary>
        List<string> _externalAttachmentItemNames;
        ExternalAttachmentViewModel viewModel = null;
        /// <summary>
        /// Outer adapter whose mRecyclerView is used to turn a clicked row view back into a
        /// position in _externalAttachmentItemNames.
        /// </summary>
        ExternalAttachmentFragment.ExternalAttachmentCustomAdapter _externalAttachmentCustomAdapter;

        public ExtAttachmentLocalSavedPerticularItemAdapter(Context context, ExternalAttachmentViewModel _viewModel, List<string> externalAttachmentItemNames, ExternalAttachmentFragment.ExternalAttachmentCustomAdapter externalAttachmentCustomAdapter)
        {
            mContext = context;
            this._externalAttachmentItemNames = externalAttachmentItemNames;
            viewModel = _viewModel;
            _externalAttachmentCustomAdapter = externalAttachmentCustomAdapter;
        }

        public override int ItemCount
        {
            get
            {
                return _externalAttachmentItemNames.Count;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflates with attachToRoot false because RecyclerView attaches the row itself.
            View extAttachmentRVItem = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ext_attachment_recyclerview_item, parent, false);
            return new ExtrenalAttachmentItemViewHolder(extAttachmentRVItem);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                ExtrenalAttachmentItemViewHolder viewHolder = holder as ExtrenalAttachmentItemViewHolder;
                viewHolder.ExtAttachmentFileName.Text = _externalAttachmentItemNames[position];
                // Removing before adding keeps exactly one subscription when a recycled holder is
                // bound again; removing a handler that is not attached does nothing.
                viewHolder.ExtAttachmentItem.Click -= ExtAttachmentLocalFileItemBtn_Click;
                viewHolder.ExtAttachmentItem.Click += ExtAttachmentLocalFileItemBtn_Click;
            }
            catch (Exception ex)
            {
                viewModel.PostException(ex);
            }

        }

        private void ExtAttachmentLocalFileItemBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // GetChildAdapterPosition returns -1 when the sender is not a child of that
                // RecyclerView, and indexing the list with -1 throws into the outer catch.
                int itemPosition = _externalAttachmentCustomAdapter.mRecyclerView.GetChildAdapterPosition((View)sender);
                var extAttachmentFileName = _externalAttachmentItemNames[itemPosition];
                if (!string.IsNullOrEmpty(extAttachmentFileName))
                {
                    var externalDictationFile = Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), extAttachmentFileName);
                    if (File.Exists(externalDictationFile))
                    {
                        using (var stream = new FileStream(externalDictationFile, FileMode.Open, FileAccess.Read))
                        {
                            using (BinaryReader br = new BinaryReader(stream))
                            {
                                if (stream.Length > 0)
                                {
                                    byte[] binData = null;                                    
                                    try
                                    {
                                        // The whole file is read in one call; the long length is
                                        // narrowed to Int32 because ReadBytes takes an int count.
                                        binData = br.ReadBytes((Int32)stream.Length);
                                        // The extension is upper-cased before the ImageExtensions
                                        // lookup, so photo.jpg is looked up as .JPG.
                                        var fileExtension = Path.GetExtension(extAttachmentFileName.ToUpper());
                                        if (viewModel.ImageExtensions.Contains(fileExtension))
                                        {
                                            // DecodeByteArray returns null for bytes it cannot
                                            // decode; ExternalAttachmentDocumentView then receives
                                            // null and null and shows the not-available toast.
                                            Bitmap DecodedByte = BitmapFactory.DecodeByteArray(binData, 0, binData.Length);
                                            ExternalAttachmentDocumentView(extAttachmentFileName, DecodedByte, null);

                                        }
                                        else
                                        {
                                            // Files that are not images are passed on as base64
                                            // text, which the PDF dialog receives as its content.
                                            string base64String = Convert.ToBase64String(binData);
                                            ExternalAttachmentDocumentView(extAttachmentFileName, null, base64String);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        viewModel.PostException(ex);
                                    }
                                }
                                else
                                {
                                    DocumentNotFoundMessage();
                                }
                            }
                        }
                    }
                    else
                    {
                        DocumentNotFoundMessage();
                    }
                }
                else
                {
                    DocumentNotFoundMessage();
                }
            }
            catch(Exception ex)
            {
                Common.IsPdfDocumentLoaded = false;
                viewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Chooses the viewer by extension. The bitmap is only checked for null, and the photo
        /// preview is built from the file name alone. Image extensions open
        /// ExternalDictationPhotoPreviewDialogFragment, and .pdf in any case opens PdfFragment. Any
        /// other extension shows nothing, but the flag is still cleared. mContext must be an
        /// AppCompatActivity for the fragment manager cast.
        /// </summary>
        private void ExternalAttachmentDocumentView(string FileName, Bitmap DecodedByte, string Content)
        {
            try
            {
                if (!string.IsNullOrEmpty(FileName))
                {
                    if (DecodedByte != null || !string.IsNullOrEmpty(Content))
                    {
                        var fileExtension = Path.GetExtension(FileName.ToUpper());
                        if (viewModel.ImageExtensions.Contains(fileExtension))
                        {
                            var fragmentManager = ((AppCompatActivity)this.mContext).SupportFragmentManager;
                            var dialogFragment = new ExternalDictationPhotoPreviewDialogFragment(FileName);
                            dialogFragment.Show(fragmentManager, "ExternalDictationPhotoPreviewDialogFragment");
                        }
                        else if (Path.GetExtension(FileName.ToLower()).Equals(".pdf"))
                        {
                            var fragmentManager = ((AppCompatActivity)this.mContext).SupportFragmentManager;
                            var dialogFragment = new PdfFragment(FileName, Content);
                            dialogFragment.Show(fragmentManager, "fragmentManager");

                        }
                        Common.IsPdfDocumentLoaded = false;
                    }
                    else
                    {
                        DocumentNotFoundMessage();
                    }
                }
                else
                {
                    DocumentNotFoundMessage();
                }
            }
            catch(Exception ex)
            {
                Common.IsPdfDocumentLoaded = false;
                viewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Posts the toast to the UI thread so it can be called from any thread. The flag is
        /// cleared inside the posted action, so it is cleared only once that action runs.
        /// </summary>
        void DocumentNotFoundMessage()
        {
            try
            {
                ((Activity)mContext).RunOnUiThread(() =>
                {
                    Common.IsPdfDocumentLoaded = false;
                    Toast toast = Toast.MakeText((Activity)mContext, "Document Not Available", ToastLength.Short);
                    toast.SetGravity(GravityFlags.Center, 0, 0);
                    toast.Show();
                    return;
                });
            }
            catch (Exception ex)
            {
                Common.IsPdfDocumentLoaded = false;
                viewModel.PostException(ex);
            }
        }
    }
}
