/*
 * Lets a patient pick a date from today onward and shows that date's appointment times as a grid
 * of buttons; clicking one opens the appointment summary with the date, start and end times. A
 * calendar date change stores the date on the view model and starts an unawaited fetch of time
 * slots. A weak subscription to AppointmentTimeSlots rebuilds the grid whenever the list is
 * assigned. The calendar, grid, adapter and button list are static, so they are shared across
 * instances and cleared when the view is destroyed.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel),
           Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientCreateAppointmentFragment")]
    public class PatientCreateAppointmentFragment : MvxFragment<PatientCreateAppointmentViewModel>
    {
        public MainActivity _thisActivity;
        /// <summary>
        /// Copy of the current slot strings backing the grid, replaced on every rebind.
        /// </summary>
        public static ArrayList btnList = new ArrayList();
        IDisposable _appointmentTime;

        public static CalendarView patientCreateAppointmentCalender;
        static GridView gridView;
        public static ButtonAdapter buttonAdapter;
        TextView NoAppointmentTimeSlotText;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.PatientCreateAppointment, null);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("");

            patientCreateAppointmentCalender = view.FindViewById<CalendarView>(Resource.Id.patientCreateAppointmentCalender);
            // MinDate takes milliseconds since the Unix epoch. Subtracting the epoch from today's
            // date gives today's midnight, so earlier days cannot be selected.
            patientCreateAppointmentCalender.MinDate = (long)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalMilliseconds;
            // Defaults the date to today in yyyy/MM/dd, so a slot can be chosen before the
            // calendar is touched.
            ViewModel.AppointmentDate = DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            // Removing before adding keeps a single handler on the calendar.
            patientCreateAppointmentCalender.DateChange -= PatientCreateAppointmentCalender_DateChange;
            patientCreateAppointmentCalender.DateChange += PatientCreateAppointmentCalender_DateChange;

            gridView = view.FindViewById<GridView>(Resource.Id.gridView);
            NoAppointmentTimeSlotText = view.FindViewById<TextView>(Resource.Id.NoFilterOptionsData);
        }

        private void PatientCreateAppointmentCalender_DateChange(object sender, CalendarView.DateChangeEventArgs e)
        {
            // CalendarView months are zero-based, so Month 0 becomes January through the +1. The
            // fetch is not awaited, so the BindDateTimeSlots call below sees the previous list.
            // The grid catches up when the subscription reports the new AppointmentTimeSlots.
            ViewModel.AppointmentDate = new DateTime(e.Year, (e.Month + 1), e.DayOfMonth).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            Task.Run(async () =>
            {
                //Fetching appointment time slots
                await ViewModel.GetAppointmentTimeSlots();
            });

            BindDateTimeSlots();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribes once per view. OnDestroyView disposes and nulls the token, so the next
            // view subscribes again; the handler is held weakly.
            if (_appointmentTime == null)
            {
                _appointmentTime = ViewModel.WeakSubscribe(() => ViewModel.AppointmentTimeSlots, any);
            }
            BindDateTimeSlots();
        }

        void any(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindDateTimeSlots();
        }

        /// <summary>
        /// Shows the grid when there are slots, and the placeholder text otherwise, including for a
        /// null list. Seven slots fill rows of 3, 3 and 1 in portrait, or 5 and 2 in landscape. A
        /// new adapter is built on every call.
        /// </summary>
        private void BindDateTimeSlots()
        {
            if (ViewModel.AppointmentTimeSlots != null && ViewModel.AppointmentTimeSlots.Count > 0)
            {
                NoAppointmentTimeSlotText.Visibility = ViewStates.Gone;
                gridView.Visibility = ViewStates.Visible;
                btnList = GetButtonList(ViewModel.AppointmentTimeSlots);

                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
                {
                    gridView.SetNumColumns(5);
                }
                else
                {
                    gridView.SetNumColumns(3);
                }

                buttonAdapter = new ButtonAdapter(Activity, btnList, ViewModel.AppointmentTimeSlots, ViewModel);
                gridView.SetAdapter(buttonAdapter);
            }
            else
            {
                gridView.Visibility = ViewStates.Gone;
                NoAppointmentTimeSlotText.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Copies the slot strings into the ArrayList that ButtonAdapter indexes by position.
        /// </summary>
        ArrayList GetButtonList(List<string> appointmentTimeSlots)
        {
            ArrayList buttonArrayList = new ArrayList();
            foreach (var item in appointmentTimeSlots)
            {
                buttonArrayList.Add(item);
            }

            return buttonArrayList;
        }

        /// <summary>
        /// Only Count and GetView carry data; GetItem and GetItemId return fixed values.
        /// </summary>
        public class ButtonAdapter : BaseAdapter
        {
            Context mContext;
            ArrayList buttons = new ArrayList();
            List<string> _provideTimeSlotsList;
            PatientCreateAppointmentViewModel _viewModel;

            public ButtonAdapter(Context context, ArrayList buttons, List<string> provideTimeSlotsList, PatientCreateAppointmentViewModel viewModel)
            {
                mContext = context;
                this.buttons = buttons;
                _provideTimeSlotsList = provideTimeSlotsList;
                _viewModel = viewModel;
            }

            public override int Count
            {
                get
                {
                    if (buttons == null)
                    {
                        return 0;
                    }
                    return buttons.Count;
                }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return 0;
            }

            // create a new button for each item referenced by the Adapter
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A new Button is built on every call and convertView is ignored, so scrolling
                // creates fresh buttons and click handlers.
                Button AppointmentSlotBtn = new Button(mContext);

                //Adding background for the appointment time slot items
                AppointmentSlotBtn.Background.SetAlpha(0);
                AppointmentSlotBtn.SetBackgroundResource(Resource.Drawable.appointment_slot_shape);
                AppointmentSlotBtn.TextSize = 13;
                AppointmentSlotBtn.SetTextColor(Android.Graphics.Color.Black);
                AppointmentSlotBtn.Text = buttons[position].ToString();
                AppointmentSlotBtn.TextAlignment = TextAlignment.Center;

                AppointmentSlotBtn.Click -= (objSender, eArgs) => AppointmentSlotBtnClick(objSender, eArgs, AppointmentSlotBtn.Text);
                // The lambda reads the button's text, the slot string, and passes it as the start
                // time.
                AppointmentSlotBtn.Click += (objSender, eArgs) => AppointmentSlotBtnClick(objSender, eArgs, AppointmentSlotBtn.Text);

                return AppointmentSlotBtn;
            }
            /// <summary>
            /// Highlights the clicked button and reformats the stored yyyy/MM/dd date as
            /// MM/dd/yyyy. The slot text, parsed with the current culture, becomes 24-hour start
            /// and end times; for example, a slot reading 10:30 AM gives 10:30:00 and 10:45:00.
            /// Navigation then starts without being awaited.
            /// </summary>
            void AppointmentSlotBtnClick(object objSender, EventArgs eArgs, string appointmentStartTime)
            {
                //Changing the background color of the appointment slot when clicked 
                Button clickedButton = objSender as Button;
                Android.Graphics.Drawables.GradientDrawable drawable = new Android.Graphics.Drawables.GradientDrawable();
                drawable.SetColor(Android.Graphics.Color.ParseColor("#5C88D9"));
                drawable.SetCornerRadius(5);
                clickedButton.Background = drawable;

                string AppointmentDate = _viewModel.AppointmentDate;
                AppointmentDate = Convert.ToDateTime(AppointmentDate, System.Globalization.CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                _viewModel.AppointmentTimeSlot = appointmentStartTime;
                //Getting appointment full date and time ie Appointment Start date and time
                DateTime appointmentStartDate = Convert.ToDateTime(_viewModel.AppointmentTimeSlot);

                //Getting Appointment end date and time by adding 15 minutes to appointment start date and time
                DateTime appointmentEndDate = appointmentStartDate.AddMinutes(15);

                //Converting the Appointment Start time in 24 hour format HH:mm:ss
                string AppointmentStartDateTime = appointmentStartDate.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                //Converting the Appointment End time in 24 hour format HH:mm:ss
                string AppointmentEndDateTime = appointmentEndDate.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                Task.Run(async () =>
                {
                    //Navigating to Patient create appointment summary
                    await _viewModel.NavigateToAppointmentSummaryViewModel(AppointmentDate, AppointmentStartDateTime, AppointmentEndDateTime);
                });
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _appointmentTime?.Dispose();
            _appointmentTime = null;
            // Clears the static references so they do not outlive this view.
            patientCreateAppointmentCalender = null;
            gridView = null;
            buttonAdapter = null;
            Common.IsBackStackEventSelected = true;

        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            
            // Applies the same column counts as BindDateTimeSlots when the fragment handles a
            // rotation itself.
            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                gridView.SetNumColumns(5);
            }
            else
            {
                gridView.SetNumColumns(3);
            }
        }
    }
}
