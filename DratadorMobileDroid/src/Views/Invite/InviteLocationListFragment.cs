/*
 * Shows a dialog listing provider locations with a search box, then writes the confirmed choice
 * back to the InviteViewFragment that opened it. OnCreateView finds the views and wires the
 * handlers, then calls UpdateList. UpdateList fetches locations off the UI thread and attaches a
 * new InviteLocationListAdapter on the UI thread. The adapter and this dialog share the parent's
 * selectedlocationId and confirmLocationId, this dialog's isOptionUnchecked, and the confirmation
 * TextView. Confirming copies the pending id into confirmLocationId and the view model's
 * LocationId. Closing discards the pending id and restyles the parent's in-person button.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Core.Utility;
using Android.Graphics;
using Android.Graphics.Drawables;
using Dratador.Mobile.Core.ViewModels;

using DialogFragment = Android.Support.V4.App.DialogFragment;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace Dratador.Mobile.Droid.Views.Invite
{
    public class InviteLocationListFragment : DialogFragment
    {
        public MainActivity _thisActivity;
        InviteViewFragment inviteViewFragment;

        public TextView LocationListConfirmationView;
        SearchView searchView;

        InviteViewModel _inviteViewModel;
        InviteLocationListAdapter customAdapter;
        ListView listView;
        List<Location> locations;
        ImageView listDialogClose;
        /// <summary>
        /// Reassigned for the search box and in the close handler, so it does not stay tied to the
        /// confirmation view's background.
        /// </summary>
        public GradientDrawable gradient;

        public int? SelectedPosition { get; set; }
        /// <summary>
        /// Set true by the adapter when the user deselects a row, set false on close. While true,
        /// the confirmed row is not highlighted again when rows redraw.
        /// </summary>
        public bool? isOptionUnchecked { get; set; }


        /// <summary>
        /// Stores only the references; views exist only once OnCreateView runs.
        /// </summary>
        public InviteLocationListFragment(InviteViewFragment inviteViewFragment, InviteViewModel viewModel)
        {
            this.inviteViewFragment = inviteViewFragment;
            _inviteViewModel = viewModel;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
       Bundle savedInstanceState)
        {
            View locationListView = inflater.Inflate(Resource.Layout.InviteLocationListFragmentView, container, false);

            try
            {
                _thisActivity = inviteViewFragment._thisActivity;

                listView = locationListView.FindViewById<ListView>(Resource.Id.listViewForLocationList);
                LocationListConfirmationView = locationListView.FindViewById<TextView>(Resource.Id.locationListConfirmationView);
                // Removing before adding keeps this method subscribed at most once.
                LocationListConfirmationView.Click -= LocationListConfirmationView_Click;
                LocationListConfirmationView.Click += LocationListConfirmationView_Click;
                gradient= new GradientDrawable();
                gradient.SetCornerRadius(12);
                gradient.SetColor(Color.ParseColor("#F5F5F7"));
                LocationListConfirmationView.Background = gradient;
                listDialogClose = locationListView.FindViewById<ImageView>(Resource.Id.listDialogCloseImage);
                listDialogClose.Click -= ListDialogClose_Click;
                listDialogClose.Click += ListDialogClose_Click;


                searchView = locationListView.FindViewById<SearchView>(Resource.Id.Search_Edit_Text);

                searchView.QueryHint = "Online visit location";
                searchView.FocusedByDefault = true;
                gradient= new GradientDrawable();
                gradient.SetCornerRadius(10);
                gradient.SetColor(Color.ParseColor("#F5F5F7"));
                searchView.Background = gradient;

                searchView.QueryTextChange -= SearchView_QueryTextChange;
                searchView.QueryTextChange += SearchView_QueryTextChange;

                // A submitted query becomes the view model's search string, empty for an empty
                // query, before the list is fetched again; Handled marks the submit event as
                // handled.
                searchView.QueryTextSubmit += (s, e) =>
                 {
                     string newText = e.Query;

                     if (newText.Equals(null) || newText.Equals(""))
                     {
                         _inviteViewModel.PatientLocationNameSearchString = "";
                     }
                     else
                     {
                         _inviteViewModel.PatientLocationNameSearchString = newText;
                     }
                     UpdateList();
                     e.Handled = true;
                 };

                // Initial load, run before the dialog is shown.
                UpdateList();

            }
            catch (Exception exception)
            {
                _inviteViewModel.PostException(exception);
            }

            return locationListView;
        }

        /// <summary>
        /// Clearing the text resets the search string but does not reload; the list changes on the
        /// next UpdateList call.
        /// </summary>
        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            if (searchView.Query.Length == 0)
            {
                _inviteViewModel.PatientLocationNameSearchString = "";
            }
        }

        /// <summary>
        /// Drops any pending selection and resets isOptionUnchecked, but leaves confirmLocationId
        /// as it is, so reopening highlights the confirmed row again.
        /// </summary>
        private void ListDialogClose_Click(object sender, EventArgs e)
        {
            try
            {
                inviteViewFragment.selectedlocationId = null;
                isOptionUnchecked = false;

                // A LocationId of 0 means nothing has been confirmed, so in-person mode is turned
                // off and the button gets its plain style; otherwise it keeps its highlighted
                // style.
                if (inviteViewFragment.ViewModel.LocationId == 0)
                {
                    Constants.IsPatientInPerson = false;
                    inviteViewFragment.inviteInPersonButton.SetTextColor(Color.ParseColor("#5C88D9"));
                    gradient = new GradientDrawable();
                    gradient.SetCornerRadius(12);
                    gradient.SetColor(Color.ParseColor("#eef2f9"));
                    inviteViewFragment.inviteInPersonButton.Background = gradient;
                }
                else
                {
                    inviteViewFragment.inviteInPersonButton.SetTextColor(Color.ParseColor("#FFFFFF"));
                    gradient = new GradientDrawable();
                    gradient.SetCornerRadius(12);
                    gradient.SetColor(Color.ParseColor("#5C88D9"));
                    inviteViewFragment.inviteInPersonButton.Background = gradient;
                }

                this.Dismiss();


            }
            catch (Exception err)
            {
                _inviteViewModel.PostException(err);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it; the try still catches failures from the awaited
        /// task.
        /// </summary>
        public async void UpdateList()
        {
            try
            {

                await Task.Run(async () =>
                {
                    await _inviteViewModel.GetProviderLocations();

                    if (_inviteViewModel != null && _inviteViewModel.Locations != null)
                    {
                        // If the view model has no Locations, the previous list stays in place.
                        locations = _inviteViewModel.Locations.LocationList;
                    }

                    // The adapter must be attached on the UI thread. It is rebuilt on each load,
                    // which works because selection state lives on the parent fragment, not the
                    // adapter.
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (locations != null)
                        {
                            customAdapter = new InviteLocationListAdapter(inviteViewFragment, locations, LocationListConfirmationView, this, listView);
                            listView.Adapter = customAdapter;
                        }
                    });
                });
            }
            catch (Exception exception)
            {
                _inviteViewModel.PostException(exception);
            }
        }

        /// <summary>
        /// With a pending id, commits it as the confirmed location, shows its name and address on
        /// the parent and closes. With none, it clears the stored location and hidden fields on the
        /// parent and the dialog stays open.
        /// </summary>
        void LocationListConfirmationView_Click(object sender, EventArgs e)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    if (inviteViewFragment.selectedlocationId != null)
                    {
                        inviteViewFragment.confirmLocationId = inviteViewFragment.selectedlocationId;
                        // Convert.ToInt32 turns the int? pending id into the int LocationId the
                        // view model stores.
                        inviteViewFragment.ViewModel.LocationId = Convert.ToInt32(inviteViewFragment.selectedlocationId);

                        LocationListConfirmationView.Clickable = true;

                        inviteViewFragment.selectedLocationLayout.Visibility = ViewStates.Visible;
                        inviteViewFragment.locationName.Text = inviteViewFragment.LocationName;
                        inviteViewFragment.locationName.Visibility = ViewStates.Visible;
                        inviteViewFragment.address.Text = inviteViewFragment.LocationAddress;
                        inviteViewFragment.address.Visibility = ViewStates.Visible;


                        Dismiss();
                    }
                    else
                    {
                        inviteViewFragment.LocationAddress = string.Empty;
                        inviteViewFragment.selectedlocationId = null;
                        inviteViewFragment.ViewModel.LocationId = 0;

                        LocationListConfirmationView.Clickable = false;

                        inviteViewFragment.selectedLocationLayout.Visibility = ViewStates.Gone;

                        inviteViewFragment.locationName.Visibility = ViewStates.Gone;
                        inviteViewFragment.address.Visibility = ViewStates.Gone;
                        inviteViewFragment.locationName.Text = string.Empty;
                        inviteViewFragment.address.Text = string.Empty;
                    }
                });
            }
            catch (Exception exception)
            {
                _inviteViewModel.PostException(exception);
            }

        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Sets the shared flag to false once this dialog's view is destroyed.
            Common.IsDialogFrgamentLoaded = false;
        }
    }
}
