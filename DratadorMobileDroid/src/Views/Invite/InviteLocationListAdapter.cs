/*
 * Supplies the rows of the invite location picker and keeps a single-location selection in step
 * with the confirmation button. Each row is colored from selection state held on the
 * InviteViewFragment (selectedlocationId for the pending choice, confirmLocationId for the last
 * confirmed one) and on InviteLocationListFragment (isOptionUnchecked). When nothing is pending,
 * drawing a row can itself adopt the confirmed location as the pending selection again. A row
 * click switches the selection on or off, and NotifyDataSetChanged redraws the rows so only one
 * stays highlighted.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.Invite
{
    public class InviteLocationListAdapter : BaseAdapter
    {
        public LayoutInflater inflater;
        InviteViewFragment _inviteViewFragment;
        /// <summary>
        /// Rows are drawn straight from this list; the adapter does not filter or copy it.
        /// </summary>
        public List<Location> _locations;
        public List<Location> searchLocatios;
        public TextView _locationListConfirmationView;
        InviteLocationListFragment _inviteLocationListFragment;
        public int OldSelectedPosition = -1;
        public ListView theListView;
        /// <summary>
        /// One drawable shared by every row that highlights the confirmation view, so each
        /// highlight sets the same rounded shape and colour again.
        /// </summary>
        public GradientDrawable shape;

        public InviteLocationListAdapter(InviteViewFragment inviteViewFragment, List<Location> locations, TextView locationListConfirmationView, InviteLocationListFragment inviteLocationListFragment, ListView listView)
        {
            _inviteViewFragment = inviteViewFragment;
            inflater = (LayoutInflater)_inviteViewFragment._thisActivity.GetSystemService(Context.LayoutInflaterService);
            _locations = locations;
            _locationListConfirmationView = locationListConfirmationView;
            _inviteLocationListFragment = inviteLocationListFragment;
            theListView = listView;
            shape = new GradientDrawable();
        }

        /// <summary>
        /// A null list yields zero rows rather than throwing.
        /// </summary>
        public override int Count
        {
            get
            {
                
                if(_locations != null)
                {
                    return Convert.ToInt32(_locations.Count);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Row ids are list positions, not Location.Id values.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Returns the position wrapped as a Java object, not the Location, so callers must read
        /// _locations themselves.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            // A fresh row is inflated on every call and convertView is never reused, so each row
            // starts with default colours and no click handlers.
            convertView = inflater.Inflate(Resource.Layout.CustomLocationListAdapterLayout, null);
            try
            {
                var location = this._locations[position];

                LinearLayout location_item_linear_layout = convertView.FindViewById<LinearLayout>(Resource.Id.city_item_linear_layout);
                TextView txtViewForColonyName = convertView.FindViewById<TextView>(Resource.Id.txtViewForLocationName);
                TextView txtViewForPostalCode = convertView.FindViewById<TextView>(Resource.Id.txtViewForPostalCode);

                // Three cases: a positive pending id highlights only the matching row; a pending
                // id of zero or less leaves every row plain; no pending id falls back to the
                // confirmed location.
                if (_inviteViewFragment.selectedlocationId != null)
                {
                    if (_inviteViewFragment.selectedlocationId > 0)
                    {
                        if (location.Id == _inviteViewFragment.selectedlocationId)
                        {
                            txtViewForColonyName.SetTextColor(Color.ParseColor("#5C88D9"));
                            txtViewForPostalCode.SetTextColor(Color.ParseColor("#5C88D9"));

                            shape.SetCornerRadius(12);
                            shape.SetColor(Color.ParseColor("#5C88D9"));
                            _locationListConfirmationView.Background = shape;
                            _locationListConfirmationView.SetTextColor(Color.ParseColor("#FFFFFF"));
                        }
                        else
                        {
                            txtViewForColonyName.SetTextColor(Color.ParseColor("#1C223F"));
                            txtViewForPostalCode.SetTextColor(Color.ParseColor("#828388"));
                        }
                    }
                    else
                    {
                        txtViewForColonyName.SetTextColor(Color.ParseColor("#1C223F"));
                        txtViewForPostalCode.SetTextColor(Color.ParseColor("#828388"));
                    }
                }
                else
                {
                    // Restores an earlier confirmed choice. Example: confirmLocationId 7,
                    // selectedlocationId null and isOptionUnchecked not true makes the row with Id
                    // 7 highlighted and sets selectedlocationId to 7, so later rows take the first
                    // branch instead.
                    if (location.Id == Convert.ToInt32(_inviteViewFragment.confirmLocationId))
                    {
                        // isOptionUnchecked is a bool?, so null counts as not unchecked and the
                        // confirmed row is restored.
                        if (_inviteLocationListFragment.isOptionUnchecked == true)
                        {
                            txtViewForColonyName.SetTextColor(Color.ParseColor("#1C223F"));
                            txtViewForPostalCode.SetTextColor(Color.ParseColor("#828388"));
                        }
                        else
                        {
                            txtViewForColonyName.SetTextColor(Color.ParseColor("#5C88D9"));
                            txtViewForPostalCode.SetTextColor(Color.ParseColor("#5C88D9"));

                            shape.SetCornerRadius(12);
                            shape.SetColor(Color.ParseColor("#5C88D9"));
                            _locationListConfirmationView.Background = shape;
                            _locationListConfirmationView.SetTextColor(Color.ParseColor("#FFFFFF"));

                            // Reopening the list with a confirmed location makes the confirmation
                            // view usable again without another tap.
                            _locationListConfirmationView.Enabled = true;

                            _inviteViewFragment.selectedlocationId = _inviteViewFragment.confirmLocationId;
                            _inviteViewFragment.LocationName = location.Name;
                            _inviteViewFragment.LocationAddress = location.Address;
                        }
                    }
                    else
                    {
                        txtViewForColonyName.SetTextColor(Color.ParseColor("#1C223F"));
                        txtViewForPostalCode.SetTextColor(Color.ParseColor("#828388"));
                    }
                }

                txtViewForColonyName.Text = location.Name;
                txtViewForPostalCode.Text = location.Address;

                location_item_linear_layout.Click -= (checksender, evg) =>
                {
                    this.Location_item_linear_layout_Click(checksender, evg, location_item_linear_layout, location);
                };

                // The handler captures this row's layout and Location, so the click acts on the
                // row that was drawn.
                location_item_linear_layout.Click += (checksender, evg) =>
                {
                    this.Location_item_linear_layout_Click(checksender, evg, location_item_linear_layout, location);
                };

            }
            catch (Exception err)
            {
                // Failures are reported through the view model, and the inflated row is still
                // returned so the list keeps a view for this position.
                _inviteViewFragment.ViewModel.PostException(err);
            }
            return convertView;
        }

        /// <summary>
        /// Toggles the pending selection on the parent fragment. A null selectedlocationId never
        /// equals an Id, so the first tap always selects.
        /// </summary>
        void Location_item_linear_layout_Click(object sender, EventArgs e, LinearLayout location_item_linear_layout, Location location)
        {
            try
            {
                if (_inviteViewFragment.selectedlocationId != location.Id)
                {
                    _inviteViewFragment.selectedlocationId = location.Id;
                    _inviteViewFragment.LocationName = location.Name;
                    _inviteViewFragment.LocationAddress = location.Address;

                    _inviteLocationListFragment.LocationListConfirmationView.Clickable = true;
                    _locationListConfirmationView.SetBackgroundColor(Color.ParseColor("#55A6FF"));
                    _locationListConfirmationView.SetTextColor(Color.ParseColor("#FFFFFF"));

                    // Redraws every row so the old row drops its highlight and the new one gains
                    // it through the GetView rules.
                    NotifyDataSetChanged();
                }
                else
                {
                    // Deselecting sets isOptionUnchecked so that GetView does not re-adopt the
                    // confirmed location while the list is open.
                    _inviteViewFragment.selectedlocationId = null;
                    _inviteLocationListFragment.isOptionUnchecked = true;
                    _inviteLocationListFragment.LocationListConfirmationView.Clickable = false;
                    var uncheckedShape = new GradientDrawable();
                    uncheckedShape.SetCornerRadius(12);
                    uncheckedShape.SetColor(Color.ParseColor("#EFEFF4"));
                    _locationListConfirmationView.Background = uncheckedShape;
                    _locationListConfirmationView.SetTextColor(Color.ParseColor("#B7BDCB"));
                    // Only this row is recoloured here; without a data refresh the other rows keep
                    // their colours.
                    location_item_linear_layout.FindViewById<TextView>(Resource.Id.txtViewForLocationName).SetTextColor(Color.ParseColor("#1C223F"));
                    location_item_linear_layout.FindViewById<TextView>(Resource.Id.txtViewForPostalCode).SetTextColor(Color.ParseColor("#828388"));
                }
            }
            catch (Exception err)
            {
                _inviteViewFragment.ViewModel.PostException(err);
            }
        }
    }
}
