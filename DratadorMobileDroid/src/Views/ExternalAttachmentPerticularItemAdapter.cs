/*
 * Lists attachments for a dictation and opens a tapped one, reading it from the manual dictation
 * folder or downloading it first when no local copy exists. Common.IsPdfDocumentLoaded works as a
 * busy flag: the click handler sets it and ignores further taps until a viewer is shown or a
 * failure path clears it. A download runs on a background task through the view model. Its base64
 * content is written into the dictation folder only after IsInsideFolder confirms the returned
 * name stays inside that folder. Both the local and the downloaded path end in
 * ExternalAttachmentDocumentView, which picks the photo preview or the PDF dialog by extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    public class ExternalAttachmentPerticularItemAdapter : RecyclerView.Adapter
    {
        Context mContext;
        /// <summary>
        /// Attachment objects whose Name is both the row label and the file name looked up in the
        /// dictation folder.
        /// </summary>
        List<Attachment> _externalAttachmentItemNames;
        ExternalAttachmentViewModel viewModel = null;
        ExternalAttachmentFragment.ExternalAttachmentCustomAdapter _externalAttachmentCustomAdapter;

        public ExternalAttachmentPerticularItemAdapter(Context context, ExternalAttachmentViewModel _viewModel, List<Attachment> externalAttachmentItemNames,ExternalAttachmentFragment.ExternalAttachmentCustomAdapter externalAttachmentCustomAdapter)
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
            View extAttachmentRVItem = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ext_attachment_recyclerview_item, parent, false);
            return new ExtrenalAttachmentItemViewHolder(extAttachmentRVItem);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                ExtrenalAttachmentItemViewHolder viewHolder = holder as ExtrenalAttachmentItemViewHolder;
                viewHolder.ExtAttachmentFileName.Text = _externalAttachmentItemNames[position].Name;
                // Unsubscribing first stops a recycled holder from gaining a second handler each
                // time it is rebound.
                viewHolder.ExtAttachmentItem.Click -= ExtAttachmentItem_Click;
                viewHolder.ExtAttachmentItem.Click += ExtAttachmentItem_Click;
            }
            catch (Exception ex)
            {
                viewModel.PostException(ex);
            }
            
        }

        void ExtAttachmentItem_Click(object objSender, EventArgs eArgs)
        {
            Attachment extContentInfo;
            try
            {
                // Taps are ignored while the flag is true. Each path that follows must clear it,
                // or later taps do nothing.
                if (!Common.IsPdfDocumentLoaded)
                {
                    Common.IsPdfDocumentLoaded = true;
                    // A row view that is not found yields -1, the list index throws, and the outer
                    // catch clears the flag.
                    int itemPosition = _externalAttachmentCustomAdapter.mRecyclerView.GetChildAdapterPosition((View)objSender);                    
                    extContentInfo = _externalAttachmentItemNames[itemPosition];
                    var fileName = Path.Combine(FileAccessHelper.GetManualDictationFolderPath(), extContentInfo.Name);
                    if (File.Exists(fileName))
                    {
                        using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                        {
                            using (BinaryReader br = new BinaryReader(stream))
                            {
                                if (stream.Length > 0)
                                {
                                    byte[] binData = null;
                                    try
                                    {
                                        // Reads the entire file at once; the length is cast to
                                        // Int32 because ReadBytes takes an int.
                                        binData = br.ReadBytes((Int32)stream.Length);
                                        var fileExtension = Path.GetExtension(extContentInfo.Name.ToUpper());
                                        if (viewModel.ImageExtensions.Contains(fileExtension))
                                        {
                                            Bitmap DecodedByte = BitmapFactory.DecodeByteArray(binData, 0, binData.Length);
                                            ExternalAttachmentDocumentView(extContentInfo.Name, DecodedByte, null);
                                        }
                                        else
                                        {
                                            string base64String = Convert.ToBase64String(binData);
                                            ExternalAttachmentDocumentView(extContentInfo.Name, null, base64String);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Common.IsPdfDocumentLoaded = false;
                                        viewModel.PostException(ex);
                                    }
                                }
                                else
                                {
                                    // An empty local file is treated like a missing one; the toast
                                    // action also clears the flag.
                                    DocumentNotFoundMessage();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The download is not awaited, so the outer catch does not see failures
                        // raised inside this task. Only the inner try covers decoding, writing and
                        // display.
                        Task.Run(async () =>
                        {
                        Attachment extensionDocument = await viewModel.GetExternalAttachmentDocument(extContentInfo.Name);
                            if (extensionDocument != null && extensionDocument.Header != null)
                            {
                                // Only status 200 counts as success. Any other status clears the
                                // flag and shows the toast.
                                if (extensionDocument.Header.StatusCode.Equals(200))
                                {
                                    if (!string.IsNullOrEmpty(extensionDocument.Name) && !string.IsNullOrEmpty(extensionDocument.Content))
                                    {
                                        byte[] binData = null;
                                        try
                                        {
                                        var dictationFolder = FileAccessHelper.GetManualDictationFolderPath();
                                        var externalDictationFile = Path.Combine(dictationFolder, extensionDocument.Name);
                                            // The name comes from the downloaded document. If it
                                            // is rooted or contains "..", Path.Combine can point
                                            // outside the folder, so the write is skipped. For
                                            // example, "../x.pdf" resolves one level above the
                                            // folder and is refused.
                                            if (!IsInsideFolder(dictationFolder, externalDictationFile))
                                            {
                                                Common.IsPdfDocumentLoaded = false;
                                                DocumentNotFoundMessage();
                                                return;
                                            }
                                            binData = Convert.FromBase64String(extensionDocument.Content);
                                            // Saving the decoded bytes means the next tap on this
                                            // row finds the file and takes the local path.
                                            File.WriteAllBytes(externalDictationFile, binData);
                                            var fileExtension = Path.GetExtension(extensionDocument.Name.ToUpper());
                                            if (viewModel.ImageExtensions.Contains(fileExtension))
                                            {
                                                Bitmap DecodedByte = BitmapFactory.DecodeByteArray(binData, 0, binData.Length);
                                                ExternalAttachmentDocumentView(extensionDocument.Name, DecodedByte, null);
                                            }
                                            else
                                            {
                                                // The content is already base64, so it is passed on
                                                // unchanged instead of being re-encoded from
                                                // binData.
                                                ExternalAttachmentDocumentView(extensionDocument.Name, null, extensionDocument.Content);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Common.IsPdfDocumentLoaded = false;
                                            viewModel.PostException(ex);
                                        }
                                        finally
                                        {
                                            if (binData != null)
                                            {
                                                binData = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An empty name or empty content leaves nothing to save;
                                        // the toast action clears the flag.
                                        DocumentNotFoundMessage();
                                    }
                                }
                                else
                                {
                                    Common.IsPdfDocumentLoaded = false;
                                    DocumentNotFoundMessage();                                    
                                }
                            }
                            else
                            {
                                Common.IsPdfDocumentLoaded = false;
                                DocumentNotFoundMessage();                                
                            }
                        });
                    }
                }
            }
            catch(Exception ex)
            {
                Common.IsPdfDocumentLoaded = false;
                viewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Normalises both paths and checks that the file lies under the folder. The folder gets
        /// exactly one trailing separator, so /data/dict matches /data/dict/a.pdf but not
        /// /data/dictOther/a.pdf. An empty folder means the current directory. The comparison is
        /// ordinal, so it is case-sensitive.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(baseFull, StringComparison.Ordinal);
        }

        private void ExternalAttachmentDocumentView(string FileName, Bitmap DecodedByte, string Content)
        {
            try
            {
                if (!string.IsNullOrEmpty(FileName))
                {
                    if (DecodedByte != null || !string.IsNullOrEmpty(Content))
                    {
                        // The extension is upper-cased once and reused for both checks, so the PDF
                        // test below compares against .PDF.
                        var fileExtension = Path.GetExtension(FileName.ToUpper());
                        if (viewModel.ImageExtensions.Contains(fileExtension))
                        {
                            var fragmentManager = ((AppCompatActivity)this.mContext).SupportFragmentManager;
                            var dialogFragment = new ExternalDictationPhotoPreviewDialogFragment(FileName);
                            dialogFragment.Show(fragmentManager, "ExternalDictationPhotoPreviewDialogFragment");
                        }
                        else if (fileExtension.Equals(".PDF"))
                        {
                            var fragmentManager = ((AppCompatActivity)this.mContext).SupportFragmentManager;
                            var dialogFragment = new PdfFragment(FileName, Content);
                            dialogFragment.Show(fragmentManager, "fragmentManager");
                        }
                        // The flag is cleared once the dialog is shown, or when the extension
                        // matches neither viewer and nothing opens.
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
            catch (Exception ex)
            {
                Common.IsPdfDocumentLoaded = false;
                viewModel.PostException(ex);
            }
        }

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
            catch(Exception ex)
            {
                Common.IsPdfDocumentLoaded = false;
                viewModel.PostException(ex);
            }
        }
    }
}
