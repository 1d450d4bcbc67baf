/*
 * Holds the three views of an attachment row, looked up once when the row is inflated. The
 * adapters set ExtAttachmentFileName on each bind and attach their click handler to
 * ExtAttachmentItem, the row's root RelativeLayout.
 */
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Dratador.Mobile.Droid.Views
{
    class ExtrenalAttachmentItemViewHolder : RecyclerView.ViewHolder
    {
        public RelativeLayout ExtAttachmentItem { get; private set; }
        public TextView ExtAttachmentFileName { get; private set; }
        public ImageView ExtAttachmentFileViewBtn { get; private set; }

        public ExtrenalAttachmentItemViewHolder(View itemView) : base(itemView)
        {
            ExtAttachmentItem = itemView.FindViewById<RelativeLayout>(Resource.Id.ext_attachment_item);
            ExtAttachmentFileName = itemView.FindViewById<TextView>(Resource.Id.ext_attachment_listitemname);
            ExtAttachmentFileViewBtn = itemView.FindViewById<ImageView>(Resource.Id.ext_attachment_listitemview_btn);
        }
    }
}
