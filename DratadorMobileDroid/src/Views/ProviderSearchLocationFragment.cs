/*
 * Lets the user search practice locations by name and pick one to continue to appointment
 * scheduling. Pressing Done, Search or Go on the search field writes its text into the view
 * model's PatientLocationNameSearchString; the keyboard is hidden after any editor action and when
 * the field loses focus. OnResume subscribes once to the view model's Locations, and every change
 * rebuilds the list adapter over the new LocationList. The nested adapter renders name, address,
 * rounded distance and city/state/zip per row. A tap stores the chosen location's name and ids and
 * in-person flags, then asks the view model to navigate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Support.V7.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.ProviderSearchLocationFragment")]
    public class ProviderSearchLocationFragment : MvxFragment<ProviderSearchLocationViewModel>
    {

        #region Variable declarations
        ListView ProviderLocationsListView;
        /// <summary>
        /// Handle of the weak subscription to Locations; null means not yet subscribed, which
        /// OnResume checks.
        /// </summary>
        IDisposable _locationlist;
        /// <summary>
        /// Current location rows; null until the first Locations update, which the adapter treats
        /// as zero rows.
        /// </summary>
        List<Dratador.Mobile.Core.Model.Location> locationlist;
        bool isDataLoaded;
        ProviderLocationListAdapter _mAdapter;
        TextView ProviderLocationName;
        public MainActivity _thisActivity;
        private EditText LocationSearchTextString;
        #endregion

        #region Life-cycle methods
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_provider_searchlocation, null);
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {

            

            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = this.Activity as MainActivity;
            _thisActivity.SetCustomTitle("Location");
            ProviderLocationsListView = view.FindViewById<ListView>(Resource.Id.provider_locaiton_listview);
            _thisActivity.epiosde_filter.Visibility = Android.Views.ViewStates.Visible;
            LocationSearchTextString = view.FindViewById<EditText>(Resource.Id.ProviderSearchLocationName);
            // Removing each handler before adding it keeps exactly one subscription per event if
            // this method runs again for the same field.
            this.LocationSearchTextString.FocusChange -= LocationSearchTextString_FocusChange;
            this.LocationSearchTextString.FocusChange += this.LocationSearchTextString_FocusChange;
            this.LocationSearchTextString.EditorAction -= LocationSearchTextString_EditorAction;
            this.LocationSearchTextString.EditorAction += this.LocationSearchTextString_EditorAction;
        }

        private void HideSoftInputWindow(object sender)
        {
            // The cast throws if sender is not an EditText, so the null check only covers a null
            // sender.
            EditText s = (EditText)sender;
            if (s != null)
            {
                var inputManager = (InputMethodManager)this.Activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(s.WindowToken, 0);
            }
        }

        private void LocationSearchTextString_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        private void LocationSearchTextString_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Starts unhandled, so actions other than Done, Search or Go keep their default
            // behaviour.
            e.Handled = false;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done
                    || e.ActionId == Android.Views.InputMethods.ImeAction.Search
                    || e.ActionId == Android.Views.InputMethods.ImeAction.Go)
            {
                // Sends the typed text to the view model; no search happens here on keystrokes,
                // only on these three actions.
                ViewModel.PatientLocationNameSearchString = ((EditText)sender).Text;
                e.Handled = true;
            }
            // Called for every editor action, not only the three that submit the search.
            HideSoftInputWindow(LocationSearchTextString);
        }
        public override void OnResume()
        {
            base.OnResume();
            if (this._locationlist == null)
                this._locationlist = ViewProviderList();
            // May run with a null locationlist, giving an empty list until the first update
            // arrives.
            BindProvidersLocationListView();
        }

        /// <summary>
        /// Builds a new adapter over locationlist on every call; exceptions go to the view model's
        /// PostException.
        /// </summary>
        public void BindProvidersLocationListView()
        {
            try
            {
                _mAdapter = new ProviderLocationListAdapter(locationlist, this, this.ViewModel, this.Activity);
                ProviderLocationsListView.Adapter = _mAdapter;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _thisActivity.epiosde_filter.Visibility = Android.Views.ViewStates.Gone;
            // Sets the shared Common.IsBackStackEventSelected flag to true whenever this view is
            // destroyed.
            Common.IsBackStackEventSelected = true;
        }
        #endregion

        #region Private methods
        private IDisposable ViewProviderList()
        {
            return this.ViewModel.WeakSubscribe(() => ViewModel.Locations, (sender, eventArgs) =>
            {
                // Unlike the provider list, an empty LocationList is still bound, so a search with
                // no results clears the rows.
                if (ViewModel.Locations != null)
                {
                    locationlist = ViewModel.Locations.LocationList;
                    // Each update replaces the adapter instead of updating the existing one.
                    BindProvidersLocationListView();
                }
            });
        }
        #endregion
        public class ProviderLocationListAdapter : BaseAdapter
        {
            List<Dratador.Mobile.Core.Model.Location> _providerLocatonList;
            ProviderSearchLocationFragment _providerSearchLocationFragment;
            ProviderSearchLocationViewModel _viewModel;
            Context _context;

            public Dratador.Mobile.Core.Model.Location currentLocation = null;

            private readonly LayoutInflater inflater;
            public TextView ProviderLocationName;
            public TextView ProviderLocationAddress;
            public TextView ProviderLocationDistance;
            public TextView ProviderLocationCityZip;
            RelativeLayout ProviderLocationRelativeLayoutClick;

            public ProviderLocationListAdapter(List<Dratador.Mobile.Core.Model.Location> providerLocatonList, ProviderSearchLocationFragment providerSearchLocationFragment, ProviderSearchLocationViewModel viewModel, Context context)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _providerLocatonList = providerLocatonList;
                _providerSearchLocationFragment = providerSearchLocationFragment;
                _viewModel = viewModel;
                _context = context;
            }

            public override int Count
            {
                get
                {
                    // A null list counts as 0 rows.
                    return _providerLocatonList != null ? System.Convert.ToInt32(_providerLocatonList.Count()) : 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
            {
                // Copies the list to an array for the row's location; the text fields below index
                // the list directly with the same position.
                currentLocation = _providerLocatonList.ToArray()[position];
                convertView = inflater.Inflate(Resource.Layout.design_provider_location_list_choices, null);
                ProviderLocationRelativeLayoutClick = convertView.FindViewById<RelativeLayout>(Resource.Id.provider_list_click_event);
                ProviderLocationName = convertView.FindViewById<TextView>(Resource.Id.provider_locationname);
                ProviderLocationAddress = convertView.FindViewById<TextView>(Resource.Id.provider_locationaddress);
                ProviderLocationDistance = convertView.FindViewById<TextView>(Resource.Id.provider_locationdistance);
                ProviderLocationCityZip = convertView.FindViewById<TextView>(Resource.Id.provider_citystatezip);

                // Whitespace-only names show "-NA-"; a real name is shown untrimmed.
                ProviderLocationName.Text = !string.IsNullOrEmpty(_providerLocatonList[position].Name?.Trim()) ? ProviderLocationName.Text = _providerLocatonList[position].Name : "-NA-";
                ProviderLocationAddress.Text = !string.IsNullOrEmpty((_providerLocatonList[position].Address)) ? ProviderLocationAddress.Text = _providerLocatonList[position].Address : "-NA-";
                double? Distance = _providerLocatonList[position].DistanceInMiles;
                double? DistanceInMiles = null;
                // For a null double? ToString returns "", so this branch runs only when a distance
                // exists; otherwise the distance text is left as inflated.
                if (!string.IsNullOrEmpty(Distance.ToString()))
                {
                    // Rounds to two decimals, e.g. 3.14159 becomes 3.14 and is shown as "3.14mi".
                    DistanceInMiles = Math.Round(_providerLocatonList[position].DistanceInMiles.Value, 2);
                    ProviderLocationDistance.Text = DistanceInMiles.ToString() + "mi";
                }
                // Each missing part is replaced on its own, e.g. City "Springfield", State null,
                // Zip "12345" gives "Springfield, -NA-, 12345".
                string pCity = !string.IsNullOrEmpty(_providerLocatonList[position].City) ? _providerLocatonList[position].City : "-NA-";
                string pState = !string.IsNullOrEmpty(_providerLocatonList[position].State) ? _providerLocatonList[position].State : "-NA-";
                string pZip = !string.IsNullOrEmpty(_providerLocatonList[position].Zipcode) ? _providerLocatonList[position].Zipcode : "-NA-";
                ProviderLocationCityZip.Text = pCity + ", " + pState + ", " + pZip;

                
                ProviderLocationRelativeLayoutClick.Click -= delegate (object sender, EventArgs e)
                {
                    ProviderLocationItemBtn_Click(sender, e, _providerLocatonList[position], position);
                };
                ProviderLocationRelativeLayoutClick.Click += delegate (object sender, EventArgs e)
                {
                    // The location is looked up by position when tapped, so it reflects the list
                    // held at click time.
                    ProviderLocationItemBtn_Click(sender, e, _providerLocatonList[position], position);
                };
                return convertView;
            }

            private void ProviderLocationItemBtn_Click(object sender, EventArgs e, Dratador.Mobile.Core.Model.Location location, int position)
            {
                // A null entry does nothing, leaving the view model and flags unchanged.
                if (location != null)
                {
                    _viewModel.LocationName = location.Name;
                    // LocationId gets Id cast to int while PracticeLocationId keeps the value as
                    // it is.
                    _viewModel.LocationId = (int)location.Id;
                    _viewModel.PracticeLocationId = location.Id;
                    // Marks the visit as in person and not online in the shared Constants before
                    // navigation is requested.
                    Constants.IsPatientInPerson = true;
                    Constants.IsPatientOnline = false;
                    // Called last, after every value above is set on the view model and Constants.
                    _viewModel.NavigateToScheduleAnAppointment();
                }
            }


        }
    }
}
