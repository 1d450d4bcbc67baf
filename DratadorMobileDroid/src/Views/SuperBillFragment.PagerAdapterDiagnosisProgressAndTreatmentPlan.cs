/*
 * Saves and restores the treatment section of a superbill screen through the pager adapter nested
 * in the fragment. SaveExistingDiagnosisAndProgress checks that per-body-part disability choices
 * agree with the work-status disability before saving. For some appointment types it saves a TOTAL
 * work status first, and it uses the shared isSaveInProgress flag so that overlapping saves are
 * skipped. BindExistingRecommendedTreatmentPlan copies stored planned appointments and specialist
 * referrals into the spinners, text boxes and the fragment's providerDictionary. The spinner and
 * click handlers then keep the view model and that dictionary in step with what the user picks. A
 * picker dialog reports back through ProviderFilterSelected.
 */
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using MainActivity = Dratador.Mobile.Droid.Activities.MainActivity;
using Environment = System.Environment;
using Android.Widget;
using Android.Graphics;
using Android.Views.InputMethods;
using static Android.Views.View;
using Dratador.Mobile.Core.ViewModels;
using Android.Runtime;
using Android.Content;
using Android.Text;
using Android.Telephony;
using Uri = Android.Net.Uri;
using Dratador.Mobile.Core.Extensions;
using Xamarin.Essentials;
using Android.Hardware.Display;
using Android.Graphics.Pdf;
using Android.Support.V4.Graphics.Drawable;
using Android.Views.Animations;
using Android.Support.V4.View;
using Android.Provider;
using Dratador.Mobile.Core.Model.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {








        public partial class SamplePagerAdapter : PagerAdapter
        {
            /// <summary>
            /// When true, a save runs even while isSaveInProgress is set, so a save-everything pass
            /// is not blocked by a save already running.
            /// </summary>
            public bool isSaveAll = false;
            /// <summary>
            /// Holds the provider picker opened by Spine_edittext_Click. ProviderFilterSelected
            /// dismisses it, so that click must come first; if it has not, the null dismiss throws
            /// and the catch reports it.
            /// </summary>
            public TreatmentPlanDialogFragment treatmentPlanDialogFragment = null;

            /// <summary>
            /// Set to the specialty of the most recently opened provider picker.
            /// </summary>
            int SpecalityId = 0;
            /// <summary>
            /// Checks the disability entries, saves the work status when needed, then saves the
            /// diagnosis and progress data. Every failure is sent to PostException and not
            /// rethrown, so an awaiting caller always sees the task complete.
            /// </summary>
            public async Task SaveExistingDiagnosisAndProgress()
            {
                // Records whether this call claimed the in-progress flag, so that finally clears
                // only a flag this call set. A call that is skipped or passes only through
                // isSaveAll does not clear another save's flag.
                bool saveStarted = false;
                try
                {
                    // A second call made while a save is running does nothing unless isSaveAll is
                    // set.
                    if (!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        isSaveInProgress = true;
                        // The disability checks below run only for these five appointment type
                        // ids. Other types go straight to the comment copy and the save.
                        if (_superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 9 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 12 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 40 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 11 || _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 33)
                        {
                            // Looks for a row whose new disability type is the TOTAL enum name and
                            // whose degree text is exactly "100". Rows with either value null are
                            // skipped.
                            if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where((SupBIllExistingDiagnosisAndProgress s) => { return (s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null && s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName.Equals("100")); }).FirstOrDefault() != null)
                            {
                                // A TOTAL 100 row makes the work status TOTAL and fills in the
                                // appointment, episode, superbill detail and creator ids before
                                // the work status is saved.
                                _superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled = true;
                                _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = (int)DisabilityStatus.TOTAL;
                                _superbillFragment.ViewModel.SupBillWorkState.Appointmentid = _superbillFragment.ViewModel.Parameter.AppointmentId;
                                _superbillFragment.ViewModel.SupBillWorkState.EpisodeId = _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.EpisodeId;
                                _superbillFragment.ViewModel.SupBillWorkState.SuperbillDetailsid = _superbillFragment._superbillDetailsid;
                                // UserAccount.MemberId is converted to a 64-bit number. A value
                                // that cannot be converted throws, and the catch reports it.
                                _superbillFragment.ViewModel.SupBillWorkState.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                                // The note text is copied only when the note editor exists.
                                // Otherwise Notes keeps whatever it already held.
                                if (_superbillFragment.NoteSpeechToTextEditText != null)
                                {
                                    _superbillFragment.ViewModel.SupBillWorkState.Notes = _superbillFragment.NoteSpeechToTextEditText.Text.Trim();
                                }

                                var result = await _superbillFragment.ViewModel.SaveWorkStatus();

                                // Work status and notes are fetched again only after a successful
                                // save, so the view model reflects what was stored.
                                if (result)
                                {
                                    await _superbillFragment.ViewModel.GetWorkStatusAndNotes();
                                }

                            }
                            else if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId != null && _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                            {
                                ((Activity)_context).RunOnUiThread(() =>
                                {
                                    // The snackbar stays up until OK is pressed. The return inside
                                    // this lambda ends only the UI-thread action.
                                    snackbar = Snackbar.Make(rlayout, "Please select disability for any of the body part as TOTAL since disability is marked as TOTAL in work status.", Snackbar.LengthIndefinite).SetAction("OK", (v) => { snackbar.Dismiss(); });
                                    snackbar.Show();
                                    return;
                                });
                                // This return stops the method, so nothing is saved. The finally
                                // block still clears the in-progress flag.
                                return;
                            }

                            // Runs after the branch above, so a work status just set to TOTAL is
                            // checked too. For example, one row TOTAL 100 plus another row TOTAL
                            // 50 sets the status to TOTAL and then blocks the save here.
                            if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where((SupBIllExistingDiagnosisAndProgress s) => { return (s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null && s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName != "100"); }).FirstOrDefault() != null)
                            {
                                // A TOTAL row with a degree other than 100 blocks the save only
                                // when the work status is TOTAL.
                                if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId != null && _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                                {
                                    ((Activity)_context).RunOnUiThread(() =>
                                    {
                                        snackbar = Snackbar.Make(rlayout, "Please ensure that disability status is TOTAL if % of Disability is selected as 100% or wise versa.", Snackbar.LengthIndefinite).SetAction("OK", (v) => { snackbar.Dismiss(); });
                                        snackbar.Show();
                                        return;
                                    });
                                    // This leaves the method without saving diagnosis and
                                    // progress.
                                    return;
                                }
                            }



                            // True when no row names PARTIAL. Together with the next check, a
                            // PARTIAL work status needs at least one PARTIAL row.
                            if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where((SupBIllExistingDiagnosisAndProgress s) => { return (s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null && s.NewDisabilityTypeName.Equals(DisabilityStatus.PARTIAL.ToString())); }).FirstOrDefault() == null)
                            {
                                // A null DisabilityStatusId never matches, so an unset work status
                                // never blocks here.
                                if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId != null && _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.PARTIAL)
                                {
                                    ((Activity)_context).RunOnUiThread(() =>
                                    {
                                        snackbar = Snackbar.Make(rlayout, "Please select disability for any of the body part as PARTIAL since disability is marked as PARTIAL in work status.", Snackbar.LengthIndefinite).SetAction("OK", (v) => { snackbar.Dismiss(); });
                                        snackbar.Show();
                                        return;
                                    });
                                    return;
                                }

                            }


                            // Same rule for OTHER: if the work status is OTHER, at least one row
                            // must name OTHER.
                            if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where((SupBIllExistingDiagnosisAndProgress s) => { return (s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null && s.NewDisabilityTypeName.Equals(DisabilityStatus.OTHER.ToString())); }).FirstOrDefault() == null)
                            {
                                // When both the work status and the rows are missing OTHER,
                                // nothing blocks and the save goes ahead.
                                if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId != null && _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.OTHER)
                                {
                                    ((Activity)_context).RunOnUiThread(() =>
                                    {
                                        snackbar = Snackbar.Make(rlayout, "Please select disability for any of the body part as OTHER since disability is marked as OTHER in work status.", Snackbar.LengthIndefinite).SetAction("OK", (v) => { snackbar.Dismiss(); });
                                        snackbar.Show();
                                        return;
                                    });
                                    return;
                                }
                            }
                        }
                        // An empty comment leaves the view model's existing comment as it is
                        // instead of clearing it.
                        if (!string.IsNullOrEmpty(_superbillFragment.DiagnosisandProgressCommentsAdded))
                        {
                            _superbillFragment.ViewModel.ExistingDPOthersComment = _superbillFragment.DiagnosisandProgressCommentsAdded;
                        }
                        // Body parts by side are updated before the save, and both are awaited in
                        // order, so the save uses the updated body parts.
                        await _superbillFragment.ViewModel.UpdatedBodypartsBySide();
                        await _superbillFragment.ViewModel.SaveDiagnosisAndProgress();

                        // Clears the flag on the normal path. The finally block covers early
                        // returns and exceptions.
                        isSaveInProgress = false;

                    }

                }
                catch (Exception ex)
                {
                    // Exceptions are reported rather than thrown, including those from the
                    // view-model saves.
                    _superbillFragment.ViewModel.PostException(ex);

                }
                finally
                {
                    // Only a call that set saveStarted clears the flag. A call skipped by the
                    // guard leaves the running save's flag alone.
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }
            /// <summary>
            /// Shared static spinner items. Position 0 is the "Select" placeholder, and "N weeks"
            /// sits at position N-1 (for example "3 weeks" at 2). The handlers read the leading
            /// number of the chosen text.
            /// </summary>
            public static List<string> Physical_TherapyXweeks = new List<string>() { "Select", "2 weeks", "3 weeks", "4 weeks", "5 weeks", "6 weeks", "7 weeks", "8 weeks", "9 weeks", "10 weeks", "11 weeks", "12 weeks", "13 weeks", "14 weeks", "15 weeks", "16 weeks", "17 weeks", "18 weeks", "19 weeks", "20 weeks" };
            /// <summary>
            /// "N days" sits at position N-1, from "2 days" at 1 to "20 days" at 19. A value of 1
            /// or 0 has no entry here.
            /// </summary>
            public static List<string> Physical_TherapyWeeks = new List<string>() { "Select", "2 days", "3 days", "4 days", "5 days", "6 days", "7 days", "8 days", "9 days", "10 days", "11 days", "12 days", "13 days", "14 days", "15 days", "16 days", "17 days", "18 days", "19 days", "20 days" };
            /// <summary>
            /// Starts with "0 weeks" at position 1, then "2 weeks" at 2. A value N of 2 or more
            /// sits at position N, so "1 weeks" has no entry.
            /// </summary>
            public static List<string> follow_up_Xweeks = new List<string>() { "Select", "0 weeks", "2 weeks", "3 weeks", "4 weeks", "5 weeks", "6 weeks", "7 weeks", "8 weeks", "9 weeks", "10 weeks", "11 weeks", "12 weeks", "13 weeks", "14 weeks", "15 weeks", "16 weeks", "17 weeks", "18 weeks", "19 weeks", "20 weeks" };
            /// <summary>
            /// "N days" sits at position N+1, so "0 days" is at 1 and "20 days" is at 21.
            /// </summary>
            public static List<string> follow_up_weeks = new List<string>() { "Select", "0 days", "1 days", "2 days", "3 days", "4 days", "5 days", "6 days", "7 days", "8 days", "9 days", "10 days", "11 days", "12 days", "13 days", "14 days", "15 days", "16 days", "17 days", "18 days", "19 days", "20 days" };


            /// <summary>
            /// Fills the treatment-plan spinners and specialist fields from the stored planned
            /// appointments, and rebuilds providerDictionary from the stored referrals. Errors,
            /// including a null referral list, go to PostException and stop the remaining binding.
            /// </summary>
            public void BindExistingRecommendedTreatmentPlan()
            {
                try
                {
                    // With no planned-appointment data, nothing is bound and providerDictionary
                    // keeps its current contents.
                    if (_superbillFragment.ViewModel.SuperBillPlannedAppointments != null && _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments != null)
                    {
                        foreach (var RecommendedTreatmentPlanList in _superbillFragment.ViewModel.SuperBillPlannedAppointments.PlannedAppointments)
                        {
                            // Rows with type id 9 feed the physical-therapy spinners. Rows with
                            // type id 1 feed the follow-up spinners. Other rows are ignored.
                            if (RecommendedTreatmentPlanList.AppointmentTypeId == 9)
                            {
                                // Builds the list text from the stored number and stores its list
                                // position. For example, 3 per week gives "3 weeks", found at
                                // position 2. A number with no entry gives -1, which is then
                                // passed to SetSelection.
                                _superbillFragment.ViewModel.TreatmentplanPTxWeek = Physical_TherapyXweeks.IndexOf(RecommendedTreatmentPlanList.NumberOfAppointmentsPerWeek.ToString() + " weeks");
                                _superbillFragment.Physical_Therapy_x_weeks_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanPTxWeek);
                                // NumberOfWeeks is matched against the days list. For example, 6
                                // gives "6 days" at position 5.
                                _superbillFragment.ViewModel.TreatmentplanPTWeek = Physical_TherapyWeeks.IndexOf(RecommendedTreatmentPlanList.NumberOfWeeks.ToString() + " days");
                                _superbillFragment.Physical_Therapy_weeks_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanPTWeek);
                            }

                            if (RecommendedTreatmentPlanList.AppointmentTypeId == 1)
                            {
                                // Follow-up weeks: for example, 4 gives "4 weeks" at position 4,
                                // because "0 weeks" shifts the list by one.
                                _superbillFragment.ViewModel.TreatmentplanFUxWeek = follow_up_Xweeks.IndexOf(RecommendedTreatmentPlanList.NumberOfAppointmentsPerWeek.ToString() + " weeks");
                                _superbillFragment.follow_up_x_weeks_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanFUxWeek);
                                // Follow-up days: for example, 0 gives "0 days" at position 1.
                                _superbillFragment.ViewModel.TreatmentplanFUWeek = follow_up_weeks.IndexOf(RecommendedTreatmentPlanList.NumberOfWeeks.ToString() + " days");
                                _superbillFragment.follow_up_spinner.SetSelection(_superbillFragment.ViewModel.TreatmentplanFUWeek);
                            }

                        }

                        // Cleared before the loop so that the referrals rebuild the dictionary
                        // from scratch.
                        _superbillFragment.providerDictionary.Clear();
                        // Each referral fills the text field for its type. A remove button is
                        // shown only when the provider name is not empty.
                        foreach (var SpecialistReferralsList in _superbillFragment.ViewModel.SuperBillPlannedAppointments.SpecialistReferrals)
                        {
                            if (SpecialistReferralsList.SpecialistReferralId == (int)SpecialistSaveType.SPINE)
                            {
                                _superbillFragment.spine_edittext.Text = SpecialistReferralsList.ProviderName;
                                if (!string.IsNullOrEmpty(_superbillFragment.spine_edittext.Text))
                                {
                                    _superbillFragment.spine_text_remove.Visibility = ViewStates.Visible;
                                }
                            }


                            if (SpecialistReferralsList.SpecialistReferralId == (int)SpecialistSaveType.ORTHOPEDIC)
                            {
                                _superbillFragment.Ortho_edittext.Text = SpecialistReferralsList.ProviderName;
                                if (!string.IsNullOrEmpty(_superbillFragment.Ortho_edittext.Text))
                                {
                                    _superbillFragment.ortho_text_remove.Visibility = ViewStates.Visible;
                                }
                            }

                            if (SpecialistReferralsList.SpecialistReferralId == (int)SpecialistSaveType.PAINMANAGEMENT)
                            {
                                _superbillFragment.Pain_edittext.Text = SpecialistReferralsList.ProviderName;
                                if (!string.IsNullOrEmpty(_superbillFragment.Pain_edittext.Text))
                                {
                                    _superbillFragment.Pain_text_remove.Visibility = ViewStates.Visible;
                                }
                            }

                            if (SpecialistReferralsList.SpecialistReferralId == (int)SpecialistSaveType.PODIATRY)
                            {
                                _superbillFragment.Podiatry_edittext.Text = SpecialistReferralsList.ProviderName;
                                if (!string.IsNullOrEmpty(_superbillFragment.Podiatry_edittext.Text))
                                {
                                    _superbillFragment.podiatry_text_remove.Visibility = ViewStates.Visible;
                                }
                            }

                            if (SpecialistReferralsList.SpecialistReferralId == (int)SpecialistSaveType.OTHER)
                            {
                                _superbillFragment.Other_edittext.Text = SpecialistReferralsList.ProviderName;
                                if (!string.IsNullOrEmpty(_superbillFragment.Other_edittext.Text))
                                {
                                    _superbillFragment.others_text_remove.Visibility = ViewStates.Visible;
                                }
                            }

                            // Maps the referral id to its SpecialistSaveType name, then parses
                            // that name as SpecialistType. The key therefore uses SpecialistType
                            // numbering, which matches the ids used by the picker and the remove
                            // handler.
                            int specalityId = Convert.ToInt32((SpecialistType)Enum.Parse(typeof(SpecialistType), ((SpecialistSaveType)Enum.Parse(typeof(SpecialistSaveType), SpecialistReferralsList.SpecialistReferralId.ToString())).ToString()));
                            // Add throws on a repeated key. Two referrals that map to the same
                            // specialty end the loop in the catch, and the later referrals are not
                            // bound.
                            _superbillFragment.providerDictionary.Add(specalityId, new SpecialistReferralMember { Id = (long)SpecialistReferralsList.MemberId, Name = SpecialistReferralsList.ProviderName });
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Reports binding errors. Whatever was set before the error stays on screen.
                    _superbillFragment.ViewModel.PostException(ex);

                }
            }












            /// <summary>
            /// Stores the chosen text and turns it into the physical-therapy per-week value.
            /// "Select" maps to 0.
            /// </summary>
            private void Physical_Therapy_x_weeks_spinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
            {
                try
                {

                    // A null selection throws here, and the catch reports it.
                    _superbillFragment.PhysicalTherapyXWeeksSelectedItem = _superbillFragment.Physical_Therapy_x_weeks_spinner.SelectedItem.ToString();

                    if (_superbillFragment.PhysicalTherapyXWeeksSelectedItem == "Select")
                    {
                        _superbillFragment.ViewModel.TreatmentplanPTxWeek = 0;
                    }
                    else
                    {
                        // Takes the number before the first space, so "5 weeks" gives 5. Every
                        // non-placeholder entry starts with a number.
                        _superbillFragment.ViewModel.TreatmentplanPTxWeek = Convert.ToInt32(_superbillFragment.Physical_Therapy_x_weeks_spinner.SelectedItem.ToString().Split(' ')[0]);

                    }
                }
                catch (Exception ex)
                {

                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Returns true when both physical-therapy spinners are past the placeholder or both
            /// are on it. It returns false, with a toast, when only one is set. It also returns
            /// false, without a message, when either spinner is missing.
            /// </summary>
            public bool RecommendedTreatmentPlanValidation_Physical_Theorapy()
            {
                // Missing spinners count as invalid rather than as an empty plan.
                if (_superbillFragment.Physical_Therapy_weeks_spinner != null && _superbillFragment.Physical_Therapy_x_weeks_spinner != null)
                {
                    // Position 0 is "Select". A days choice without a per-week choice fails here.
                    if (_superbillFragment.Physical_Therapy_weeks_spinner.SelectedItemPosition > 0 && _superbillFragment.Physical_Therapy_x_weeks_spinner.SelectedItemPosition <= 0)
                    {
                        ((Activity)_context).RunOnUiThread(() =>
                        {
                            Toast.MakeText(_context, "please enter valid data in Recommended Treatment Plan.", ToastLength.Long).Show();
                            return;
                        });

                        // The toast is queued on the UI thread, and the result returns at once
                        // without waiting for it.
                        return false;
                    }
                    else if (_superbillFragment.Physical_Therapy_x_weeks_spinner.SelectedItemPosition > 0 && _superbillFragment.Physical_Therapy_weeks_spinner.SelectedItemPosition <= 0)
                    {
                        ((Activity)_context).RunOnUiThread(() =>
                        {
                            Toast.MakeText(_context, "please enter valid data in Recommended Treatment Plan.", ToastLength.Long).Show();
                            return;
                        });

                        return false;
                    }
                    else
                        return true;


                }
                else
                    return false;
            }

            /// <summary>
            /// Same parsing as the per-week handler, for the physical-therapy days spinner. For
            /// example, "12 days" gives 12 and "Select" gives 0.
            /// </summary>
            private void Physical_Therapy_weeks_spinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
            {
                try
                {

                    _superbillFragment.PhysicalTherapyWeeksSelectedItem = _superbillFragment.Physical_Therapy_weeks_spinner.SelectedItem.ToString();

                    if (_superbillFragment.PhysicalTherapyWeeksSelectedItem == "Select")
                    {
                        _superbillFragment.ViewModel.TreatmentplanPTWeek = 0;
                    }
                    else
                    {
                        _superbillFragment.ViewModel.TreatmentplanPTWeek = Convert.ToInt32(_superbillFragment.Physical_Therapy_weeks_spinner.SelectedItem.ToString().Split(' ')[0]);

                    }
                }
                catch (Exception ex)
                {

                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Follow-up per-week handler. "0 weeks" parses to 0, the same value the "Select"
            /// placeholder maps to.
            /// </summary>
            private void Follow_up_x_weeks_spinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
            {
                try
                {

                    _superbillFragment.FollowUpXWeeksSelectedItem = _superbillFragment.follow_up_x_weeks_spinner.SelectedItem.ToString();

                    if (_superbillFragment.FollowUpXWeeksSelectedItem == "Select")
                    {
                        _superbillFragment.ViewModel.TreatmentplanFUxWeek = 0;
                    }
                    else
                    {
                        _superbillFragment.ViewModel.TreatmentplanFUxWeek = Convert.ToInt32(_superbillFragment.follow_up_x_weeks_spinner.SelectedItem.ToString().Split(' ')[0]);
                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Follow-up days handler. Both "0 days" and "Select" store 0.
            /// </summary>
            private void Follow_up_spinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
            {
                try
                {

                    _superbillFragment.FollowUpWeeksSelectedItem = _superbillFragment.follow_up_spinner.SelectedItem.ToString();

                    if (_superbillFragment.FollowUpWeeksSelectedItem == "Select")
                    {
                        _superbillFragment.ViewModel.TreatmentplanFUWeek = 0;
                    }
                    else
                    {
                        // For example, "7 days" splits to "7", which is stored as 7.
                        _superbillFragment.ViewModel.TreatmentplanFUWeek = Convert.ToInt32(_superbillFragment.follow_up_spinner.SelectedItem.ToString().Split(' ')[0]);
                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Clears one specialist field. The extra parameters show it is wired through a lambda
            /// that supplies the specialty key and the editor to clear.
            /// </summary>
            private void Spine_text_remove_Click(object sender, EventArgs e, int specalityId, EditText specialityEditor)
            {
                try
                {
                    // The sender must be the remove TextView itself. Any other sender type fails
                    // this cast, and the catch reports it.
                    TextView spinetextremove = (TextView)sender;
                    // The button is hidden only when the field had text. If it was already empty,
                    // the button's visibility is left unchanged.
                    if (!string.IsNullOrEmpty(specialityEditor.Text))
                    {
                        spinetextremove.Visibility = ViewStates.Gone;
                    }

                    specialityEditor.Text = string.Empty;
                    // Removing a key that is not present does nothing, so repeated clicks are
                    // harmless.
                    _superbillFragment.providerDictionary.Remove(specalityId);

                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }



            /// <summary>
            /// Starts loading specialists for the chosen specialty and opens the picker dialog for
            /// it.
            /// </summary>
            private void Spine_edittext_Click(object sender, EventArgs e, int specalityId)
            {
                try
                {


                    // The load is started in the background and not awaited, so the dialog may
                    // open before the member list arrives. An exception inside this task does not
                    // reach the catch below.
                    Task.Run(async () =>
                    {
                        await _superbillFragment.ViewModel.GetSpecialistMembersForSupBill(string.Empty, specalityId);
                    });


                    // Records which specialty the open picker belongs to.
                    SpecalityId = specalityId;
                    // Uses the activity's fragment manager, so _context must be an Activity.
                    FragmentTransaction xfragmentTransaction = ((Activity)_context).FragmentManager.BeginTransaction();
                    // The adapter passes itself to the dialog, which calls ProviderFilterSelected
                    // when a provider is chosen.
                    treatmentPlanDialogFragment = new TreatmentPlanDialogFragment(specalityId, _superbillFragment.ViewModel, this);

                    // Showing the dialog replaces the reference held in
                    // treatmentPlanDialogFragment. ProviderFilterSelected dismisses whichever
                    // dialog was opened last.
                    treatmentPlanDialogFragment.Show(xfragmentTransaction, "Dialog Fragment");

                    // Hides the soft keyboard after the picker opens.
                    HideSoftInputWindow(_superbillFragment.spine_edittext);

                }

                catch (Exception ex)
                {

                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Called by the picker with the chosen provider. It closes the dialog, writes the name
            /// into the matching field and records the choice under the SpecialistType key.
            /// </summary>
            public void ProviderFilterSelected(string specalistname, long specalistID, int _specalityId)
            {
                try
                {
                    // Dismisses first, so the dialog closes even if a later step throws.
                    treatmentPlanDialogFragment.Dismiss();
                    // The specialty is compared with SpecialistType values, the same key space
                    // that BindExistingRecommendedTreatmentPlan builds. An unmatched id still
                    // reaches the dictionary below, but no field is filled.
                    if (_specalityId == (int)(SpecialistType.SPINE))
                    {
                        _superbillFragment.spine_edittext.Text = specalistname;
                        if (!string.IsNullOrEmpty(_superbillFragment.spine_edittext.Text))
                        {
                            _superbillFragment.spine_text_remove.Visibility = ViewStates.Visible;
                        }
                    }
                    if (_specalityId == (int)(SpecialistType.ORTHOPEDIC))
                    {
                        _superbillFragment.Ortho_edittext.Text = specalistname;
                        if (!string.IsNullOrEmpty(_superbillFragment.Ortho_edittext.Text))
                        {
                            _superbillFragment.ortho_text_remove.Visibility = ViewStates.Visible;
                        }
                    }
                    if (_specalityId == (int)(SpecialistType.PAINMANAGEMENT))
                    {
                        _superbillFragment.Pain_edittext.Text = specalistname;
                        if (!string.IsNullOrEmpty(_superbillFragment.Pain_edittext.Text))
                        {
                            _superbillFragment.Pain_text_remove.Visibility = ViewStates.Visible;
                        }
                    }
                    if (_specalityId == (int)(SpecialistType.PODIATRY))
                    {
                        _superbillFragment.Podiatry_edittext.Text = specalistname;
                        if (!string.IsNullOrEmpty(_superbillFragment.Podiatry_edittext.Text))
                        {
                            _superbillFragment.podiatry_text_remove.Visibility = ViewStates.Visible;
                        }
                    }
                    if (_specalityId == (int)(SpecialistType.OTHER))
                    {
                        _superbillFragment.Other_edittext.Text = specalistname;
                        if (!string.IsNullOrEmpty(_superbillFragment.Other_edittext.Text))
                        {
                            _superbillFragment.others_text_remove.Visibility = ViewStates.Visible;
                        }
                    }

                    // Removing the key first lets a new pick replace the earlier one, so Add does
                    // not throw on a second choice for the same specialty.
                    if (_superbillFragment.providerDictionary.ContainsKey(_specalityId))
                    {
                        _superbillFragment.providerDictionary.Remove(_specalityId);
                    }
                    // The dictionary keeps one provider per specialty. Later reads see the latest
                    // pick or the bound referral.
                    _superbillFragment.providerDictionary.Add(_specalityId, new SpecialistReferralMember() { Id = specalistID, Name = specalistname });
                }
                catch (Exception ex)
                {

                    // Errors, including a dialog that was never opened, are reported here, and
                    // providerDictionary is left unchanged.
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }



        }
    }
}
