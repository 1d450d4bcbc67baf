/*
 * Holds the single button each body-part row shows; AssessmentBodyPartsCustomAdapter sets its text
 * and style and attaches the click that selects the row.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Android.Widget;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    internal class AssessmentBodyPartsViewHolder : RecyclerView.ViewHolder
    {
        public Button BodyPartNameButton { get; private set; }
        public AssessmentBodyPartsViewHolder(View itemView) : base(itemView)
        {
            BodyPartNameButton = itemView.FindViewById<Button>(Resource.Id.AssessmentBodyPart);
        }
    }
}
