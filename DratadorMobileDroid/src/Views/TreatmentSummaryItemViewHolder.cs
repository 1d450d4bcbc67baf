/*
 * Caches the four views of a treatment summary row when the holder is created. Row binding can
 * then reach the checkbox area, checkbox image, CPT header row and CPT name text without repeating
 * view lookups.
 */
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Dratador.Mobile.Droid.Views
{
    public class TreatmentSummaryItemViewHolder : RecyclerView.ViewHolder
    {
        public LinearLayout treatmentCheckboxLinear { get; private set; }
        public ImageView CheckboxTraetmentSummary { get; private set; }
        public TableRow CptCodeHeaderLayout { get; private set; }
        public TextView CptCodeNameText { get; private set; }
        /// <summary>
        /// FindViewById returns null for any id missing from the inflated layout, so a property can
        /// be null for layouts without that view.
        /// </summary>
        public TreatmentSummaryItemViewHolder(View itemView) : base(itemView)
        {
            treatmentCheckboxLinear = itemView.FindViewById<LinearLayout>(Resource.Id.treatmentCheckboxLinear);
            CptCodeHeaderLayout = itemView.FindViewById<TableRow>(Resource.Id.CptCodeHeaderLayout);
            CptCodeNameText = itemView.FindViewById<TextView>(Resource.Id.CptCodeName);
            CheckboxTraetmentSummary = itemView.FindViewById<ImageView>(Resource.Id.CheckboxTraetmentSummary);
        }
    }
}
