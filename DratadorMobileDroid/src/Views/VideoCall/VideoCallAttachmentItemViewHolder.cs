/*
 * Holds one attachment row's views in a RecyclerView list; each view is looked up once when the
 * holder is built, so binding code can fill them without searching the row again.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Support.V7.Widget;

namespace Dratador.Mobile.Droid.Views.VideoCall
{
    public class VideoCallAttachmentItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView CreatedDate { get; private set; }
        public TextView AppointmentDate { get; private set; }
        public TextView ProviderName { get; private set; }
        public TextView Description { get; private set; }
        public ImageView ViewDocumentButton { get; private set; }
        /// <summary>
        /// A settable handler; the constructor does not attach it to ViewDocumentButton, so any
        /// wiring happens elsewhere.
        /// </summary>
        public EventHandler ViewDocumentClick { get; set; }

        public VideoCallAttachmentItemViewHolder(View itemView) : base(itemView)
        {
            // Locate and cache view references:
            CreatedDate = itemView.FindViewById<TextView>(Resource.Id.videoCallAttachmentCreatedDateText);
            // Each lookup returns null if the row layout lacks that id.
            AppointmentDate = itemView.FindViewById<TextView>(Resource.Id.videoCallAttachmentAppointmentDateText);
            ProviderName = itemView.FindViewById<TextView>(Resource.Id.videoCallAttachmentProviderNameText);
            Description = itemView.FindViewById<TextView>(Resource.Id.videoCallAttachmentDescriptionText);
            ViewDocumentButton = itemView.FindViewById<ImageView>(Resource.Id.videoCallAttachmentViewImageButton);
        }
    }
}
