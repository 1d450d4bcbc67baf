/*
 * Shows a dialog that lists the location names held in DataStore and filters them by the text
 * typed in a search box. Tapping a row looks up that location's id and passes it to the main
 * activity. If DataStore.Locations is null, the inflated layout comes back empty, with no adapter
 * or handlers attached. The cancel button clears the search text, and the keyboard is hidden on
 * cancel, when the search box loses focus and when the view is destroyed.
 */
using String = System.String;
using Task = System.Threading.Tasks.Task;

using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;
using Android.Support.V4.App;
using Android.OS;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Droid.Views
{
    class LocationDialogFragment : Android.Support.V4.App.DialogFragment
    {
        private EditText searchView;
        private Button cancel_btn;
        private ListView lvLocaitons;
        private string[] locations;
        private ArrayAdapter adapter;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.location_list, container, false);
            // Only when locations are loaded does the list get an adapter and do the search box
            // and cancel button get handlers; otherwise searchView stays null.
            if (DataStore.Locations != null)
            {
                //Building Location list
                locations = DataStore.Locations.LocationList.Select(s => s.LocationName).ToArray();

                lvLocaitons = view.FindViewById<ListView>(Resource.Id.lvLocaitons);
                // The adapter holds only the names, so a row carries no id, and the click handler
                // has to map the shown text back to a location.
                adapter = new ArrayAdapter(Context, Android.Resource.Layout.SimpleListItem1, locations);
                lvLocaitons.Adapter = adapter;
                // Multiple mode lets rows show a checked state, though a click still reports only
                // the one row tapped.
                lvLocaitons.ChoiceMode = ChoiceMode.Multiple;

                lvLocaitons.ItemClick += lvLocaitons_ItemClick;
                searchView = view.FindViewById<EditText>(Resource.Id.searchView);
                cancel_btn = view.FindViewById<Button>(Resource.Id.cancel_btn);
                searchView.TextChanged += SearchView_TextChanged;
                searchView.FocusChange += SearchView_FocusChange;
                cancel_btn.Click += Cancel_btn_Click;
            }
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // searchView is null when no locations were loaded, and then there is no keyboard to
            // hide.
            if (this.searchView != null)
            {
                var inputMethodManager = Context.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(searchView.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);

            }
        }

        private void SearchView_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(searchView.Text))
            {
                searchView.Text = string.Empty;
            }
            // hide virtual keyboard
            HideSoftInputWindow(searchView);
        }

        void HideSoftInputWindow(Object sender)
        {
            // The cast throws for anything but an EditText, so the check below only guards against
            // null.
            EditText editText = (EditText)sender;

            if (editText is EditText)
            {
                var inputMethodManager = Context.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(editText.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
            }
        }

        private void SearchView_TextChanged(object sender, TextChangedEventArgs e)
        {
            var filter = ((EditText)sender).Text;
            // ArrayAdapter filtering runs asynchronously and updates the list when done. It
            // matches shown names against the typed text.
            adapter.Filter.InvokeFilter(filter);
        }

        private void lvLocaitons_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Matches the tapped row by its text, not its position, because filtering shifts
            // positions. The comparison ignores case, the first match wins, and the variable holds
            // the location's id, not its name. With no match, FirstOrDefault returns the default
            // id.
            string locationName = Convert.ToString(DataStore.Locations.LocationList.Where(w => w.LocationName.ToLower().Equals(((TextView)e.View).Text.ToLower())).Select(s=>s.LocationId).FirstOrDefault());
            ((MainActivity)Activity).LocationFilterSelected(locationName);
        }
    }
}
