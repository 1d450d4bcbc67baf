/*
 * Caches the views of one care team member row, resolved once by resource id in the constructor: a
 * circular profile image, the name, specialty and visit count text, and the row's layout.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Refractored.Controls;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    internal class PatientCareTeamItemViewHolder : RecyclerView.ViewHolder
    {
        public CircleImageView PatientCareMemberProfileImage { get; private set; }
        public TextView CareTeamMemberName { get; private set; }
        /// <summary>
        /// Unlike the name and the image, these three properties have public setters, so code
        /// outside the holder can replace the cached views.
        /// </summary>
        public TextView CareTeamMemberSpecality { get; set; }
        public TextView CareTeamMemberVisitCount { get; set; }
        public RelativeLayout PatientCareTeamMemberLayout { get; set; }

        public PatientCareTeamItemViewHolder(View itemView)
            : base(itemView)
        {
            PatientCareMemberProfileImage = itemView.FindViewById<CircleImageView>(Resource.Id.PatientCareTeamMemberImg);
            CareTeamMemberName = itemView.FindViewById<TextView>(Resource.Id.CareTeamMemberNameTextView);
            CareTeamMemberSpecality = itemView.FindViewById<TextView>(Resource.Id.CareTeamMemberSpecialityTextView);
            CareTeamMemberVisitCount = itemView.FindViewById<TextView>(Resource.Id.CareTeamMemberVisitCountTextView);
            PatientCareTeamMemberLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.patient_Care_Team_Member_layout);
        }
    }
}
