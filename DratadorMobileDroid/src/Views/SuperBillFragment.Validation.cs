/*
 * Checks the super bill entries and returns false, with a message to the user, when the
 * work-status disability does not agree with the per-body-part disability rows, or when only one
 * of the two treatment-plan spinners has a choice. WorkStatusvalidation reads three things from
 * the view model: the schedule's appointment type, the existing diagnosis-and-progress list and
 * the work state. It then runs a fixed chain of checks in which the first mismatch shows a modal
 * alert and returns, so the order of the checks decides which message the user sees.
 * RecommendedTreatmentPlanValidation reads two spinner fields of the fragment and reports a
 * mismatch with a centered toast. Both methods return true when nothing fails, and neither writes
 * to the view model.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        /*Below code is used for Validation work status*/
        public bool WorkStatusvalidation()
        {
            // Only these five appointment types are validated. Any other type skips the diagnosis
            // list and work state entirely and falls through to return true.
            if (ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == (int)TwPHPHelperEnums.AppointmentTypes.InitialExamGpPsych ||
                    ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == (int)TwPHPHelperEnums.AppointmentTypes.FollowupExamGpPsych ||
                    ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == (int)TwPHPHelperEnums.AppointmentTypes.FollowupExamGPSpec ||
                    ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == (int)TwPHPHelperEnums.AppointmentTypes.FollowupExamGpFP ||
                    ViewModel.Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == (int)TwPHPHelperEnums.AppointmentTypes.InitialExamGpFp)
            {
                // With no diagnosis-and-progress data, the else branch rejects any work status of
                // TOTAL, PARTIAL or OTHER, since there is no body part row to match it.
                if (ViewModel.SupBIllExistingDiagnosisAndProgress != null)
                {
                    // True when no row has type name exactly "TOTAL" together with degree exactly
                    // "100". Rows where either name is null are ignored. The type name is compared
                    // to the enum member's name with case-sensitive string equality, and the
                    // degree is a string compare, so a value such as "100.0" or "100%" does not
                    // count as 100.
                    if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                        s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                        s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName == "100").ToList().ToList().FirstOrDefault() == null)
                    {
                        // A TOTAL row whose degree is not "100" cannot go with a TOTAL work
                        // status. Example: a single row TOTAL at "50" with work status TOTAL stops
                        // here with the 100%-or-vice-versa message.
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                            s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName != "100").ToList().FirstOrDefault() != null)
                        {
                            // DisabilityStatusId is nullable, and a null id fails every status
                            // test in this method, so an unset work status never raises any of
                            // these alerts.
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                            {
                                // _thisActivity supplies the dialog's context. The same dialog
                                // setup is repeated for every alert in this method.
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                // Non-cancelable and ignoring touches outside, so the back key and
                                // outside taps leave it open and only OK closes it.
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please ensure that disability status is TOTAL if % of Disability is selected as 100% or wise versa.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    // The button only dismisses the dialog; it does not rerun
                                    // validation or change any value.
                                    alert.Dismiss();
                                });
                                // Show does not block, so the method returns false at once while
                                // the dialog stays on screen.
                                alert.Show();
                                // Returning here skips every later rule, so one call shows at most
                                // one alert.
                                return false;
                            }
                        }
                        // Inside this branch this condition always holds. A TOTAL work status that
                        // reaches it therefore means no TOTAL row with both names set exists at
                        // all, because the previous check already returned for TOTAL rows not at
                        // "100".
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                            s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName.Equals("100")).FirstOrDefault() == null)
                        {
                            // Same null guard and cast as above; only a work status of TOTAL
                            // triggers this message.
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please select disability for any of the body part as TOTAL since disability is marked as TOTAL in work status.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                        // A PARTIAL work status needs at least one row typed PARTIAL. For PARTIAL
                        // the degree value is not compared, only required to be non-null.
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                            s.NewDisabilityTypeName.Equals(DisabilityStatus.PARTIAL.ToString())).FirstOrDefault() == null)
                        {
                            // Reached only when no row is typed PARTIAL, so any PARTIAL work
                            // status is rejected here.
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.PARTIAL)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please select disability for any of the body part as PARTIAL since disability is marked as PARTIAL in work status.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                        // Same rule for OTHER: a work status of OTHER is rejected unless some row
                        // is typed OTHER with both names set.
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                            s.NewDisabilityTypeName.Equals(DisabilityStatus.OTHER.ToString())).FirstOrDefault() == null)
                        {
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.OTHER)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please select disability for any of the body part as OTHER since disability is marked as OTHER in work status.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Reached when at least one row is TOTAL at "100". The work status must
                        // then not be PARTIAL or OTHER; a TOTAL or unset work status passes on to
                        // the second pass below.
                        if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.PARTIAL)
                        {
                            AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                            AlertDialog alert = builder.Create();
                            alert.SetTitle("Info");
                            alert.SetCancelable(false);
                            alert.SetCanceledOnTouchOutside(false);
                            alert.SetMessage("Please select disability type as TOTAL in work status since there is a body part with disability as TOTAL.");
                            alert.SetIcon(Resource.Drawable.product);
                            alert.SetButton("OK", (c, ev) =>
                            {
                                alert.Dismiss();
                            });
                            alert.Show();
                            return false;
                        }
                        // Shows the same TOTAL message as the PARTIAL case, since either status
                        // conflicts with a body part at TOTAL 100.
                        if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.OTHER)
                        {
                            AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                            AlertDialog alert = builder.Create();
                            alert.SetTitle("Info");
                            alert.SetCancelable(false);
                            alert.SetCanceledOnTouchOutside(false);
                            alert.SetMessage("Please select disability type as TOTAL in work status since there is a body part with disability as TOTAL.");
                            alert.SetIcon(Resource.Drawable.product);
                            alert.SetButton("OK", (c, ev) =>
                            {
                                alert.Dismiss();
                            });
                            alert.Show();
                            return false;
                        }
                    }
                    // Second pass, run only when nothing above returned, split on whether any row
                    // is typed PARTIAL with both names set.
                    if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.ToList().Where(s =>
                        s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                        s.NewDisabilityTypeName.Equals(DisabilityStatus.PARTIAL.ToString())).FirstOrDefault() == null)
                    {
                        // Example reaching here: rows TOTAL at "100" and TOTAL at "50", no PARTIAL
                        // row, work status TOTAL. The first block let this pass because a TOTAL
                        // 100 row exists, but this check rejects the extra TOTAL row whose degree
                        // is not "100".
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                            s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName != "100").FirstOrDefault() != null)
                        {
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please ensure that disability status is TOTAL if % of Disability is selected as 100% or wise versa.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                        // Repeats the first block's TOTAL, PARTIAL and OTHER rules in the same
                        // order; each needs a matching row when the work status names that type.
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null &&
                            s.NewDisabilityTypeName.Equals(DisabilityStatus.TOTAL.ToString()) && s.NewDegreeOfDisabilityName.Equals("100")).FirstOrDefault() == null)
                        {
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please select disability for any of the body part as TOTAL since disability is marked as TOTAL in work status.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                        // The enclosing condition already means no PARTIAL row exists, so this
                        // test holds whenever it is reached.
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                          s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null && s.NewDisabilityTypeName.Equals(DisabilityStatus.PARTIAL.ToString())).FirstOrDefault() == null)
                        {
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.PARTIAL)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please select disability for any of the body part as PARTIAL since disability is marked as PARTIAL in work status.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                        // OTHER rule of the second pass, same matching as the first: type name
                        // "OTHER" and both names non-null.
                        if (ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Where(s =>
                            s.NewDisabilityTypeName != null && s.NewDegreeOfDisabilityName != null && s.NewDisabilityTypeName.Equals(DisabilityStatus.OTHER.ToString())).FirstOrDefault() == null)
                        {
                            if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.OTHER)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                                AlertDialog alert = builder.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("Please select disability for any of the body part as OTHER since disability is marked as OTHER in work status.");
                                alert.SetIcon(Resource.Drawable.product);
                                alert.SetButton("OK", (c, ev) =>
                                {
                                    alert.Dismiss();
                                });
                                alert.Show();
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // When a PARTIAL row exists, an OTHER work status is rejected. Example:
                        // rows PARTIAL and OTHER with work status OTHER pass the earlier OTHER
                        // check, because an OTHER row exists, but stop here with the PARTIAL
                        // message.
                        if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.OTHER)
                        {
                            AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                            AlertDialog alert = builder.Create();
                            alert.SetTitle("Info");
                            alert.SetCancelable(false);
                            alert.SetCanceledOnTouchOutside(false);
                            alert.SetMessage("Please select disability type as PARTIAL in work status since there is a body part with disability as PARTIAL.");
                            alert.SetIcon(Resource.Drawable.product);
                            alert.SetButton("OK", (c, ev) =>
                            {
                                alert.Dismiss();
                            });
                            alert.Show();
                            return false;
                        }
                    }
                }
                else
                {
                    // No diagnosis data: the three statuses are tested in turn, each with its own
                    // message naming that status.
                    if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.TOTAL)
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                        AlertDialog alert = builder.Create();
                        alert.SetTitle("Info");
                        alert.SetCancelable(false);
                        alert.SetCanceledOnTouchOutside(false);
                        alert.SetMessage("Please select disability for any of the body part as TOTAL since disability is marked as TOTAL in work status.");
                        alert.SetIcon(Resource.Drawable.product);
                        alert.SetButton("OK", (c, ev) =>
                        {
                            alert.Dismiss();
                        });
                        alert.Show();
                        return false;
                    }
                    if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.PARTIAL)
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                        AlertDialog alert = builder.Create();
                        alert.SetTitle("Info");
                        alert.SetCancelable(false);
                        alert.SetCanceledOnTouchOutside(false);
                        alert.SetMessage("Please select disability for any of the body part as PARTIAL since disability is marked as PARTIAL in work status.");
                        alert.SetIcon(Resource.Drawable.product);
                        alert.SetButton("OK", (c, ev) =>
                        {
                            alert.Dismiss();
                        });
                        alert.Show();
                        return false;
                    }
                    if (ViewModel.SupBillWorkState.DisabilityStatusId != null && (int)ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatus.OTHER)
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(_thisActivity);
                        AlertDialog alert = builder.Create();
                        alert.SetTitle("Info");
                        alert.SetCancelable(false);
                        alert.SetCanceledOnTouchOutside(false);
                        alert.SetMessage("Please select disability for any of the body part as OTHER since disability is marked as OTHER in work status.");
                        alert.SetIcon(Resource.Drawable.product);
                        alert.SetButton("OK", (c, ev) =>
                        {
                            alert.Dismiss();
                        });
                        alert.Show();
                        return false;
                    }
                }
            }
            // Reached when the appointment type is not among those checked, when the work status
            // id is null, or when no rule above found a mismatch.
            return true;
        }

        /// <summary>
        /// Validating Recommended Treatment Plan for physical therapy x weeks
        /// </summary>
        public bool RecommendedTreatmentPlanValidation()
        {
            // Both spinners must exist, or the check is skipped and true is returned. The
            // braceless else-if belongs to the inner if, so both tests sit under this null check.
            if (Physical_Therapy_weeks_spinner != null && Physical_Therapy_x_weeks_spinner != null)
                if (Physical_Therapy_weeks_spinner.SelectedItemPosition > 0 && Physical_Therapy_x_weeks_spinner.SelectedItemPosition <= 0)
                {
                    // A position of 0 or less counts as no choice, which includes -1 when nothing
                    // is selected. Example: Physical_Therapy_weeks_spinner at 2 and
                    // Physical_Therapy_x_weeks_spinner at 0 fail here. Both at 0, or both above 0,
                    // pass.
                    Toast toast = Toast.MakeText(this.Context, "please enter valid data in Recommended Treatment Plan.", ToastLength.Long);
                    // Center gravity with zero offsets puts the toast in the middle of the screen.
                    // Unlike the alerts above, the toast needs no dismissal.
                    toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
                    toast.Show();
                    return false;
                }
                else if (Physical_Therapy_x_weeks_spinner.SelectedItemPosition > 0 && Physical_Therapy_weeks_spinner.SelectedItemPosition <= 0)
                {
                    // The mirror case: only Physical_Therapy_x_weeks_spinner has a choice. It
                    // shows the same message, so the user is not told which spinner is missing.
                    Toast toast = Toast.MakeText(this.Context, "please enter valid data in Recommended Treatment Plan.", ToastLength.Long);
                    toast.SetGravity(Android.Views.GravityFlags.Center, 0, 0);
                    toast.Show();
                    return false;
                }
            // Both spinners unset, both set, or either spinner null all end here as valid.
            return true;
        }
    }
}
