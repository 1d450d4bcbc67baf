/*
 * Shows the appointment summary bound to AppointmentSummaryViewModel and lets the user confirm or
 * cancel the pending appointment. When the view is created it uses the shared Constants flags to
 * pick the online or in-person layout, builds a modal progress dialog and shows the activity's
 * epiosde_filter. OnDestroyView reverses these steps. Confirming shows the dialog, saves the
 * request on a background task and dismisses the dialog on the UI thread. Cancelling asks for
 * confirmation, sets IsBackStackEventSelected and navigates to scheduling, and that flag later
 * makes OnDestroyView clear both patient-mode flags.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using CheckBox = Android.Widget.CheckBox;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// MvvmCross presents this fragment in the master_detail_content container of the MainViewModel
    /// host and adds it to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.master_detail_content, true)]
    [Register("dratador.mobile.droid.views.AppointmentSummaryFragment")]
    public class AppointmentSummaryFragment : MvxFragment<AppointmentSummaryViewModel>
    {
        /// <summary>
        /// The field is static, so every instance of this fragment shares one dialog.
        /// LoadProgressBar replaces it, and OnDestroyView dismisses it and sets it to null.
        /// </summary>
        public static AlertDialog AppointmentCreateProgressBar;
        Button AppointmentConfirmButton;
        Button AppointmentCancelButton;
        public MainActivity _thisActivity;
        TextView AppointmentTimeSlots;
        TextView BodypartText;
        TextView BodypartName;

        LinearLayout OnlineSelected;
        LinearLayout InPersonSelected;
        public AlertDialog AppointmentCancelAlert;
        Button AppointmentConfirmBtn;
        Button CancelAppointmentBtn;

        /// <summary>
        /// Only the OK button of the cancel alert sets this. OnDestroyView reads it to decide
        /// whether to reset the patient-mode flags, then clears it.
        /// </summary>
        public bool IsBackStackEventSelected { get; set; }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflating through MvvmCross attaches the layout's bindings to the view model.
            return this.BindingInflate(Resource.Layout.fragment_appointment_summarydetails, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The host must be a MainActivity. Otherwise the cast yields null and the next line
            // throws.
            _thisActivity = this.Activity as MainActivity;
            _thisActivity.SetCustomTitle("Appointment Summary");

            AppointmentConfirmBtn = view.FindViewById<Button>(Resource.Id.AppointmentConfirmBtn);
            CancelAppointmentBtn = view.FindViewById<Button>(Resource.Id.CancelAppointmentBtn);

            AppointmentConfirmBtn.Click -= AppointmentConfirmBtn_Click;
            AppointmentConfirmBtn.Click += AppointmentConfirmBtn_Click;
            OnlineSelected = view.FindViewById<LinearLayout>(Resource.Id.NumberUdbLayout);
            InPersonSelected = view.FindViewById<LinearLayout>(Resource.Id.InPersonSelected);
            // The two flags are checked independently. If both are true, the in-person layout wins
            // because it is applied second. If neither is true, the layout keeps its own
            // visibility.
            if (Constants.IsPatientOnline)
            {
                OnlineSelected.Visibility = ViewStates.Visible;
                InPersonSelected.Visibility = ViewStates.Gone;
            }

            if (Constants.IsPatientInPerson)
            {
                InPersonSelected.Visibility = ViewStates.Visible;
                OnlineSelected.Visibility = ViewStates.Gone;
            }
            AppointmentCancelButton = view.FindViewById<Button>(Resource.Id.CancelAppointmentBtn);
            AppointmentCancelButton.Click -= AppointmentCancelButton_Click;
            AppointmentCancelButton.Click += AppointmentCancelButton_Click;
            // This must run before any confirm click, because the click handler calls Show on the
            // dialog built here.
            LoadProgressBar();

            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;

        }
        void LoadProgressBar()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetCancelable(false); // This blocks the 'BACK' button  
            builder.SetView(Resource.Layout.progressbarcontent);
            AppointmentCreateProgressBar = builder.Create();
        }

        void AppointmentConfirmBtn_Click(object sender, EventArgs e)
        {
            // Show is posted to the UI thread and the save runs on a thread-pool task. The click
            // therefore returns at once, and the non-cancelable dialog blocks input until the task
            // ends.
            _thisActivity.RunOnUiThread(() =>
           {
               AppointmentCreateProgressBar.Show();
           });
            Task.Run(async () =>
            {
                // Either result only dismisses the dialog. The null-conditional call covers the
                // case where OnDestroyView has already set the static field to null.
                if (await ViewModel.SaveAppointmentRequestForPatient())
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        AppointmentCreateProgressBar?.Dismiss();
                    });
                }
                else
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        AppointmentCreateProgressBar?.Dismiss();
                    });
                }
            });

        }
        void AppointmentCancelButton_Click(object sender, EventArgs e)
        {
            // A new alert is built on every click. Back and outside touches cannot close it, so
            // the user must press one of its two buttons.
            var builder = new AlertDialog.Builder(this._thisActivity);
            AppointmentCancelAlert = builder.Create();
            AppointmentCancelAlert.SetTitle("Info");
            AppointmentCancelAlert.SetCancelable(false);
            AppointmentCancelAlert.SetCanceledOnTouchOutside(false);
            AppointmentCancelAlert.SetMessage("Do you want to cancel the appointment?");
            AppointmentCancelAlert.SetIcon(Resource.Drawable.Icon);

            AppointmentCancelAlert.SetButton("OK", (c, ev) =>
            {
                // The flag is set before navigating, so when navigation destroys this view,
                // OnDestroyView resets the patient-mode flags.
                IsBackStackEventSelected = true;
                Task.Run(async () =>
                {
                    await ViewModel.NavigateToScheduleAnAppointment();
                });
            });
            // The empty handler still closes the alert and leaves the summary unchanged.
            AppointmentCancelAlert.SetButton2("CANCEL", (c, ev) =>
            {
            });

            AppointmentCancelAlert.Show();
        }
        public override void OnPause()
        {
            base.OnPause();
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Dismissing before setting the field to null keeps the dialog from outliving the view
            // if a save is still running.
            AppointmentCreateProgressBar?.Dismiss();
            AppointmentCreateProgressBar = null;
            // This reverses the Visible state set in OnViewCreated.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;

            if (IsBackStackEventSelected)
            {
                var fm = this.Activity.SupportFragmentManager;
                int count = this.Activity.SupportFragmentManager.BackStackEntryCount;
                for (int i = 0; i < count; i++)
                {
                    var entry = this.Activity.SupportFragmentManager.GetBackStackEntryAt(i);
                    var id = entry.Id;
                    int index = _thisActivity.SupportFragmentManager.BackStackEntryCount - 1;
                    var tag = _thisActivity.SupportFragmentManager.GetBackStackEntryAt(index).Name;
                    var fragment = _thisActivity.SupportFragmentManager.FindFragmentByTag(tag);
                }
                // Once both flags are reset, the next summary forces neither layout until the
                // flags are set again.
                IsBackStackEventSelected = false;
                Constants.IsPatientInPerson = false;
                Constants.IsPatientOnline = false;
            }
        }
    }
}
