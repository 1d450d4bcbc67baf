/*
 * Lists claim status names from DataStore.BillingClaimStatus in a multi-choice list. On a tap it
 * sends the matching status Id, converted to a string, to MainActivity.ClaimsFilterSelected.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Linq;

using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Droid.Views
{
    class ClaimsStatusFIlterDialogFragment : Android.Support.V4.App.DialogFragment
    {
		ListView lvClaimsStatus;
		string[] claimsStatus;
		 ArrayAdapter adapter;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = inflater.Inflate(Resource.Layout.ClaimsStatusFilter_Layout, container, false);
			// When no statuses are loaded, the inflated layout is returned with no list wiring, so
			// nothing can be tapped.
			if (DataStore.BillingClaimStatus != null)
			{
				// claimsStatus keeps the same order as the list rows, which lets the click handler
				// turn a position back into a name.
				claimsStatus = DataStore.BillingClaimStatus.Select(s => s.Name).ToArray();
				lvClaimsStatus = v.FindViewById<ListView>(Resource.Id.lv_Status);
				adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItem1, claimsStatus);
				lvClaimsStatus.Adapter = adapter;
				lvClaimsStatus.ChoiceMode = Android.Widget.ChoiceMode.Multiple;
				lvClaimsStatus.ItemClick += lvClaimsStatus_ItemClick;
				TextView usernotfoundtxt = v.FindViewById<TextView>(Resource.Id.claimfiltertxt);
				usernotfoundtxt.Visibility = ViewStates.Visible;
}

			return v;
		}

		/// <summary>
		/// Maps the tapped name back to its Id; if two statuses share a name, the first one's Id is
		/// used.
		/// </summary>
		void lvClaimsStatus_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			(Activity as MainActivity).ClaimsFilterSelected(Convert.ToString(DataStore.BillingClaimStatus.
			 Where(w => w.Name.Equals(claimsStatus[e.Position])).Select(s => s.Id).FirstOrDefault()));
		}

	}
}
