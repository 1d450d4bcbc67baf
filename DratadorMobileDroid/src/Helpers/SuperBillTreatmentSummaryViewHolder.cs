using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Dratador.Mobile.Droid.Helpers
{
    /// <summary>
    /// One row of the superbill's treatment summary: a group header button or a checkable code with its price.
    /// </summary>
    public class SuperBillTreatmentSummaryViewHolder : RecyclerView.ViewHolder
    {
        public Button setStateButton { get; private set; }
        public CheckedTextView displayName { get; private set; }
        public TextView cptPrice { get; private set; }
        public System.EventHandler DisplayNameClick { get; set; }

        public SuperBillTreatmentSummaryViewHolder(View itemView) : base(itemView)
        {
            setStateButton = itemView.FindViewById<Button>(Resource.Id.setStateButton);
            displayName = itemView.FindViewById<CheckedTextView>(Resource.Id.displayName);
            cptPrice = itemView.FindViewById<TextView>(Resource.Id.cptPrice);
        }
    }
}
