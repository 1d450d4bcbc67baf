/*
 * Fills the demographics page of the superbill pager from the view model's PatientDemographics and
 * handles taps on the work-status toggle buttons. BindDemographic copies each field into its
 * TextView, showing "N/A" for null or empty values, attaches dial handlers to the phone and fax
 * labels, and hides or shows groups of rows by the schedule's appointment type id. The dial
 * handlers read the label text back at tap time and open the dialer through the fragment's
 * activity. The work-status handlers treat each button's current background drawable as its
 * selected or unselected state, flip it, and write the matching flag or DisabilityStatusId into
 * SupBillWorkState. Exceptions caught in BindDemographic, the dial handler and the work-status
 * handlers go to the view model's PostException instead of propagating.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Base;
using Dratador.Mobile.Droid.Converters;
using MvvmCross.Droid.Support.V4;
using Android.App;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V4.Util;
using System.Runtime.CompilerServices;
using Android.Support.V4.View;
using Android.Net;
using Newtonsoft.Json;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Dratador.Mobile.Droid.Views
{
   public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
   {
      public partial class SamplePagerAdapter : PagerAdapter
      {
         /// <summary>
         /// Writes the current PatientDemographics into the page's labels. It can be called again
         /// on the same views: handlers are detached before being attached, and each label is
         /// overwritten.
         /// </summary>
         public void BindDemographic()
         {
            // With no demographics loaded nothing is touched, so the labels keep their layout text
            // or whatever an earlier bind wrote.
            if (_superbillFragment.ViewModel.PatientDemographics != null)
            {
               // A failure partway through, such as a null nested collection or a null link in the
               // Parameter chain, stops the remaining assignments. Labels set before the failing
               // line keep their new text and later ones keep their old text.
               try
               {
                  // PracticeName has no "N/A" fallback, so a null or empty name leaves the label
                  // blank.
                  practice_name.Text = _superbillFragment.ViewModel.PatientDemographics.PracticeName; //Practice Name
                  // The four location parts are joined with commas and empty parts are not
                  // skipped. For example, address "12 Main St", empty city, state "NY" and zip
                  // "10001" give "12 Main St,,NY,10001"; null parts concatenate as empty strings.
                  location_name.Text = (_superbillFragment.ViewModel.PatientDemographics.LocationAddress + "," +
                                                           _superbillFragment.ViewModel.PatientDemographics.LocationCity +
                                                           "," + _superbillFragment.ViewModel.PatientDemographics.LocationState + "," +
                                                           _superbillFragment.ViewModel.PatientDemographics.LocationZipcode);
                  //TelephoneNumberText
                  TelephoneNumberText.Text = (string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.LocationPhoneNumber) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.LocationPhoneNumber);
                  //FaxNumberText
                  FaxNumberText.Text = (string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.LocationFax)) ? " N/A " : _superbillFragment.ViewModel.PatientDemographics.LocationFax;
                  // Both labels were just given non-empty text, since the fallbacks are "N/A" and
                  // " N/A ", so the handlers are always attached here. Filtering out the
                  // placeholder happens later, in TelephoneNumberText_Click.
                  if (!string.IsNullOrEmpty(TelephoneNumberText.Text.Trim()))
                  {
                     // Removing the handler before adding it keeps exactly one subscription, so a
                     // second BindDemographic call does not make a single tap open the dialer
                     // twice.
                     TelephoneNumberText.Click -= TelephoneNumberText_DialClick;
                     TelephoneNumberText.Click += TelephoneNumberText_DialClick;
                  }
                  if (!string.IsNullOrEmpty(FaxNumberText.Text.Trim()))
                  {
                     // The same one-subscription rule applies to the fax label, which uses the
                     // same dial path as the phone label.
                     FaxNumberText.Click -= FaxNumberText_DialClick;
                     FaxNumberText.Click += FaxNumberText_DialClick;
                  }
                  //checked_in_time
                  checked_in_time_text.Text = _superbillFragment.ViewModel.PatientDemographics.CheckedInTime == null ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.CheckedInTime.Value.ToString("MM/dd/yyyy hh:mm tt");
                  //appointment_time
                  if (_superbillFragment.ViewModel.PatientDemographics.AppointmentStartTime.HasValue)
                  {
                     // A start time in hour 0 is printed in 24-hour form, so 00:30 shows as
                     // "00:30" and not "12:30 AM". Any other hour uses the 12-hour form with
                     // AM/PM, for example 14:05 shows as "02:05 PM".
                     if (_superbillFragment.ViewModel.PatientDemographics.AppointmentStartTime.Value.Hour == 0)
                        appointment_time_text.Text = _superbillFragment.ViewModel.PatientDemographics.AppointmentStartTime == null ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.AppointmentStartTime.Value.ToString("MM/dd/yyyy HH:mm");
                     else
                        appointment_time_text.Text = _superbillFragment.ViewModel.PatientDemographics.AppointmentStartTime == null ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.AppointmentStartTime.Value.ToString("MM/dd/yyyy hh:mm tt");
                  }
                  else
                  {
                     // A missing start time shows the placeholder, which matches how the check-in
                     // time is handled above.
                     appointment_time_text.Text = "N/A";
                  }
                  //appointment_type
                  appointment_type_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.AppointmentTypeName) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.AppointmentTypeName;
                  //provider_name
                  provider_name_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.ProvoiderName) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.ProvoiderName;
                  //sv_provider_name
                  sv_provider_name_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.SVProvoiderName) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.SVProvoiderName;
                  //patient_name
                  patient_name_text.Text = _superbillFragment.ViewModel.PatientDemographics.PatientName + " (" + _superbillFragment.ViewModel.PatientDemographics.PatAccNum + ")";
                  //telephone_no
                  telephone_no_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.PhoneNumber) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.PhoneNumber;
                  //age
                  if (_superbillFragment.ViewModel.PatientDemographics.Age == null)
                     age_text.Text = "N/A";
                  else
                     age_text.Text = _superbillFragment.ViewModel.PatientDemographics.Age.ToString();
                  //dob
                  dob_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.DOB) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.DOB;

                  //case_no
                  case_no_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.LynxId) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.LynxId;
                  //case_type
                  case_type_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.CaseTypeName) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.CaseTypeName;
                  //case_status
                  case_status_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.EpisodeStatusName) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.EpisodeStatusName;
                  //accident_date
                  if (_superbillFragment.ViewModel.PatientDemographics.AccidentDate.HasValue)
                     accident_date_text.Text = _superbillFragment.ViewModel.PatientDemographics.AccidentDate == null ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.AccidentDate.Value.ToString("MM/dd/yyyy");
                  else
                     accident_date_text.Text = "N/A";
                  //insurance_type
                  insurance_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.PrimaryCarrier) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.PrimaryCarrier;
                  //copay
                  if (_superbillFragment.ViewModel.PatientDemographics.CoPay != null)
                     copay_text.Text = _superbillFragment.ViewModel.PatientDemographics.CoPay.Value.ToUSFormat();
                  else
                     copay_text.Text = "N/A";
                  //compliance
                  compliance_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.Compliance) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.Compliance;
                  //pt_appointments
                  p_t_count_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.PTAppointments) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.PTAppointments;
                  //fup_appointments
                  f_u_count_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.FUPAppointments) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.FUPAppointments;
                  //LastFUP
                  if (_superbillFragment.ViewModel.PatientDemographics.LastFUP.HasValue)
                     last_f_u_text1.Text = _superbillFragment.ViewModel.PatientDemographics.LastFUP == null ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.LastFUP.Value.ToString("MM/dd/yyyy");
                  else
                     last_f_u_text1.Text = "N/A";
                  //case_managment_notes
                  if (_superbillFragment.ViewModel.PatientDemographics.CaseManagementMemo.Count > 0)
                  {
                     // Each memo has a newline appended and the pieces are then joined with
                     // spaces, so every line after the first begins with a space. For example,
                     // memos "a" and "b" become "a\n b\n".
                     case_managment_notes_text.Text = String.Join(" ", _superbillFragment.ViewModel.PatientDemographics.CaseManagementMemo.Select(s => String.Format("{0}{1}", s, System.Environment.NewLine)).ToList());
                  }
                  else
                  {
                     // Only this empty-list branch sets the gravity, which centers the "N/A"
                     // placeholder in the notes area.
                     case_managment_notes_text.Gravity = GravityFlags.Center;
                     case_managment_notes_text.Text = "N/A";
                  }
                  //financialstatus
                  if (_superbillFragment.ViewModel.PatientDemographics.PatientPayers.Count > 0)
                  {
                     // Only payers whose BalanceAmount is above zero are listed. A null balance
                     // fails the comparison, so .Value is read only for non-null amounts. If the
                     // list has payers but none of them has a positive balance, the label becomes
                     // an empty string and not "N/A". Each entry shows the carrier, the priority
                     // name in parentheses and the amount formatted by ToUSFormat.
                     financial_status_text.Text = string.Join(" ", _superbillFragment.ViewModel.PatientDemographics.PatientPayers.Where(s => s.BalanceAmount > 0).Select(s => String.Format("Max allowed amount- {0} ({1}) {2}", s.Carrier, s.PriorityName, s.BalanceAmount.Value.ToUSFormat())).ToList());
                  }
                  else
                  {
                     // The placeholder is used only when the payer list is empty.
                     financial_status_text.Text = "N/A";
                  }
                  //pt_auth_counts_text
                  pt_auth_counts_text.Text = string.IsNullOrEmpty(_superbillFragment.ViewModel.PatientDemographics.AuthCounts) ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.AuthCounts;
                  //next_fup_text
                  if (_superbillFragment.ViewModel.PatientDemographics.NextFUP.HasValue)
                     next_fup_text.Text = _superbillFragment.ViewModel.PatientDemographics.NextFUP == null ? "N/A" : _superbillFragment.ViewModel.PatientDemographics.NextFUP.Value.ToString("MM/dd/yyyy");
                  else
                     next_fup_text.Text = "N/A";

                  //switch shown fields for certain appointment type ids
                  if (_superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 9 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 12 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 40 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 11 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 33)
                  {
                     // For schedule appointment type ids 9, 11, 12, 33 and 40, the financial
                     // status, case management notes, F/U count and DOB rows are hidden, including
                     // both their labels and their container views. For any other id this block
                     // does nothing, so those rows keep the visibility set by the layout or an
                     // earlier bind.
                     financial_status.Visibility = ViewStates.Gone;
                     case_managment_notes.Visibility = ViewStates.Gone;
                     case_managment_notes_text.Visibility = ViewStates.Gone;
                     financial_status_text.Visibility = ViewStates.Gone;

                     f_u_count_text.Visibility = ViewStates.Gone;
                     F_u_count.Visibility = ViewStates.Gone;
                     dob.Visibility = ViewStates.Gone;
                     dob_text.Visibility = ViewStates.Gone;
                     FinancialStatusView.Visibility = ViewStates.Gone;
                     FUCountView.Visibility = ViewStates.Gone;
                     DOBView.Visibility = ViewStates.Gone;

                     // The PT auth count and next F/U rows are shown in their place. Their text
                     // was already filled above for every appointment type, so only their
                     // visibility depends on the id.
                     pt_auth_counts.Visibility = ViewStates.Visible;
                     pt_auth_counts_text.Visibility = ViewStates.Visible;
                     next_fup.Visibility = ViewStates.Visible;
                     next_fup_text.Visibility = ViewStates.Visible;
                     PTAuthCountsView.Visibility = ViewStates.Visible;
                     NextFupView.Visibility = ViewStates.Visible;
                     
                  }
               }
               catch (Exception ex)
               {
                  // Binding errors are reported through the view model and the page stays partly
                  // filled.
                  _superbillFragment.ViewModel.PostException(ex);
               }
            }

         }

         /// <summary>
         /// The number is read from the label when the tap happens, so it is whatever
         /// BindDemographic last wrote, trimmed. This call sits outside any try block.
         /// </summary>
         private void TelephoneNumberText_DialClick(object sender, EventArgs e)
         {
            TelephoneNumberText_Click(sender, e, TelephoneNumberText.Text.Trim());
         }

         /// <summary>
         /// The fax label dials the same way as the phone label: its trimmed text goes to the same
         /// intent code.
         /// </summary>
         private void FaxNumberText_DialClick(object sender, EventArgs e)
         {
            TelephoneNumberText_Click(sender, e, FaxNumberText.Text.Trim());
         }

         /// <summary>
         /// Telephone Number click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void TelephoneNumberText_Click(object sender, EventArgs e, string phoneNumber)
         {
            try
            {
               // The check skips the placeholder text. The fax fallback " N/A " is trimmed to
               // "N/A" before it gets here, so it is skipped as well, and a tap on a placeholder
               // does nothing.
               if (!string.IsNullOrEmpty(phoneNumber) && !phoneNumber.Trim().Equals("N/A"))
               {
                  // The label text is appended to "tel:" without any reformatting, so the dialer
                  // receives the number exactly as it was shown.
                  Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + phoneNumber);
                  // ActionDial opens the dialer with the number filled in and does not place the
                  // call, so the user still has to confirm.
                  Intent intent = new Intent(Intent.ActionDial, uri);
                  // The intent is started from the fragment's stored activity and not from this
                  // adapter.
                  _superbillFragment._thisActivity.StartActivity(intent);
               }
            }
            catch (Exception ex)
            {
               // Errors from parsing the URI or starting the activity, for example when no dialer
               // app is present, are reported and not thrown.
               _superbillFragment.ViewModel.PostException(ex);
            }
         }

         /// <summary>
         /// currently working yes click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void CurrentlyWorkingYes_Click(object sender, EventArgs e)
         {
            try
            {
               // The button's selected state is not stored in a field. It is read by comparing the
               // constant state of the current background with that of the green outline drawable,
               // which relies on drawables loaded from the same resource sharing constant state. A
               // match means Yes is unselected, so this tap selects it: the flag becomes true, Yes
               // is filled orange and No is reset to its blue outline.
               if (CurrentlyWorkingYes.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.green_background_with_round_corner).GetConstantState())
               {
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyWorking = true;
                  CurrentlyWorkingYes.SetBackgroundResource(Resource.Drawable.orange_fill_background_with_round_corner);
                  CurrentlyWorkingYes.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                  CurrentlyWorkingNo.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyWorkingNo.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
               else
               {
                  // Yes was already filled, so this tap deselects it. The flag is set false and
                  // both buttons return to their outline look, leaving neither answer highlighted.
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyWorking = false;
                  CurrentlyWorkingYes.SetBackgroundResource(Resource.Drawable.green_background_with_round_corner);
                  CurrentlyWorkingYes.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));
                  CurrentlyWorkingNo.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyWorkingNo.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
            }
            catch (Exception ex)
            {
               // A failed state check or resource lookup is reported, and the buttons keep
               // whatever look they had reached.
               _superbillFragment.ViewModel.PostException(ex);
            }
         }
         /// <summary>
         /// Carrently working no click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void CurrentlyWorkingNo_Click(object sender, EventArgs e)
         {
            try
            {
               // No is unselected while it shows the blue outline drawable. Tapping it fills No
               // and resets Yes to its green outline.
               if (CurrentlyWorkingNo.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.blue_background_with_round_corner).GetConstantState())
               {
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyWorking = false;
                  CurrentlyWorkingNo.SetBackgroundResource(Resource.Drawable.blue_fill_background_with_round_corner);
                  CurrentlyWorkingNo.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                  CurrentlyWorkingYes.SetBackgroundResource(Resource.Drawable.green_background_with_round_corner);
                  CurrentlyWorkingYes.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));

               }
               else
               {
                  // Tapping a filled No clears the highlight from both buttons.
                  // IsPatientCorrentlyWorking is written false in both branches, so No changes
                  // only the highlight and never the stored value.
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyWorking = false;
                  CurrentlyWorkingNo.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyWorkingNo.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyWorkingYes.SetBackgroundResource(Resource.Drawable.green_background_with_round_corner);
                  CurrentlyWorkingYes.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));

               }
            }
            catch (Exception ex)
            {
               // Errors are reported through the view model, matching the other handlers.
               _superbillFragment.ViewModel.PostException(ex);
            }
         }
         /// <summary>
         /// Carrently disabled yes click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void CurrentlyDisabledYes_Click(object sender, EventArgs e)
         {
            try
            {
               // As with the working buttons, a green outline background on Yes means it is
               // unselected.
               if (CurrentlyDisabledYes.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.green_background_with_round_corner).GetConstantState())
               {
                  // Selecting Yes reveals the disability detail layout and sets the flag. No,
                  // Total, Partial and Other are then drawn as unselected outlines.
                  PatientDisableLinearLayout.Visibility = ViewStates.Visible;
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled = true;

                  CurrentlyDisabledYes.SetBackgroundResource(Resource.Drawable.orange_fill_background_with_round_corner);
                  CurrentlyDisabledYes.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                  CurrentlyDisabledNo.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledNo.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
               else
               {
                  // Deselecting Yes hides the detail layout and clears both the flag and
                  // DisabilityStatusId, so no disability type stays recorded while the answer is
                  // blank. All five buttons are reset to their outline look.
                  PatientDisableLinearLayout.Visibility = ViewStates.Gone;
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled = false;
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = null;
                  CurrentlyDisabledYes.SetBackgroundResource(Resource.Drawable.green_background_with_round_corner);
                  CurrentlyDisabledYes.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledNo.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledNo.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
            }
            catch (Exception ex)
            {
               _superbillFragment.ViewModel.PostException(ex);
            }
         }
         /// <summary>
         /// Carrently disabled no click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void CurrentlyDisabledNo_Click(object sender, EventArgs e)
         {
            try
            {
               // When No shows its blue outline it is unselected and this tap selects it. The
               // detail layout is hidden, the flag and DisabilityStatusId are cleared, and the
               // three type buttons get outline backgrounds.
               if (CurrentlyDisabledNo.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.blue_background_with_round_corner).GetConstantState())
               {
                  PatientDisableLinearLayout.Visibility = ViewStates.Gone;
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled = false;
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = null;
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledNo.SetBackgroundResource(Resource.Drawable.blue_fill_background_with_round_corner);
                  CurrentlyDisabledNo.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                  CurrentlyDisabledYes.SetBackgroundResource(Resource.Drawable.green_background_with_round_corner);
                  CurrentlyDisabledYes.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));
               }
               else
               {
                  // Tapping a filled No deselects it. The same model values are cleared as in the
                  // other branch, and every disability button, No included, returns to its outline
                  // look with outline text color.
                  PatientDisableLinearLayout.Visibility = ViewStates.Gone;
                  _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled = false;
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = null;
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledNo.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledNo.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledYes.SetBackgroundResource(Resource.Drawable.green_background_with_round_corner);
                  CurrentlyDisabledYes.SetTextColor(Android.Graphics.Color.ParseColor("#6CDB97"));
               }
            }
            catch (Exception ex)
            {
               // Errors are reported, and the model fields written before the failure keep their
               // new values.
               _superbillFragment.ViewModel.PostException(ex);
            }
         }
         /// <summary>
         /// Carrently disabled total click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void CurrentlyDisabledTotal_Click(object sender, EventArgs e)
         {
            try
            {
               // Total, Partial and Other act as a single choice that mirrors the one
               // DisabilityStatusId value. Selecting Total stores 1, fills Total and resets the
               // other two, so at most one of them is highlighted.
               if (CurrentlyDisabledTotal.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.blue_background_with_round_corner).GetConstantState())
               {
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = 1;
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_fill_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
               else
               {
                  // Tapping the filled Total again clears the choice: DisabilityStatusId becomes
                  // null and all three type buttons show their outline look.
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = null;
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
            }
            catch (Exception ex)
            {
               // Errors are reported and do not propagate.
               _superbillFragment.ViewModel.PostException(ex);
            }
         }
         /// <summary>
         /// Carrently disabled partial click event
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void CurrentlyDisabledPartial_Click(object sender, EventArgs e)
         {
            try
            {
               // Partial follows the same single-choice rule as Total, and selecting it stores 2.
               if (CurrentlyDisabledPartial.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.blue_background_with_round_corner).GetConstantState())
               {
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = 2;
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_fill_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
               else
               {
                  // Tapping the filled Partial again clears DisabilityStatusId to null and leaves
                  // all three type buttons unselected.
                  _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = null;
                  CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledPartial.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledTotal.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
                  CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.blue_background_with_round_corner);
                  CurrentlyDisabledOther.SetTextColor(Android.Graphics.Color.ParseColor("#69B1FF"));
               }
            }
            catch (Exception ex)
            {
               // Errors are reported through the view model, like in the other handlers.
               _superbillFragment.ViewModel.PostException(ex);
            }
         }
      }
   }
}
