/*
 * Shows the past-appointment filter names in a multi-choice list dialog and pre-checks the entries
 * stored as extras on the activity's shared dataPage intent. The name of each clicked entry is
 * passed to the activity, which applies it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    public class PastAppointmentsFiltersDialogFragment : Android.Support.V4.App.DialogFragment
    {
        private ListView pastappointmentfilterView;
        ArrayAdapter adapter;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.claimsfilter_dialog, container, false);

            Dialog.SetTitle("Filters");

            pastappointmentfilterView = view.FindViewById<ListView>(Resource.Id.claimsfilterView);
            adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItemChecked, filters);
            pastappointmentfilterView.Adapter = adapter;

            pastappointmentfilterView.ChoiceMode = ChoiceMode.Multiple;

            pastappointmentfilterView.ItemClick += claimsfilterView_ItemClick;
            pastappointmentfilterView.LongClickable = false;

            // Each extra's value is looked up in filters to find the row to check, so a stored
            // value must match a filter name exactly.
            if (MainActivity.dataPage.HasExtra("Date"))
                pastappointmentfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Date")), true);

            if (MainActivity.dataPage.HasExtra("Provider"))
                pastappointmentfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Provider")), true);

            if (MainActivity.dataPage.HasExtra("Appointment Types"))
                pastappointmentfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Appointment Types")), true);

            if (MainActivity.dataPage.HasExtra("Clear Filters"))
                pastappointmentfilterView.SetItemChecked(Array.IndexOf(filters, MainActivity.dataPage.GetStringExtra("Clear Filters")), true);

            return view;
        }

        private void claimsfilterView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The row position indexes filters directly, so the array order must match the
            // adapter's rows.
            var selectedFilter = filters[e.Position];

            ((MainActivity)Activity).PatientPastAppointmentsFilterOptionSelected(selectedFilter);
        }

        /// <summary>
        /// Feeds the adapter in this order: position 0 is "Date" and position 3 is "Clear Filters".
        /// </summary>
        string[] filters = new string[] { "Date", "Providers", "Appointment Types", "Clear Filters" };
    }
}
