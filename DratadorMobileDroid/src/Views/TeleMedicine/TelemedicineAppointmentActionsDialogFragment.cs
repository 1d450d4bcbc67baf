/*
 * A bottom sheet offering three actions for one upcoming telemedicine appointment: joining its
 * video call, texting the patient, or emailing the patient. OnViewCreated wires the buttons and
 * shows the join button only for users holding certain role ids. Texting and emailing each open a
 * separate plain Dialog built from the same layout and prefilled from the appointment. A send then
 * calls the view model's PostSendPatientMailORSMS on a background task, passing either the phone
 * number or the email and leaving the other empty. On success, both the input dialog and this
 * bottom sheet close, and setup errors are passed to the view model's PostException.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using Dratador.Mobile.Core.ViewModels;
using System.Linq;
using Dratador.Mobile.Core.Utility;
using Android.Widget;
using Android.Text;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using System.Threading.Tasks;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    public class TelemedicineAppointmentActionsDialogFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// Set in OnViewCreated with an "as" cast, so it is null when the host activity is not a
        /// MainActivity; it is used for toasts, RunOnUiThread and the video call permission check.
        /// </summary>
        MainActivity _thisActivity;

        TelemedicineUpcomingAppointmentFragment _telemedicineUpcomingAppointmentFragment;
        TeleMedicineViewModel _teleMedicineViewModel;
        /// <summary>
        /// Supplies the prefilled PhoneNumber and PatientEmail and the EpisodeAppointmentRequestId
        /// sent with each message or call.
        /// </summary>
        Core.Model.TelMedScheduleDetails _upcomingAppointment;

        /// <summary>
        /// Kept in fields so the cancel and send handlers can dismiss them; each open replaces the
        /// field with a newly built dialog.
        /// </summary>
        Dialog SendTextToPatientDialog, SendEmailToPatientDialog;
        Button JoinVideoCallBtn;

        /// <summary>
        /// All state arrives through this constructor and is stored without checks, so a null view
        /// model or appointment only fails later, inside the handlers.
        /// </summary>
        public TelemedicineAppointmentActionsDialogFragment(TelemedicineUpcomingAppointmentFragment telemedicineUpcomingAppointmentFragment, TeleMedicineViewModel teleMedicineViewModel, Core.Model.TelMedScheduleDetails upcomingAppointment)
        {
            _telemedicineUpcomingAppointmentFragment = telemedicineUpcomingAppointmentFragment;
            _teleMedicineViewModel = teleMedicineViewModel;
            _upcomingAppointment = upcomingAppointment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passes false for attachToRoot because the dialog fragment places the returned view
            // into its own dialog.
            return inflater.Inflate(Resource.Layout.fragment_layout_tele_medicine_appointment_actions, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The fragment's Dialog already exists once the view is created, so its window
            // animation can be set here.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;

            _thisActivity = Activity as MainActivity;

            Button TelemedicineCancelActionBtn = view.FindViewById<Button>(Resource.Id.tele_medicine_appointment_action_cancel_btn);
            // Removing before adding keeps a single cancel subscription even if OnViewCreated runs
            // again on this instance, since method-group delegates compare equal.
            TelemedicineCancelActionBtn.Click -= TelemedicineApppointmentActionCancelBtn_Click;
            TelemedicineCancelActionBtn.Click += TelemedicineApppointmentActionCancelBtn_Click;

            JoinVideoCallBtn = view.FindViewById<Button>(Resource.Id.joinVideoCallBtn);
            Button SendTextToPatient = view.FindViewById<Button>(Resource.Id.tele_medicine_appointment_send_text_to_patient_btn);
            Button SendEmailToPatient = view.FindViewById<Button>(Resource.Id.tele_medicine_appointment_send_email_to_patient_btn);

            #region Role list

            // Visible when at least one of UserAccount.User's roles has one of the six listed
            // RoleId values; for example, roles with ids 5 and 34 match through 34 and show the
            // button, while a lone id 5 hides it.
            if (UserAccount.User.Roles.Where(s => (s.RoleId.Equals(2)) ||
                                             (s.RoleId.Equals(34)) ||
                                             (s.RoleId.Equals(12)) ||
                                             (s.RoleId.Equals(53)) ||
                                             (s.RoleId.Equals(36)) ||
                                             (s.RoleId.Equals(20))).Count() > 0)
            {
                JoinVideoCallBtn.Visibility = ViewStates.Visible;
            }
            else
            {
                JoinVideoCallBtn.Visibility = ViewStates.Gone;
            }

            #endregion Role list

            // Each button subscribes the Click of a new SingleClick wrapping its handler, not the
            // handler itself.
            JoinVideoCallBtn.Click += new SingleClick((sender, e) => JoinVideoCallBtn_Click(sender, e)).Click;
            SendTextToPatient.Click += new SingleClick((sender, e) => SendTextToPatientBtn_Click(sender, e)).Click;
            SendEmailToPatient.Click += new SingleClick((sender, e) => SendEmailToPatientBtn_Click(sender, e)).Click;
        }

        private void TelemedicineApppointmentActionCancelBtn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        #region Send Text To Patient

        private void SendTextToPatientBtn_Click(object sender, EventArgs e)
        {
            SendTextToPatientDialogView();
        }

        /// <summary>
        /// Builds a fresh phone number dialog on every tap; the prefill, heading and keyboard type
        /// are set before Show, so the user sees them at once.
        /// </summary>
        private void SendTextToPatientDialogView()
        {
            try
            {
                SendTextToPatientDialog = new Dialog(Activity);
                SendTextToPatientDialog.SetContentView(Resource.Layout.layout_tele_medicine_edit_email_and_text_to_patient_dialog);
                // Tapping outside does not close it, which leaves the cancel button or a
                // successful send as the ways out.
                SendTextToPatientDialog.SetCanceledOnTouchOutside(false);

                TextView headingLabel = SendTextToPatientDialog.FindViewById<TextView>(Resource.Id.tele_medicine_email_and_text_dialog_heading);
                EditText TelemedicinePhoneNumberText = SendTextToPatientDialog.FindViewById<EditText>(Resource.Id.tele_medicine_phone_number_linear_dialog_edit_edittext);
                Button TelemedicineTextSendBtn = SendTextToPatientDialog.FindViewById<Button>(Resource.Id.tele_medicine_edit_email_and_text_send_btn);
                Button TelemedicineTextCancelBtn = SendTextToPatientDialog.FindViewById<Button>(Resource.Id.tele_medicine_edit_email_and_text_cancel_btn);

                headingLabel.Text = "Phone Number*";
                TelemedicinePhoneNumberText.Hint = "Phone Number";
                // Starts from the appointment's stored number, which the user may edit before
                // sending.
                TelemedicinePhoneNumberText.Text = _upcomingAppointment.PhoneNumber;
                TelemedicinePhoneNumberText.InputType = InputTypes.ClassPhone;

                TelemedicineTextSendBtn.Click -= new EventHandler((sender, e) => TelemedicineTextSendBtn_Click(sender, e, TelemedicinePhoneNumberText.Text.Trim()));
                // The lambda reads the EditText when Send is tapped and trims it, so edits are
                // sent, and input made only of spaces arrives as empty and is rejected.
                TelemedicineTextSendBtn.Click += new EventHandler((sender, e) => TelemedicineTextSendBtn_Click(sender, e, TelemedicinePhoneNumberText.Text.Trim()));

                TelemedicineTextCancelBtn.Click -= TelemedicineTextCancelBtn_Click;
                TelemedicineTextCancelBtn.Click += TelemedicineTextCancelBtn_Click;

                SendTextToPatientDialog.Show();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Closes only the phone number dialog; the bottom sheet stays open.
        /// </summary>
        private void TelemedicineTextCancelBtn_Click(object sender, EventArgs e)
        {
            SendTextToPatientDialog.Dismiss();
        }

        /// <summary>
        /// An empty or null number shows a toast and returns without any request.
        /// </summary>
        private void TelemedicineTextSendBtn_Click(object sender, EventArgs e, string PatientPhoneNumber)
        {
            if (string.IsNullOrEmpty(PatientPhoneNumber))
            {
                _thisActivity.RunOnUiThread(() => { Toast.MakeText(_thisActivity, "Please enter Phone Number.", ToastLength.Long).Show(); });
                return;
            }

            // The request runs on a thread pool task so the click handler returns at once; a false
            // result leaves both dialogs open with no message.
            Task.Run(async () =>
            {
                // The phone number goes in the second argument and string.Empty in the third, so
                // this call carries only the text channel.
                if (await _teleMedicineViewModel.PostSendPatientMailORSMS(_upcomingAppointment.EpisodeAppointmentRequestId, PatientPhoneNumber, string.Empty))
                {
                    _thisActivity.RunOnUiThread(() => { Toast.MakeText(_thisActivity, "Message has been sent successfully.", ToastLength.Long).Show(); });
                    // Closes the input dialog first and then the bottom sheet's own Dialog.
                    SendTextToPatientDialog.Dismiss();
                    Dialog.Dismiss();
                }
            });
        }

        #endregion Send Text To Patient

        #region Send Email To Patient

        private void SendEmailToPatientBtn_Click(object arg1, EventArgs arg2)
        {
            SendEmailToPatientDialogView();
        }

        /// <summary>
        /// Mirrors the text flow using the same layout and ids, but prefills PatientEmail, sets the
        /// heading and hint to Email, and leaves the input type as the layout defines it.
        /// </summary>
        private void SendEmailToPatientDialogView()
        {
            try
            {
                SendEmailToPatientDialog = new Dialog(Activity);
                SendEmailToPatientDialog.SetContentView(Resource.Layout.layout_tele_medicine_edit_email_and_text_to_patient_dialog);
                SendEmailToPatientDialog.SetCanceledOnTouchOutside(false);

                TextView headingLabel = SendEmailToPatientDialog.FindViewById<TextView>(Resource.Id.tele_medicine_email_and_text_dialog_heading);
                EditText TelemedicineEmailText = SendEmailToPatientDialog.FindViewById<EditText>(Resource.Id.tele_medicine_phone_number_linear_dialog_edit_edittext);
                Button TelemedicineEmailSendBtn = SendEmailToPatientDialog.FindViewById<Button>(Resource.Id.tele_medicine_edit_email_and_text_send_btn);
                Button TelemedicineEmailCancelBtn = SendEmailToPatientDialog.FindViewById<Button>(Resource.Id.tele_medicine_edit_email_and_text_cancel_btn);

                headingLabel.Text = "Email*";
                TelemedicineEmailText.Hint = "Email";
                TelemedicineEmailText.Text = _upcomingAppointment.PatientEmail;

                TelemedicineEmailSendBtn.Click -= new EventHandler((sender, e) => TelemedicineEmailSendBtn_Click(sender, e, TelemedicineEmailText.Text.Trim()));
                // Reads and trims the email text at click time, in the same way as the phone
                // number.
                TelemedicineEmailSendBtn.Click += new EventHandler((sender, e) => TelemedicineEmailSendBtn_Click(sender, e, TelemedicineEmailText.Text.Trim()));

                TelemedicineEmailCancelBtn.Click -= TelemedicineEmailCancelBtn_Click;
                TelemedicineEmailCancelBtn.Click += TelemedicineEmailCancelBtn_Click;

                SendEmailToPatientDialog.Show();
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        private void TelemedicineEmailCancelBtn_Click(object sender, EventArgs e)
        {
            SendEmailToPatientDialog.Dismiss();
        }

        /// <summary>
        /// Validation and task start follow the text path; the view model receives string.Empty for
        /// the phone and the email in the third argument.
        /// </summary>
        private void TelemedicineEmailSendBtn_Click(object sender, EventArgs e, string PatientEmail)
        {
            try
            {
                if (string.IsNullOrEmpty(PatientEmail))
                {
                    _thisActivity.RunOnUiThread(() => { Toast.MakeText(_thisActivity, "Please enter Email Address.", ToastLength.Long).Show(); });
                    return;
                }

                Task.Run(async () =>
                {
                    if (await _teleMedicineViewModel.PostSendPatientMailORSMS(_upcomingAppointment.EpisodeAppointmentRequestId, string.Empty, PatientEmail))
                    {
                        _thisActivity.RunOnUiThread(() => { Toast.MakeText(_thisActivity, "Email has been sent successfully.", ToastLength.Long).Show(); });
                        SendEmailToPatientDialog.Dismiss();
                        Dialog.Dismiss();
                    }
                });
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        #endregion Send Email To Patient

        private void JoinVideoCallBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // When CheckVideoCallPermissions returns false, nothing else happens in this
                // handler.
                if (_thisActivity.CheckVideoCallPermissions())
                {
                    // The sheet closes and Common.IsVideoCallFromTelemedicine is set before
                    // navigation starts.
                    Dismiss();
                    Common.IsVideoCallFromTelemedicine = true;

                    Task.Run(async () =>
                    {
                        // Navigation to the video chat for this appointment runs on a background
                        // task after the sheet is dismissed.
                        await _teleMedicineViewModel.NavigateToVideoChat(_upcomingAppointment);
                    });
                }
            }
            catch (Exception ex)
            {
                _teleMedicineViewModel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }
    }
}
