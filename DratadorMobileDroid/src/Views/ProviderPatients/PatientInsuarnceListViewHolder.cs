/*
 * Caches the claim number, carrier and plan TextViews of one insurance row, for the insurance list
 * adapter to fill.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;


namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    internal class PatientInsuarnceListViewHolder : RecyclerView.ViewHolder
    {
        public TextView ClaimNumberText { get; private set; }
        public TextView InsuarnceCarrierHeaderText { get; private set; }
        public TextView InsurancePlanText { get; private set; }
        /// <summary>
        /// Each view is found once by resource id in the row passed in; a missing id leaves its
        /// property null.
        /// </summary>
        public PatientInsuarnceListViewHolder(View itemView) : base(itemView)
        {
            ClaimNumberText = itemView.FindViewById<TextView>(Resource.Id.InsurenceClaimItemNumberText);
            InsuarnceCarrierHeaderText = itemView.FindViewById<TextView>(Resource.Id.InsuranceCarrierItemText);
            InsurancePlanText = itemView.FindViewById<TextView>(Resource.Id.InsurancePlanItemText);
        }
    }
}
