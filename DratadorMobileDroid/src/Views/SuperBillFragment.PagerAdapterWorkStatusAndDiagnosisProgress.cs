/*
 * Drives the work-status and diagnosis-and-progress pages of the superbill pager. Toggle buttons
 * keep their selection only in their background drawable, and each click handler reads that
 * drawable to decide whether to select or clear, then writes the matching field on the view
 * model's SupBillWorkState. LoadExistigWorkStatus goes the other way, painting buttons from a
 * state object that has already been loaded. SaveWorkStatus stamps identifiers onto that state and
 * hands it to SaveSuperBill, guarded by a shared in-progress flag. The diagnosis handlers switch
 * between a read-only list and an editable list, and after the OK button saves,
 * BindExistingDiagnosisAndProgressView rebuilds the read-only list's adapter.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Speech;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Format;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Config;
using FFImageLoading.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Views;
using Plugin.CurrentActivity;
using Square.Timessquare;
using StickyListHeaders;
using Syncfusion.Android.Buttons;
using Syncfusion.SfBusyIndicator.Android;
using Syncfusion.SfDataGrid;
using Syncfusion.SfExpander;
using Syncfusion.SfRadialMenu;
using Syncfusion.SfRating.Android;
using Syncfusion.SfSlider;
using Syncfusion.SfSlider.Enums;
using Syncfusion.SfSlider.Renderer.AndroidView;
using Syncfusion.SfTextInputLayout;
using Syncfusion.SfTextInputLayout.Droid;
using Syncfusion.SfTreeView;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;

using Application = Android.App.Application;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Math = System.Math;
using String = System.String;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using FM.IceLink.WebSync;
using Color = Android.Graphics.Color;
using DisabilityStatusEnum = Dratador.Mobile.Core.Utility.Enumeration.DisabilityStatus;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        public partial class SamplePagerAdapter : PagerAdapter
        {
            /// <summary>
            /// Toggles "Other" as the disability status. The three status buttons act as one radio
            /// group that can also be fully cleared, so Partial and Total are repainted as
            /// unselected in both branches.
            /// </summary>
            private void CurrentlyDisabledOther_Click(object sender, EventArgs e)
            {
                try
                {

                    // Drawables inflated from the same resource share one ConstantState instance,
                    // so this reference comparison tells whether the button currently shows the
                    // unselected resource. Any other background, including the clicked one, falls
                    // through to the clearing branch.
                    if (CurrentlyDisabledOther.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.button_border_round).GetConstantState())
                    {
                        // The enum is stored as its int value; the model field is nullable, and
                        // null means no status is chosen.
                        _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = (int)DisabilityStatusEnum.Other;
                        CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                        CurrentlyDisabledOther.SetTextColor(Color.ParseColor("#FFFFFF"));
                        CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CurrentlyDisabledPartial.SetTextColor(Color.ParseColor("#69B1FF"));
                        CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CurrentlyDisabledTotal.SetTextColor(Color.ParseColor("#69B1FF"));

                    }
                    else
                    {
                        // A second tap on a selected "Other" clears the choice instead of
                        // reselecting it, leaving all three status buttons unselected.
                        _superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId = null;
                        CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CurrentlyDisabledOther.SetTextColor(Color.ParseColor("#69B1FF"));
                        CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CurrentlyDisabledPartial.SetTextColor(Color.ParseColor("#69B1FF"));
                        CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CurrentlyDisabledTotal.SetTextColor(Color.ParseColor("#69B1FF"));
                    }
                }
                catch (Exception ex)
                {
                    // Failures are handed to the view model rather than rethrown, so a broken view
                    // reference leaves the UI partly repainted and does not crash the click.
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Toggles "Yes" for whether the patient can return to work. The unselected Yes
            /// background is the green resource, unlike No, which uses the plain round resource, so
            /// each handler compares against its own button's resource.
            /// </summary>
            private void CanPatientRetrunToWorkYes_Click(object sender, EventArgs e)
            {
                try
                {
                    if (CanPatientRetrunToWorkYes.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.button_border_round_green).GetConstantState())
                    {
                        // Choosing Yes makes an expected return date meaningless, so the stored
                        // date, the date row, its header and the shown text are all cleared
                        // together.
                        _superbillFragment.ViewModel.SupBillWorkState.CanPatientReturnWork = true;
                        _superbillFragment.ViewModel.SupBillWorkState.ReturnWorkDate = null;
                        LinearLayoutReturnDate.Visibility = ViewStates.Gone;
                        EstimatedTimeHeader.Visibility = ViewStates.Gone;
                        ReturnDate.Text = string.Empty;

                        CanPatientRetrunToWorkYes.SetBackgroundResource(Resource.Drawable.button_border_round_green_clicked);
                        CanPatientRetrunToWorkYes.SetTextColor(Color.ParseColor("#FFFFFF"));
                        CanPatientRetrunToWorkNo.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CanPatientRetrunToWorkNo.SetTextColor(Color.ParseColor("#6CDB97"));
                    }
                    else
                    {
                        // Deselecting Yes only nulls the answer; it neither reshows the date row
                        // nor restores a date, so the row stays hidden until No is picked.
                        _superbillFragment.ViewModel.SupBillWorkState.CanPatientReturnWork = null;

                        CanPatientRetrunToWorkYes.SetBackgroundResource(Resource.Drawable.button_border_round_green);
                        CanPatientRetrunToWorkYes.SetTextColor(Color.ParseColor("#6CDB97"));
                        CanPatientRetrunToWorkNo.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CanPatientRetrunToWorkNo.SetTextColor(Color.ParseColor("#6CDB97"));

                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Toggles "No" for return to work. Selecting No paints it with the green clicked
            /// resource while LoadExistigWorkStatus paints a saved No with the plain clicked
            /// resource; neither matches the unselected plain resource, so a later tap clears it
            /// either way.
            /// </summary>
            private void CanPatientRetrunToWorkNo_Click(object sender, EventArgs e)
            {
                try
                {
                    if (CanPatientRetrunToWorkNo.Background.GetConstantState() == _resources.GetDrawable(Resource.Drawable.button_border_round).GetConstantState())
                    {
                        _superbillFragment.ViewModel.SupBillWorkState.CanPatientReturnWork = false;
                        // The date row is shown so a return date can be picked through
                        // ReturnDate_Click; the header hidden by the Yes handler is not shown
                        // again here.
                        LinearLayoutReturnDate.Visibility = ViewStates.Visible;

                        CanPatientRetrunToWorkNo.SetBackgroundResource(Resource.Drawable.button_border_round_green_clicked);
                        CanPatientRetrunToWorkNo.SetTextColor(Color.ParseColor("#FFFFFF"));
                        CanPatientRetrunToWorkYes.SetBackgroundResource(Resource.Drawable.button_border_round_green);
                        CanPatientRetrunToWorkYes.SetTextColor(Color.ParseColor("#6CDB97"));
                    }
                    else
                    {
                        // ReturnWorkDate is left as it was when No is cleared; only the answer
                        // becomes null and the row is hidden.
                        _superbillFragment.ViewModel.SupBillWorkState.CanPatientReturnWork = null;
                        LinearLayoutReturnDate.Visibility = ViewStates.Gone;

                        CanPatientRetrunToWorkNo.SetBackgroundResource(Resource.Drawable.button_border_round);
                        CanPatientRetrunToWorkNo.SetTextColor(Color.ParseColor("#6CDB97"));
                        CanPatientRetrunToWorkYes.SetBackgroundResource(Resource.Drawable.button_border_round_green);
                        CanPatientRetrunToWorkYes.SetTextColor(Color.ParseColor("#6CDB97"));
                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Opens a date picker whose callback writes the chosen date both to the field's text
            /// and to ReturnWorkDate. _context must be an Activity, since the cast and its
            /// FragmentManager are used to show the dialog; a failed cast is posted like any other
            /// exception.
            /// </summary>
            private void ReturnDate_Click(object sender, EventArgs e)
            {
                try
                {
                    // The callback runs later, when a date is confirmed, so nothing is stored if
                    // the picker is dismissed. The text uses the long date form, while
                    // LoadExistigWorkStatus writes MM/dd/yyyy, so the same date can appear in two
                    // formats.
                    DatePickerFragment.NewInstance(delegate (DateTime time)
                    {
                        ReturnDate.Text = time.ToLongDateString();
                        _superbillFragment.ViewModel.SupBillWorkState.ReturnWorkDate = time;
                    }).Show(((Activity)_context).FragmentManager, DatePickerFragment.TAG);
                    // Hides the keyboard for the date field right after the dialog is requested,
                    // so typing is not possible and the picker is the only way to enter a date.
                    HideSoftInputWindow(ReturnDate);
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Paints the work-status buttons from SupBillWorkState, which must already hold saved
            /// values. Each nullable answer is handled only when it has a value, and null view
            /// references are skipped because the page holding them may not be built yet. Mostly
            /// only the selected button is painted, so unselected buttons keep whatever look they
            /// already had, except in the not-disabled branch.
            /// </summary>
            public void LoadExistigWorkStatus()
            {
                try
                {
                    if (_superbillFragment.ViewModel.SupBillWorkState != null)
                    {
                        if (_superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyWorking != null)
                        {
                            // Nothing is painted for the currently-working question while
                            // CurrentlyWorkingYes is null, even when the stored answer is No.
                            if (CurrentlyWorkingYes != null)
                            {
                                if (_superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyWorking == true)
                                {

                                    CurrentlyWorkingYes.SetBackgroundResource(Resource.Drawable.button_border_round_green_clicked);
                                    CurrentlyWorkingYes.SetTextColor(Color.ParseColor("#FFFFFF"));
                                }
                                else
                                {
                                    CurrentlyWorkingNo.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                    CurrentlyWorkingNo.SetTextColor(Color.ParseColor("#FFFFFF"));
                                }
                            }

                        }
                        // When disabled is true, the status row is shown and at most one of Total,
                        // Partial or Other is highlighted; a null or unmatched DisabilityStatusId
                        // highlights none.
                        if (_superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled != null)
                        {
                            if (_superbillFragment.ViewModel.SupBillWorkState.IsPatientCorrentlyDisabled == true)
                            {
                                if (CurrentlyDisabledYes != null)
                                {

                                    CurrentlyDisabledYes.SetBackgroundResource(Resource.Drawable.button_border_round_green_clicked);
                                    CurrentlyDisabledYes.SetTextColor(Color.ParseColor("#FFFFFF"));
                                }
                                if (PatientDisableLinearLayout != null)
                                {
                                    PatientDisableLinearLayout.Visibility = ViewStates.Visible;
                                }
                                // Comparing an int? to an int is false when the id is null, so a
                                // missing status falls through all three branches.
                                if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatusEnum.Total)
                                {
                                    if (CurrentlyDisabledTotal != null)
                                    {
                                        CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                        CurrentlyDisabledTotal.SetTextColor(Color.ParseColor("#FFFFFF"));
                                    }
                                }
                                else if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatusEnum.Partial)
                                {
                                    if (CurrentlyDisabledPartial != null)
                                    {
                                        CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                        CurrentlyDisabledPartial.SetTextColor(Color.ParseColor("#FFFFFF"));
                                    }
                                }
                                else if (_superbillFragment.ViewModel.SupBillWorkState.DisabilityStatusId == (int)DisabilityStatusEnum.Other)
                                {
                                    if (CurrentlyDisabledOther != null)
                                    {
                                        CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                        CurrentlyDisabledOther.SetTextColor(Color.ParseColor("#FFFFFF"));
                                    }
                                }
                            }
                            else
                            {
                                // When not disabled, No is highlighted and all three status
                                // buttons are explicitly reset, clearing any status look left from
                                // an earlier selection.
                                if (CurrentlyDisabledNo != null)
                                {

                                    CurrentlyDisabledNo.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                    CurrentlyDisabledNo.SetTextColor(Color.ParseColor("#FFFFFF"));
                                }
                                if (CurrentlyDisabledTotal != null)
                                { 
                                    CurrentlyDisabledTotal.SetBackgroundResource(Resource.Drawable.button_border_round);
                                    CurrentlyDisabledTotal.SetTextColor(Color.ParseColor("#69B1FF"));
                                }
                                if (CurrentlyDisabledPartial != null)
                                {
                                    CurrentlyDisabledPartial.SetBackgroundResource(Resource.Drawable.button_border_round);
                                    CurrentlyDisabledPartial.SetTextColor(Color.ParseColor("#69B1FF"));
                                }
                                if (CurrentlyDisabledOther != null)
                                {
                                    CurrentlyDisabledOther.SetBackgroundResource(Resource.Drawable.button_border_round);
                                    CurrentlyDisabledOther.SetTextColor(Color.ParseColor("#69B1FF"));
                                }
                            }
                        }
                        // Restores the return-to-work answer; Yes hides the date row and blanks
                        // its text, matching what the Yes click handler does.
                        if (_superbillFragment.ViewModel.SupBillWorkState.CanPatientReturnWork != null)
                        {
                            if (_superbillFragment.ViewModel.SupBillWorkState.CanPatientReturnWork == true)
                            {
                                if (CanPatientRetrunToWorkYes != null)
                                {
                                    CanPatientRetrunToWorkYes.SetBackgroundResource(Resource.Drawable.button_border_round_green_clicked);
                                    CanPatientRetrunToWorkYes.SetTextColor(Color.ParseColor("#FFFFFF"));
                                }
                                // ReturnDate.Text is set inside the LinearLayoutReturnDate check,
                                // not its own, so the text is cleared only when the row exists.
                                if (LinearLayoutReturnDate != null)
                                {
                                    LinearLayoutReturnDate.Visibility = ViewStates.Gone;
                                    ReturnDate.Text = string.Empty;
                                }
                            }
                            else
                            {
                                if (CanPatientRetrunToWorkNo != null)
                                {
                                    CanPatientRetrunToWorkNo.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                    CanPatientRetrunToWorkNo.SetTextColor(Color.ParseColor("#FFFFFF"));
                                }
                                if (LinearLayoutReturnDate != null)
                                {
                                    LinearLayoutReturnDate.Visibility = ViewStates.Visible;
                                }
                                // When a return date was saved, No is painted again and the row
                                // shown again, as in the branch above, and then the date text is
                                // filled in.
                                if (_superbillFragment.ViewModel.SupBillWorkState.ReturnWorkDate != null)
                                {
                                    if (CanPatientRetrunToWorkNo != null)
                                    {
                                        CanPatientRetrunToWorkNo.SetBackgroundResource(Resource.Drawable.button_border_round_clicked);
                                        CanPatientRetrunToWorkNo.SetTextColor(Color.ParseColor("#FFFFFF"));
                                    }
                                    if (LinearLayoutReturnDate != null)
                                    {
                                        LinearLayoutReturnDate.Visibility = ViewStates.Visible;
                                    }
                                    if (ReturnDate != null)
                                    {
                                        // Formats as two-digit month and day with a four-digit
                                        // year separated by slashes; the inner null check repeats
                                        // the one above, so the null result is never used here.
                                        ReturnDate.Text = _superbillFragment.ViewModel.SupBillWorkState.ReturnWorkDate != null ? _superbillFragment.ViewModel.SupBillWorkState.ReturnWorkDate.Value.ToString("MM/dd/yyyy") : null;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Copies the appointment, episode, superbill-details and user identifiers plus the
            /// notes text onto SupBillWorkState and awaits SaveSuperBill for the selected tab.
            /// isSaveInProgress blocks overlapping saves unless isSaveAll is set, in which case the
            /// call runs even while another save is running. Failures are posted and not rethrown,
            /// so awaiting callers cannot tell a failed save from a successful one.
            /// </summary>
            public async Task SaveWorkStatus()
            {
                // Marks whether this call took the in-progress flag, so the finally block clears
                // only a flag it set and a skipped call never releases another save's flag.
                bool saveStarted = false;
                try
                {
                    // With isSaveAll true the guard passes regardless, so two saves can overlap
                    // and whichever finishes first clears the flag.
                    if (!isSaveInProgress || isSaveAll)
                    {
                        saveStarted = true;
                        isSaveInProgress = true;
                        // These assignments dereference SupBillWorkState and the nested Parameter
                        // chain without checks; a null anywhere throws and is posted before any
                        // save happens.
                        _superbillFragment.ViewModel.SupBillWorkState.Appointmentid = _superbillFragment.ViewModel.Parameter.AppointmentId;
                        _superbillFragment.ViewModel.SupBillWorkState.EpisodeId = _superbillFragment.ViewModel.Parameter.DictationViewModel.Parameters.Schedule.EpisodeId;
                        _superbillFragment.ViewModel.SupBillWorkState.SuperbillDetailsid = _superbillFragment._superbillDetailsid;
                        // UserAccount.MemberId is converted to a long for CreatedBy; a value that
                        // cannot be converted throws here and the save is skipped.
                        _superbillFragment.ViewModel.SupBillWorkState.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                        if (_superbillFragment.NoteSpeechToTextEditText != null)
                        {
                            _superbillFragment.ViewModel.SupBillWorkState.Notes = _superbillFragment.NoteSpeechToTextEditText.Text.Trim();
                        }
                        // The flag is cleared on success here and again in finally, which also
                        // covers the exception path.
                        await _superbillFragment.ViewModel.SaveSuperBill(_superbillFragment.ViewModel.SupBillWorkState, _superbillFragment.selectedTab);
                        isSaveInProgress = false;
                    }

                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
                finally
                {
                    // Runs after both success and failure, but only for the call that set the
                    // flag.
                    if (saveStarted)
                        isSaveInProgress = false;
                }
            }
            /// <summary>
            /// Rebuilds the read-only diagnosis-and-progress list on the UI thread: it sets the
            /// comment button icon, shifts the add button when no data exists, replaces the
            /// recycler adapter with a new one and shows the add button. When called from the UI
            /// thread the action runs at once; from another thread it runs later, outside this try
            /// block.
            /// </summary>
            public void BindExistingDiagnosisAndProgressView()
            {
                try
                {
                    ((Activity)_context).RunOnUiThread(() =>
                    {
                        // The icon reflects whether a non-empty comment exists: the filled
                        // drawable when ExistingDPOthersComment has text, the plain one when it is
                        // null or empty.
                        _superbillFragment._thisActivity.RunOnUiThread(() =>
                        {
                            if (!string.IsNullOrEmpty(_superbillFragment.ViewModel.ExistingDPOthersComment))
                            {
                                if (_superbillFragment._diagnosisandprogresscomment != null)
                                {
                                    _superbillFragment._diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.comment_filled);
                                }
                            }
                            else
                            {
                                if (_superbillFragment._diagnosisandprogresscomment != null)
                                {
                                    _superbillFragment._diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.comment);
                                }
                            }
                        });

                        // With no existing data the add button is re-anchored to the parent's left
                        // edge and left of the header controls, replacing its previous layout
                        // parameters entirely.
                        if (_superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress == null)
                        {
                            RelativeLayout.LayoutParams new_layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                            // SetMargins takes pixels, so the 8 is a raw pixel offset, not
                            // density-scaled.
                            new_layoutParams.SetMargins(8, 0, 0, 0);
                            new_layoutParams.AddRule(LayoutRules.AlignParentLeft);
                            new_layoutParams.AddRule(LayoutRules.LeftOf, Resource.Id.linearlayout_headerview_controls);
                            _superbillFragment.adapter.diagnosis_add_btn1.LayoutParameters = new_layoutParams;
                        }

                        // A fresh adapter is created on every call and stored on the fragment;
                        // Dianosis_ok_btn_Click relies on this field holding the new adapter when
                        // it loads data right after calling this method.
                        _superbillFragment.existingdiagnosisandprogress_recyclerview_adapter = new ExistingDiagnosisAndProgressCustomAdapterRecyclerView(_context, _superbillFragment.ViewModel, _superbillFragment);
                        if (_superbillFragment.diagnosisandprogress_view != null)
                        {
                            _superbillFragment.diagnosisandprogress_view.SetAdapter(_superbillFragment.existingdiagnosisandprogress_recyclerview_adapter);
                        }
                        // Leaves the screen in view mode with the add button available, so a
                        // diagnosis can be added again.
                        if (diagnosis_add_btn1 != null)
                        {
                            diagnosis_add_btn1.Visibility = ViewStates.Visible;
                        }
                    });

                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Switches to edit mode: the add button is swapped for cancel and OK, the read-only
            /// list, body-part detail list and comment button are hidden, and the selectable
            /// diagnosis list is shown.
            /// </summary>
            private void Diagnosis_add_btn1_Click(object sender, EventArgs e)
            {
                try
                {
                    // The Clickable check means a button made non-clickable elsewhere ignores taps
                    // even while visible.
                    if (diagnosis_add_btn1.Clickable)
                    {
                        diagnosis_add_btn1.Visibility = ViewStates.Gone;
                        diagnosis_cancel_btn1.Visibility = ViewStates.Visible;
                        dianosis_ok_btn.Visibility = ViewStates.Visible;
                        _superbillFragment.diagnosisandprogress_view.Visibility = ViewStates.Gone;
                        _superbillFragment.existingdiagnosis_bodypart_detail_listview.Visibility = ViewStates.Gone;
                        _superbillFragment.diagnosis_listView.Visibility = ViewStates.Visible;
                        _superbillFragment._diagnosisandprogresscomment.Visibility = ViewStates.Gone;
                        ((Activity)_context).RunOnUiThread(() =>
                       {
                           // A new DiagnosisCustomAdapter is built on every entry into edit mode,
                           // so the selectable list is rebuilt from the fragment each time instead
                           // of reusing the previous adapter.
                           diagnosisCustomAdapter = new DiagnosisCustomAdapter(_context, _superbillFragment);
                           _superbillFragment.diagnosis_listView.Adapter = diagnosisCustomAdapter;

                       });
                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Confirms the edit: restores view mode, pushes diagnosis changes to the diagnostic
            /// tests, saves diagnoses and rebuilds the read-only list. Being async void, any
            /// exception must be caught here, which the try block does.
            /// </summary>
            private async void Dianosis_ok_btn_Click(object sender, EventArgs e)
            {
                try
                {
                    if (dianosis_ok_btn.Clickable)
                    {
                        // The view switches back before the saves begin, so the old list is
                        // visible while the work runs in the background.
                        diagnosis_cancel_btn1.Visibility = ViewStates.Gone;
                        dianosis_ok_btn.Visibility = ViewStates.Gone;
                        diagnosis_add_btn1.Visibility = ViewStates.Visible;
                        _superbillFragment.diagnosis_listView.Visibility = ViewStates.Gone;
                        _superbillFragment.diagnosisandprogress_view.Visibility = ViewStates.Visible;
                        _superbillFragment.existingdiagnosis_bodypart_detail_listview.Visibility = ViewStates.Visible;
                        _superbillFragment._diagnosisandprogresscomment.Visibility = ViewStates.Visible;
                        // Both view-model calls run on the thread pool and are awaited one after
                        // the other, so the save starts only after the diagnostic-test update
                        // completes.
                        await Task.Run(async () =>
                        {
                            await _superbillFragment.ViewModel.UpdateDaignosisToDiagnosticTest(null);
                        });
                        // The value returned by SaveDiagnosis is discarded; a failed save is only
                        // noticed if it throws.
                        await Task.Run(async () =>
                        {
                            return await _superbillFragment.ViewModel.SaveDiagnosis();

                        });
                        // Must precede the load below: this call replaces the fragment's recycler
                        // adapter, and loading first would fill an adapter that is immediately
                        // swapped out. The await resumes on the UI thread, so the rebind runs at
                        // once.
                        _superbillFragment.adapter.BindExistingDiagnosisAndProgressView();
                        List<SupBIllExistingDiagnosisAndProgress> diagnosisList = _superbillFragment.ViewModel.SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList;
                        // Reads the list from SupBIllExistingDiagnosisAndProgress without a null
                        // check; if the save left it null, the exception is posted and the list is
                        // not refreshed.
                        _superbillFragment.existingdiagnosisandprogress_recyclerview_adapter.LoadDataforExistingDiagnosisandProgress(diagnosisList, _superbillFragment, _context);

                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
            /// <summary>
            /// Leaves edit mode with the same visibility changes as the OK button but saves and
            /// rebinds nothing, so selections in the diagnosis list are not written to the view
            /// model here.
            /// </summary>
            private void Diagnosis_cancel_btn1_Click(object sender, EventArgs e)
            {
                try
                {
                    if (diagnosis_cancel_btn1.Clickable)
                    {
                        // Restores the add button and the read-only views hidden by
                        // Diagnosis_add_btn1_Click.
                        diagnosis_cancel_btn1.Visibility = ViewStates.Gone;
                        dianosis_ok_btn.Visibility = ViewStates.Gone;
                        diagnosis_add_btn1.Visibility = ViewStates.Visible;
                        _superbillFragment.diagnosis_listView.Visibility = ViewStates.Gone;
                        _superbillFragment.diagnosisandprogress_view.Visibility = ViewStates.Visible;
                        _superbillFragment.existingdiagnosis_bodypart_detail_listview.Visibility = ViewStates.Visible;
                        _superbillFragment._diagnosisandprogresscomment.Visibility = ViewStates.Visible;
                    }
                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }  
            /// <summary>
            /// Opens the diagnosis-and-progress comment dialog on the fragment's FragmentManager
            /// under a fixed tag.
            /// </summary>
            private void Diagnosisandprogresscomment_Click(object sender, EventArgs e)
            {
                try
                {
                    var ft = _superbillFragment.FragmentManager;
                    // A new dialog instance is created on every click, so repeated taps can stack
                    // dialogs sharing the same tag.
                    var superbilldiagnosisandprogresscommentsDialogFragment = new SuperbillDiagnosisandProgressCommentsDialogFragment(_superbillFragment);
                    superbilldiagnosisandprogresscommentsDialogFragment.Show(ft, "superbillDiagnosisandProgressCommentsDialogFragment");

                }
                catch (Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }
        }
    }
}
