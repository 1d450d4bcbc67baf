/*
 * Lists filter names in a dialog with check marks, checks the ones already applied and passes each
 * tapped name to MainActivity. Applied filters are read from the extras of the shared
 * MainActivity.dataPage intent, and each extra's value is matched by its text against the filter
 * array. The user's roles decide which filters are listed.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Core.Utility;
using System.Linq;

namespace Dratador.Mobile.Droid.Views
{
    public class FiltersDialogFragment : Android.Support.V4.App.DialogFragment
    {
        ListView filterView;
        string[] filters;
        ArrayAdapter adapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FiltersDialogFragment, container, false);

            Dialog.SetTitle("Filters");
            filterView = view.FindViewById<ListView>(Resource.Id.filtersView);

            // Users holding role id 5 get only the date and provider filters; everyone else also
            // gets location, dictation status and patient.
            if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(5)).Count() > 0)
            {
                filters = new string[] { "Date", "Provider", "Clear Filters" };
            }
            else
            {
                filters = new string[] { "Date", "Provider", "Location", "Dictation Status", "Patient", "Clear Filters" };
            }

            // The SimpleListItemChecked rows together with multiple choice mode show one check
            // mark per row.
            adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItemChecked, filters);

            filterView.Adapter = adapter;
            filterView.ChoiceMode = ChoiceMode.Multiple;
            filterView.ItemClick += new System.EventHandler<AdapterView.ItemClickEventArgs>(filterView_ItemClick);
            filterView.LongClickable = false;
            // The extra's value, not its key, is searched for in the filter array to find the row
            // to check; for example, the value "Provider" checks row 1.
            if (MainActivity.dataPage.HasExtra("Date"))
            {
                filterView.SetItemChecked(System.Array.IndexOf(this.filters, MainActivity.dataPage.GetStringExtra("Date")), true);
            }
            if (MainActivity.dataPage.HasExtra("Provider"))
            {
                filterView.SetItemChecked(System.Array.IndexOf(this.filters, MainActivity.dataPage.GetStringExtra("Provider")), true);
            }
            if (MainActivity.dataPage.HasExtra("Location"))
            {
                filterView.SetItemChecked(System.Array.IndexOf(this.filters, MainActivity.dataPage.GetStringExtra("Location")), true);
            }
            if (MainActivity.dataPage.HasExtra("Patient"))
            {
                filterView.SetItemChecked(System.Array.IndexOf(this.filters, MainActivity.dataPage.GetStringExtra("Patient")), true);
            }
            if(MainActivity.dataPage.HasExtra("Dictation Status"))
            {
                filterView.SetItemChecked(System.Array.IndexOf(this.filters, MainActivity.dataPage.GetStringExtra("Dictation Status")), true);
            }
            return view;
        }

        /// <summary>
        /// The label of the tapped row, such as "Clear Filters", goes to
        /// MainActivity.FilterOptionSelected; this handler neither closes the dialog nor changes
        /// dataPage.
        /// </summary>
        void filterView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ((MainActivity)Activity).FilterOptionSelected(filters[e.Position]);
        }
    }
}
