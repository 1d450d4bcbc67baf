/*
 * Shows a bottom sheet calendar where the user picks a date range to filter the telemedicine
 * appointment lists. On apply, the first and last picked dates are written to the
 * TeleMedicineFragment that opened the sheet. The view model then reloads either the upcoming or
 * the past appointments for that range, depending on the tab index passed in. The fragment's clear
 * button is shown afterwards.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Square.TimesSquare;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    public class TelemedicineCalenderDialogFragment : BottomSheetDialogFragment
    {
        MainActivity _thisActivity;
        CalendarPickerView calendarView;
        int TabMenuCount = 0;
        TeleMedicineViewModel _viewModel;
        TeleMedicineFragment _teleMedicineFragment;
        /// <summary>
        /// A tabmenu of 0 reloads the upcoming list on apply; any other value reloads the past
        /// list.
        /// </summary>
        public TelemedicineCalenderDialogFragment(int tabmenu, TeleMedicineViewModel viewModel, TeleMedicineFragment teleMedicineFragment)
        {
            TabMenuCount = tabmenu;
            _viewModel = viewModel;
            _teleMedicineFragment = teleMedicineFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.TelemedicineCalenderDialogLayout, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.dialog_top_bottom_animation;
            _thisActivity = this.Activity as MainActivity;
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            calendarView = view.FindViewById<CalendarPickerView>(Resource.Id.telemedicine_calendar_view);
            var CalenderCloseBtn = view.FindViewById<Button>(Resource.Id.telemedicineCalenderCloseBtn);
            CalenderCloseBtn.Click -= TelemedicineCalenderCloseBtn_Click;
            CalenderCloseBtn.Click += TelemedicineCalenderCloseBtn_Click;
            var CalenderApplayBtn = view.FindViewById<Button>(Resource.Id.telemedicineCalenderApplayBtn);
            CalenderApplayBtn.Click -= TelemedicineCalenderFilterApplayButton_Click;
            CalenderApplayBtn.Click += TelemedicineCalenderFilterApplayButton_Click;
            var today = DateTime.Now;
            // Range mode lets the user pick a span. Selectable dates run from five years before
            // now to ten years after, with today selected at the start.
            calendarView.Init(DateTime.Now.AddYears(-5), DateTime.Now.AddYears(10))
                        .InMode(CalendarPickerView.SelectionMode.Range)
                        .WithSelectedDate(today);
        }

        void TelemedicineCalenderFilterApplayButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The first and last entries of SelectedDates become the range ends; with a single
                // day picked, both are that day. If nothing is selected, the index throws and the
                // catch posts the exception.
                _teleMedicineFragment.StartDate = calendarView.SelectedDates[0];
                _teleMedicineFragment.EndDate = calendarView.SelectedDates[calendarView.SelectedDates.Length - 1];
                if (TabMenuCount == 0)
                {
                    // The load runs on a thread-pool task that is not awaited, so the sheet closes
                    // without waiting for the list.
                    System.Threading.Tasks.Task.Run(async () =>
                        await _viewModel.GetTelemedicineUpcomingAppointmentList(false, null, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate));
                }
                else
                {
                    System.Threading.Tasks.Task.Run(async () =>
                        await _viewModel.GetTelemedicinePastAppointmentList(false, null, _teleMedicineFragment.StartDate, _teleMedicineFragment.EndDate));
                }
                _teleMedicineFragment.PatientTelemedicineCalenderClearBtn.Visibility = ViewStates.Visible;
                if (Dialog != null)
                    Dialog.Dismiss();
            }
            catch (Exception ex)
            {
                _viewModel.PostException(ex);
            }
        }

        void TelemedicineCalenderCloseBtn_Click(object sender, EventArgs e)
        {
            if (Dialog != null)
                Dialog.Dismiss();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clears the shared IsDialogFrgamentLoaded flag in Common once the view is gone.
            Droid.Utility.Common.IsDialogFrgamentLoaded = false;
        }
    }
}
