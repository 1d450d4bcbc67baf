using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.CustomControls;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The swiped schedule row's options: check the patient in or out.
    /// </summary>
    public class ScheduleAppointmentPickerDialogFragment : DialogFragment
    {
        readonly ScheduleFragment _scheduleFragment;
        readonly ScheduleViewModel _viewModel;
        readonly ScheduleResponseWrapper _scheduleItem;
        readonly ScheduleFragment.ScheduleRecyclerAdapter _adapter;
        readonly SwipeToDeleteCallback _swipeToDeleteCallback;
        readonly int _itemPosition;

        public ScheduleAppointmentPickerDialogFragment(ScheduleFragment scheduleFragment, ScheduleViewModel viewModel, ScheduleResponseWrapper scheduleItem,
            ScheduleFragment.ScheduleRecyclerAdapter adapter, SwipeToDeleteCallback swipeToDeleteCallback, int itemPosition)
        {
            _scheduleFragment = scheduleFragment;
            _viewModel = viewModel;
            _scheduleItem = scheduleItem;
            _adapter = adapter;
            _swipeToDeleteCallback = swipeToDeleteCallback;
            _itemPosition = itemPosition;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ScheduleAppointmentPickercDialogView, container, false);
            view.FindViewById<Button>(Resource.Id.appointment_checkIn).Click += (s, e) => UpdateStatus(AppointmentStatus.CheckedIn);
            view.FindViewById<Button>(Resource.Id.appointment_checkOut).Click += (s, e) => UpdateStatus(AppointmentStatus.CheckedOut);
            view.FindViewById<Button>(Resource.Id.cancel_btn).Click += (s, e) => Dismiss();
            return view;
        }

        async void UpdateStatus(AppointmentStatus status)
        {
            Dismiss();
            try
            {
                await _viewModel.UpdateAppointmentStatus((int)status, Convert.ToInt32(_scheduleItem.Item.EpisodeAppointmentRequestId));
                _scheduleFragment.Activity?.RunOnUiThread(() => _adapter.NotifyItemChanged(_itemPosition));
            }
            catch (Exception ex)
            {
                _viewModel.PostException(ex);
            }
        }
    }
}
