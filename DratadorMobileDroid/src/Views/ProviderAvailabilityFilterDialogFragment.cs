using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Narrows the provider search to a start and end time slot, then searches again.
    /// </summary>
    public class ProviderAvailabilityFilterDialogFragment : DialogFragment
    {
        readonly ExistingProviderListFragment _fragment;
        readonly ExistingProviderListViewModel _viewModel;
        Spinner _fromSpinner, _toSpinner;

        public ProviderAvailabilityFilterDialogFragment(ExistingProviderListFragment fragment, ExistingProviderListViewModel viewModel)
        {
            _fragment = fragment;
            _viewModel = viewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ProviderAvailabilityFilterView, container, false);
            var slots = _viewModel.FromAppointmentTimeSlotsNames ?? new List<string>();
            _fromSpinner = view.FindViewById<Spinner>(Resource.Id.patient_from_timeslot_spinner);
            _toSpinner = view.FindViewById<Spinner>(Resource.Id.patient_to_timeslot_spinner);
            _fromSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, slots);
            _toSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, slots);
            view.FindViewById<Button>(Resource.Id.provider_filter_ok_btn).Click += Ok_Click;
            view.FindViewById<Button>(Resource.Id.provider_filter_cancel_btn).Click += (s, e) => Dismiss();
            return view;
        }

        async void Ok_Click(object sender, EventArgs e)
        {
            // Position 0 is the "Start Time" prompt, not a slot.
            _viewModel.StartDateTime = _fromSpinner.SelectedItemPosition > 0 ? _fromSpinner.SelectedItem.ToString() : null;
            _viewModel.EndDateTime = _toSpinner.SelectedItemPosition > 0 ? _toSpinner.SelectedItem.ToString() : null;
            Dismiss();
            await _viewModel.GetSearchedProviderList();
        }
    }
}
