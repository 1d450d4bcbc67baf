/*
 * Lists the claims filter categories as checkable rows and checks those already recorded as extras
 * on MainActivity.dataPage. The label of any tapped row goes to
 * MainActivity.ClaimsFilterOptionSelected. Row positions map straight onto the filters array, so
 * both click handling and restored checks index into it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    public class ClaimsFiltersDialogFragment : Android.Support.V4.App.DialogFragment
    {
		/// <summary>
		/// The order fixes row positions, which the click handler and the restore code depend on.
		/// Every label except the last also serves as the extra key that the restore code checks.
		/// </summary>
		private string[] filters = { "Date", "Provider", "Location", "Claims Status", "Patient", "Clear Filters" };
		ListView claimsfilterView;
		ArrayAdapter adapter;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.ClaimsFilters_Layout, container, false);
			// Dialog exists only when the fragment is shown as a dialog, so this call requires
			// that.
			Dialog.SetTitle("Filters");

			claimsfilterView = v.FindViewById<ListView>(Resource.Id.filter_list_view);
			adapter=new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItemChecked, filters);
			claimsfilterView.Adapter = adapter;
			claimsfilterView.LongClickable = false;
			claimsfilterView.ChoiceMode = Android.Widget.ChoiceMode.Multiple;
			claimsfilterView.ItemClick+=ClaimsfilterView_ItemClick;
			if (MainActivity.dataPage.HasExtra("Date"))
			{
				// The extra's value, not its key, is looked up in filters; a value that is not one
				// of the labels gives index -1.
				claimsfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Date")), true);
			}
			if (MainActivity.dataPage.HasExtra("Provider"))
			{
				claimsfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Provider")), true);
			}
			if (MainActivity.dataPage.HasExtra("Location"))
			{
				claimsfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Location")), true);
			}
			if (MainActivity.dataPage.HasExtra("Patient"))
			{
				claimsfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Patient")), true);
			}
			if (MainActivity.dataPage.HasExtra("Claims Status"))
			{
				claimsfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Claims Status")), true);
			}

			return v;
		}

		/// <summary>
		/// Passes the label rather than the position, so the host receives, for example, "Provider"
		/// for row 1 and "Clear Filters" for row 5.
		/// </summary>
		void ClaimsfilterView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			(Activity as MainActivity).ClaimsFilterOptionSelected(filters[e.Position]);
		}
	}
}
