/*
 * Dialog that asks for free-text notes for the appointment request and holds references to the
 * scheduling view model and fragment. Continue with non-empty text writes the notes to the view
 * model and updates the body part field and headers on that fragment. Any other way the view goes
 * away clears the body part choice in the view model. Back and outside taps are disabled, so its
 * two buttons are the only exits.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    public class ScheduleAnAppointmentNotesDialogFragment : DialogFragment
    {
        ScheduleAnAppointmentViewModel _scheduleAnAppointmentViewModel;
        EditText NotesForAppointment;
        public Button ContinueButton, AppointmentNotesCancelBtn;
        /// <summary>
        /// Set only by a successful Continue; OnDestroyView reads it to decide whether the body
        /// part choice survives.
        /// </summary>
        public bool isContinueBtnClicked { get; set; }
        public MainActivity _thisActivity;
        private ScheduleAnAppointmentFragment _scheduleAnAppointmentFragment;

        /// <summary>
        /// Android recreates fragments through this constructor, leaving both references null, and
        /// OnCreate then dismisses the dialog.
        /// </summary>
        public ScheduleAnAppointmentNotesDialogFragment()
        {
        }

        public ScheduleAnAppointmentNotesDialogFragment(ScheduleAnAppointmentViewModel scheduleAnAppointmentViewModel, ScheduleAnAppointmentFragment scheduleAnAppointmentFragment)
        {
            _scheduleAnAppointmentViewModel = scheduleAnAppointmentViewModel;
            _scheduleAnAppointmentFragment = scheduleAnAppointmentFragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (_scheduleAnAppointmentViewModel == null || _scheduleAnAppointmentFragment == null)
            {
                // Allowing state loss lets the dismissal go through even if the state has already
                // been saved.
                DismissAllowingStateLoss();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.content_appointmentnotes, container, false);
           
            _thisActivity = Activity as MainActivity;
            // Neither an outside tap nor the back key closes the dialog.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            NotesForAppointment = view.FindViewById<EditText>(Resource.Id.NotesForAppointment);
            ContinueButton = view.FindViewById<Button>(Resource.Id.AppointmentNotesOkBtn);
            ContinueButton.Click -= ContinueButton_Click;
            ContinueButton.Click += ContinueButton_Click;
            AppointmentNotesCancelBtn = view.FindViewById<Button>(Resource.Id.AppointmentNotesCancelBtn);
            AppointmentNotesCancelBtn.Click -= AppointmentNotesCancelBtn_Click;
            AppointmentNotesCancelBtn.Click += AppointmentNotesCancelBtn_Click;
            return view;
        }

        private void AppointmentNotesCancelBtn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        public override void OnStart()
        {
            base.OnStart();
            Android.App.Dialog dialog = Dialog;
            if (dialog != null)
            {
                // Widens the window to the full width while the height follows the content; this
                // is done in OnStart because the dialog window exists by then.
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.WrapContent;
                dialog.Window.SetLayout(width, height);
            }
        }

        void ContinueButton_Click(object sender, EventArgs e)
        {
            // Only null or empty text is refused; whitespace-only notes pass.
            if (!string.IsNullOrEmpty(NotesForAppointment.Text))
            {
                isContinueBtnClicked = true;
                _scheduleAnAppointmentViewModel.NotesForAppointment = NotesForAppointment.Text;
                // Writes straight into the parent fragment's views, so these must still exist when
                // Continue is pressed.
                _scheduleAnAppointmentFragment.PatientBodyPartText.SetBackgroundResource(Resource.Drawable.border_blue_24);
                this._scheduleAnAppointmentFragment.WelcomeHeader1.Text = "Please continue to complete your request.";
                _scheduleAnAppointmentFragment.WelcomeHeader2.Visibility = ViewStates.Gone;
                Dialog.Dismiss();
            }
            else {
                Toast.MakeText(_thisActivity, "Please add the Additional Notes", ToastLength.Long).Show();
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Without a successful Continue, as with Cancel, the body part name and id are
            // cleared, so ScheduleAnAppointmentFragment treats the body part as unchosen and its
            // online and in-person clicks show the body part toast again. After recreation the
            // view model is null and nothing is touched.
            if (!isContinueBtnClicked && _scheduleAnAppointmentViewModel != null)
            {
                _scheduleAnAppointmentViewModel.BodyPartName = string.Empty;
                _scheduleAnAppointmentViewModel.BodyPartId = null;
                isContinueBtnClicked = false;
            }
        }
    }
}
