/*
 * Binds provider-patient appointment records to RecyclerView rows. For each row it sets the text
 * fields and loads the provider photo, falling back to a logo. It also formats the date and shows
 * a marker when the appointment is today. The view holder looks up each row's views once when the
 * row is inflated. SetItems swaps the list reference without notifying, so the caller must call
 * NotifyDataSetChanged. Binding exceptions are passed to the view model's PostException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Work;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.ProviderPatients.PatientsAppointments
{
    public class UpcomingListAdapter : RecyclerView.Adapter
    {
        PatientUpcomingAppointmentFragment _patientUpcomingAppointmentFragment;
        List<ProviderPatientAppointment> _providerPatientUpcomingAppointmentList;
        ProviderPatientAppointmentViewModel _providerPatientAppointmentViewModel;
        public UpcomingListAdapter(PatientUpcomingAppointmentFragment patientUpcomingAppointmentFragment, List<ProviderPatientAppointment> providerPatientUpcomingAppointmentList)
        {
            _patientUpcomingAppointmentFragment = patientUpcomingAppointmentFragment;
            // Taken from the fragment's public field, which must already be set when the adapter
            // is built.
            _providerPatientAppointmentViewModel = patientUpcomingAppointmentFragment._providerPatientAppointmentViewModel;
            _providerPatientUpcomingAppointmentList = providerPatientUpcomingAppointmentList;
        }

        public override int ItemCount
        {
            // A null list counts as zero rows; otherwise the count comes from an array copy of the
            // list.
            get { return _providerPatientUpcomingAppointmentList != null ? _providerPatientUpcomingAppointmentList.ToArray().Length : 0; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with attachToRoot false because RecyclerView adds the row to the parent
            // itself.
            var viewInfo = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listview_item_upcomingappointments, parent, false);
            UpcomingListItemViewHolder viewHolder = new UpcomingListItemViewHolder(viewInfo);
            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // If the holder is another type, viewHolder is null and the exception is caught
                // and posted below.
                var viewHolder = holder as UpcomingListItemViewHolder;
                var appointmentInfo = _providerPatientUpcomingAppointmentList[position];
                viewHolder.UpcomingAppointmentType.Text = appointmentInfo.AppointmentType;
                viewHolder.UpcomingParticularAppointmentTime.Text = appointmentInfo.AppointmentTime;
                viewHolder.UpcomingProviderName.Text = appointmentInfo.ProviderName;
                viewHolder.UpcomingAppointmentLocation.Text = appointmentInfo.LocationName;

                // The photo value is trimmed first, so a whitespace-only string takes the logo
                // branch.
                if (!string.IsNullOrEmpty(appointmentInfo.ProviderPhoto?.Trim()))
                {
                    string img = appointmentInfo.ProviderPhoto.Trim();
                    // Clears any logo background left on this recycled holder by an earlier row
                    // without a photo.
                    viewHolder.UpcomingMemberProfileImage.SetBackgroundResource(0);
                    // The photo loads asynchronously, with up to 3 retries 200 ms apart, and is
                    // downsampled to 300 by 300. Placeholder images cover both loading and
                    // failure.
                    ImageService.Instance.LoadUrl(img)
                               .LoadingPlaceholder("https://i.stack.imgur.com/l60Hf.png", ImageSource.Url)
                               .ErrorPlaceholder("https://i.stack.imgur.com/l60Hf.png", ImageSource.Url)
                               .Retry(3, 200)
                               .DownSample(width: 300, height: 300)
                               .Into(viewHolder.UpcomingMemberProfileImage); /*load async image*/
                }
                else
                {
                    viewHolder.UpcomingMemberProfileImage.SetImageBitmap(null); /*first release image bound to ImageView element*/
                    viewHolder.UpcomingMemberProfileImage.SetBackgroundResource(Resource.Drawable.dratador_raw_logo);
                }
                // The date is formatted as abbreviated month and two-digit day. For example, the
                // fifth of March gives "Mar 05", with month names from the current culture.
                if (appointmentInfo.AppointmentDate != null)
                {
                    viewHolder.UpcomingAppointmentDate.Text = appointmentInfo.AppointmentDate != null ? appointmentInfo.AppointmentDate?.ToString("MMM dd") : null;
                }
                else
                {
                    viewHolder.UpcomingAppointmentDate.Text = string.Empty;
                }
                // Only the calendar dates are compared, so an appointment at 18:30 today shows the
                // marker at any time of day. The else branch matters because holders are recycled
                // and could otherwise keep the marker from an earlier row.
                if (appointmentInfo.AppointmentDate != null && DateTime.Now.Date == appointmentInfo.AppointmentDate.Value.Date)
                {
                    viewHolder.UpcomingIfTodayDate.Visibility = ViewStates.Visible;
                }
                else
                {
                    viewHolder.UpcomingIfTodayDate.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                _providerPatientAppointmentViewModel.PostException(ex);
            }

        }

        /// <summary>
        /// A null argument is ignored, so the adapter keeps its previous list.
        /// </summary>
        public void SetItems(List<ProviderPatientAppointment> providerPatientUpcomingAppointmentList)
        {
            if (providerPatientUpcomingAppointmentList != null)
            {
                _providerPatientUpcomingAppointmentList = providerPatientUpcomingAppointmentList;
            }
        }
    }

    /// <summary>
    /// Caches the views of one appointment row so binding avoids repeated lookups.
    /// </summary>
    class UpcomingListItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView UpcomingAppointmentDate { get; private set; }
        public TextView UpcomingIfTodayDate { get; private set; }
        public TextView UpcomingNumberOfVisits { get; private set; }
        public TextView UpcomingAppointmentType { get; private set; }
        public TextView UpcomingProviderName { get; private set; }
        public TextView UpcomingParticularAppointmentTime { get; private set; }
        public TextView UpcomingAppointmentLocation { get; private set; }
        public LinearLayout UpcomingCallLinearLayout { get; private set; }
        public Refractored.Controls.CircleImageView UpcomingMemberProfileImage { get; private set; }


        /// <summary>
        /// Each property is null if the inflated layout lacks the matching id. A null used during
        /// binding throws inside OnBindViewHolder's try block.
        /// </summary>
        public UpcomingListItemViewHolder(View itemView) : base(itemView)
        {
            UpcomingMemberProfileImage = itemView.FindViewById<Refractored.Controls.CircleImageView>(Resource.Id.UpcomingMemberProfileImage);
            UpcomingIfTodayDate = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingIfTodayDate);
            UpcomingAppointmentDate = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingAppointmentDate);

            UpcomingNumberOfVisits = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingNumberOfVisits);

            UpcomingAppointmentType = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingAppointmentType);
            UpcomingProviderName = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingProviderName);

            UpcomingParticularAppointmentTime = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingParticularAppointmentTime);
            UpcomingAppointmentLocation = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.UpcomingAppointmentLocation);
            UpcomingCallLinearLayout = itemView.FindViewById<Android.Widget.LinearLayout>(Resource.Id.UpcomingCallLinearLayout);

        }
    }
}
