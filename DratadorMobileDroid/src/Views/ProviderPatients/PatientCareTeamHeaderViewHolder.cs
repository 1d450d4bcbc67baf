/*
 * Caches the single header TextView of a section-header row, so the care team adapter can set its
 * title when it binds the row.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;


namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    internal class PatientCareTeamHeaderViewHolder : RecyclerView.ViewHolder
    {
        public TextView PatientListHeader { get; private set; }

        public PatientCareTeamHeaderViewHolder(View itemView) : base(itemView)
        {
            PatientListHeader = itemView.FindViewById<TextView>(Resource.Id.headerTextView);
        }
    }
}
