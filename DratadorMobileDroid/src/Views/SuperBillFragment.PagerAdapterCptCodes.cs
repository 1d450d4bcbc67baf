/*
 * Handles the treatment-summary and X-ray pages of the superbill pager as part of the nested pager
 * adapter. Three tab buttons set VisitTreatmentSummaryTab to 1, 2 or 3 and call the matching bind
 * method. Tabs 2 and 3 load their data through the view model on a background task. Every tab
 * flattens grouped surgeries into header and item rows and hands them to a new
 * TreatmentSummaryCustomAdapter on the UI thread. The shared tab field lets search, cancel and
 * late async results know which list is current, while X-ray search filters the view model's X-ray
 * surgeries locally and errors go to the view model's PostException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Logging;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Android.Support.V4.View;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model.App;
using Android.Support.V4.Content;
using Android.Graphics;
using Java.Lang;
using static Dratador.Mobile.Droid.Views.SuperBillFragment;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        public partial class SamplePagerAdapter : PagerAdapter
        {
            /// <summary>
            /// Handles the selected-codes tab. It restyles all three tab buttons so only this one
            /// looks active, hides the search bar, records tab 1 and rebuilds the list from the
            /// view model's selected surgeries. The tab value must be set before
            /// BindSelectedCPTCodes runs, because that method does nothing unless the tab is 1.
            /// </summary>
            private void TreatmentSummarySelectedCptCodes_Click(object sender, EventArgs e)
            {
                try
                {
                    // Activity.RunOnUiThread runs the action at once when already on the UI thread
                    // and otherwise posts it to that thread.
                    _superbillFragment._thisActivity.RunOnUiThread(() =>
                    {
                        // The active tab gets white text on the accent fill, and the other two
                        // buttons get the inverse, so exactly one looks selected.
                        _superbillFragment.TreatmentSummarySelectedCptCodes.SetTextColor(Color.ParseColor("#FFFFFF"));
                        _superbillFragment.TreatmentSummarySelectedCptCodes.SetBackgroundColor(Color.ParseColor("#5C88D9"));

                        _superbillFragment.TreatmentSummaryPreviousCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        _superbillFragment.TreatmentSummaryPreviousCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        _superbillFragment.TreatmentSummaryAllCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        _superbillFragment.TreatmentSummaryAllCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        // The search bar is hidden because BindSelectedCPTCodes ignores the search
                        // text.
                        _superbillFragment.TreatmentSummarySearchLayout.Visibility = ViewStates.Gone;
                        _superbillFragment.VisitTreatmentSummaryTab = 1;
                        _superbillFragment.adapter.BindSelectedCPTCodes();
                    });
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Shows the surgeries chosen so far, grouped by header, with a count of those flagged
            /// Selected, and runs only while tab 1 is current. View changes are posted to the UI
            /// thread, while the row list is built on the calling thread. With no groups it shows
            /// the no-record text and an empty adapter instead.
            /// </summary>
            public void BindSelectedCPTCodes()
            {
                try
                {
                    if (_superbillFragment.VisitTreatmentSummaryTab == 1)
                    {
                        // The edit text's action icon shows whether a comment exists: no icon when
                        // VisitActivitySummaryComment is set, a plus icon otherwise. A null edit
                        // text falls into the else branch, where the null check inside the posted
                        // action skips the update.
                        if (_superbillFragment.ViewModel.VisitActivitySummaryComment != null && _superbillFragment.treatmenySumEditText != null)
                        {
                            _superbillFragment._thisActivity.RunOnUiThread(() =>
                            {
                                // The view is checked again inside the action because the field
                                // can change between posting and running.
                                if (_superbillFragment.treatmenySumEditText != null) {
                                    _superbillFragment.treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.noIcon);
                                }
                            });
                        }
                        else
                        {
                            _superbillFragment._thisActivity.RunOnUiThread(() =>
                            {
                                if (_superbillFragment.treatmenySumEditText != null) {
                                    _superbillFragment.treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_superbillFragment._thisActivity, Resource.Drawable.drataDorPlusCircle);
                                }
                            });
                        }



                        // In the non-empty branch the code reveals the list, builds the rows,
                        // attaches a fresh adapter and then updates the count label.
                        if (_superbillFragment.ViewModel.SelectedGroupedSurgeryLists != null && _superbillFragment.ViewModel.SelectedGroupedSurgeryLists.Count > 0)
                        {
                            ((Activity)_context).RunOnUiThread(() =>
                            {
                                // This is posted before the adapter action, so the list view is
                                // visible by the time its rows are bound.
                                if (TreatmentSummaryNoRecordFoundText != null)
                                {
                                    TreatmentSummaryNoRecordFoundText.Visibility = ViewStates.Gone;
                                }

                                if (treatment_summary_view != null)
                                    treatment_summary_view.Visibility = ViewStates.Visible;
                            });
                            // Each group yields one header-only row followed by one row per
                            // surgery carrying the same header. For example, group A with two
                            // surgeries and group B with one give five rows: A, A+s1, A+s2, B,
                            // B+s1.
                            var listTreatmentSum = new List<SurgeryListResponse>();

                            foreach (var list in _superbillFragment.ViewModel.SelectedGroupedSurgeryLists)
                            {
                                listTreatmentSum.Add(new SurgeryListResponse()
                                {
                                    SurgeryHeader = list.HeaderName
                                });
                                foreach (var subList in list.Surgeries)
                                {
                                    listTreatmentSum.Add(new SurgeryListResponse()
                                    {
                                        SurgeryHeader = list.HeaderName,
                                        Surgeries = subList
                                    });
                                }
                            }

                            ((Activity)_context).RunOnUiThread(() =>
                            {
                                // A new adapter is created on every bind rather than updating the
                                // old one. It is stored on the fragment so other code reaches the
                                // one now shown.
                                _superbillFragment.treatmentsummary_adapter = new TreatmentSummaryCustomAdapter(_context, _superbillFragment, listTreatmentSum, this);
                                if (treatment_summary_view != null)
                                    treatment_summary_view.SetAdapter(_superbillFragment.treatmentsummary_adapter);
                            });

                            if (_superbillFragment.ViewModel.SelectedGroupedSurgeryLists != null && _superbillFragment.ViewModel.SelectedGroupedSurgeryLists.Count > 0)
                            {
                                // The count spans every group, and only surgeries whose Selected
                                // flag is true are counted. For example, three flagged out of five
                                // shows "3 Selected".
                                var selectedSurgeries = _superbillFragment.ViewModel.SelectedGroupedSurgeryLists.SelectMany(s => s.Surgeries).ToList();
                                if (selectedSurgeries != null && selectedSurgeries.Count > 0)
                                {
                                    var selectedSurgeryItems = selectedSurgeries.Where(s => s.Selected).ToList();
                                    if (selectedSurgeryItems != null && selectedSurgeryItems.Count > 0)
                                    {

                                        if (_superbillFragment.SelectedTreatmentSummaryItemCountText != null)
                                        {
                                            _superbillFragment.SelectedTreatmentSummaryItemCountText.Visibility = ViewStates.Visible;
                                            // The label is shown only while at least one item is
                                            // flagged.
                                            _superbillFragment.SelectedTreatmentSummaryItemCountText.Text = selectedSurgeryItems.Count.ToString() + " Selected";

                                        }
                                    }
                                    else
                                    {
                                        // When groups exist but no surgery is flagged, the count
                                        // label is hidden.
                                        if (_superbillFragment.SelectedTreatmentSummaryItemCountText != null)
                                            _superbillFragment.SelectedTreatmentSummaryItemCountText.Visibility = ViewStates.Gone;
                                    }
                                }
                            }
                            else
                            {
                                if (_superbillFragment.SelectedTreatmentSummaryItemCountText != null)
                                    _superbillFragment.SelectedTreatmentSummaryItemCountText.Visibility = ViewStates.Gone;
                            }
                        }
                        else
                        {
                            ((Activity)_context).RunOnUiThread(() =>
                            {
                                // In the empty state the code hides the count, shows the no-record
                                // text, hides the list and binds an adapter over a null list. This
                                // keeps the list view from still holding another tab's rows.
                                if (_superbillFragment.SelectedTreatmentSummaryItemCountText != null)
                                    _superbillFragment.SelectedTreatmentSummaryItemCountText.Visibility = ViewStates.Gone;

                                if (TreatmentSummaryNoRecordFoundText != null)
                                {
                                    TreatmentSummaryNoRecordFoundText.Visibility = ViewStates.Visible;
                                }

                                if (treatment_summary_view != null)
                                    treatment_summary_view.Visibility = ViewStates.Gone;

                                _superbillFragment.treatmentsummary_adapter = new TreatmentSummaryCustomAdapter(_context, _superbillFragment, null, this);
                                if (treatment_summary_view != null)
                                    treatment_summary_view.SetAdapter(_superbillFragment.treatmentsummary_adapter);
                            });
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }


            /// <summary>
            /// Handles the previous-codes tab. It marks this tab active, shows the search bar,
            /// hides the count label and clears leftover search text so the first load is
            /// unfiltered. It then sets tab 2 and loads. The tab must be set before
            /// BindPreviousCPTCodes, which checks it.
            /// </summary>
            private void TreatmentSummaryPreviousCptCodes_Click(object sender, EventArgs e)
            {
                try
                {
                    _superbillFragment._thisActivity.RunOnUiThread(() =>
                    {
                        _superbillFragment.TreatmentSummarySelectedCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        _superbillFragment.TreatmentSummarySelectedCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        _superbillFragment.TreatmentSummaryPreviousCptCodes.SetTextColor(Color.ParseColor("#FFFFFF"));
                        _superbillFragment.TreatmentSummaryPreviousCptCodes.SetBackgroundColor(Color.ParseColor("#5C88D9"));

                        _superbillFragment.TreatmentSummaryAllCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        _superbillFragment.TreatmentSummaryAllCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        // The count label belongs only to the selected tab.
                        _superbillFragment.SelectedTreatmentSummaryItemCountText.Visibility = ViewStates.Gone;
                        _superbillFragment.TreatmentSummarySearchLayout.Visibility = ViewStates.Visible;
                        if (!string.IsNullOrEmpty(_superbillFragment.TreatmentSummarySearchText.Text))
                            _superbillFragment.TreatmentSummarySearchText.Text = string.Empty;
                        _superbillFragment.VisitTreatmentSummaryTab = 2;

                        BindPreviousCPTCodes();
                    });
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }


            /// <summary>
            /// Works like the previous-codes handler but for tab 3 and BindAllCPTCodes. The three
            /// tab handlers differ only in which button is active, the tab number and the bind
            /// call.
            /// </summary>
            private void TreatmentSummaryAllCptCodes_Click(object sender, EventArgs e)
            {
                try
                {
                    _superbillFragment._thisActivity.RunOnUiThread(() =>
                    {
                        _superbillFragment.TreatmentSummarySelectedCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        _superbillFragment.TreatmentSummarySelectedCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        _superbillFragment.TreatmentSummaryPreviousCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                        _superbillFragment.TreatmentSummaryPreviousCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                        _superbillFragment.TreatmentSummaryAllCptCodes.SetTextColor(Color.ParseColor("#FFFFFF"));
                        _superbillFragment.TreatmentSummaryAllCptCodes.SetBackgroundColor(Color.ParseColor("#5C88D9"));

                        _superbillFragment.SelectedTreatmentSummaryItemCountText.Visibility = ViewStates.Gone;
                        _superbillFragment.TreatmentSummarySearchLayout.Visibility = ViewStates.Visible;
                        if (!string.IsNullOrEmpty(_superbillFragment.TreatmentSummarySearchText.Text))
                            _superbillFragment.TreatmentSummarySearchText.Text = string.Empty;
                        _superbillFragment.VisitTreatmentSummaryTab = 3;
                        BindAllCPTCodes();
                    });
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Loads previous surgeries for the current search text on a background task and shows
            /// them in the same header-and-item rows as the selected tab. Task.Run is not awaited,
            /// so the method returns at once. Failures inside the task reach only the inner catch,
            /// and the outer catch covers only starting the task.
            /// </summary>
            public void BindPreviousCPTCodes()
            {
                try
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                        if (_superbillFragment.VisitTreatmentSummaryTab == 2)
                        {
                            // The search box text is read from the background task. The true
                            // argument is the only input that differs from BindAllCPTCodes, which
                            // passes false, and the result is read afterwards from
                            // GroupedPreviousSurgeryLists.
                            await _superbillFragment.ViewModel.GetSurgeriesMasterData(_superbillFragment.TreatmentSummarySearchText.Text, true);
                            // The tab is checked again after the await. If the user switched tabs
                            // while loading, this result is dropped so it cannot overwrite the
                            // list of the tab now shown.
                            if (_superbillFragment.VisitTreatmentSummaryTab != 2)
                                return;

                            if (_superbillFragment.ViewModel.GroupedPreviousSurgeryLists != null && _superbillFragment.ViewModel.GroupedPreviousSurgeryLists.Count > 0)
                            {
                                ((Activity)_context).RunOnUiThread(() =>
                                {

                                    if (TreatmentSummaryNoRecordFoundText != null)
                                    {
                                        TreatmentSummaryNoRecordFoundText.Visibility = ViewStates.Gone;
                                    }

                                    if (treatment_summary_view != null)
                                        treatment_summary_view.Visibility = ViewStates.Visible;
                                });

                                // Uses the same flattening as the selected tab: one header row,
                                // then one row per surgery under it.
                                var previousSurgeryListsCollection = new List<SurgeryListResponse>();
                                foreach (var list in _superbillFragment.ViewModel.GroupedPreviousSurgeryLists)
                                {
                                    previousSurgeryListsCollection.Add(new SurgeryListResponse()
                                    {
                                        SurgeryHeader = list.HeaderName
                                    });
                                    foreach (var subList in list.Surgeries)
                                    {
                                        previousSurgeryListsCollection.Add(new SurgeryListResponse()
                                        {
                                            SurgeryHeader = list.HeaderName,
                                            Surgeries = subList
                                        });
                                    }
                                }

                                ((Activity)_context).RunOnUiThread(() =>
                                {
                                    _superbillFragment.treatmentsummary_adapter = new TreatmentSummaryCustomAdapter(_context, _superbillFragment, previousSurgeryListsCollection, this);
                                    if (treatment_summary_view != null)
                                        treatment_summary_view.SetAdapter(_superbillFragment.treatmentsummary_adapter);
                                });
                            }
                            else
                            {
                                ((Activity)_context).RunOnUiThread(() =>
                                {
                                    // On an empty result the code shows the no-record text and
                                    // binds an adapter over null, so earlier rows disappear.
                                    if (TreatmentSummaryNoRecordFoundText != null)
                                        TreatmentSummaryNoRecordFoundText.Visibility = ViewStates.Visible;

                                    if (treatment_summary_view != null)
                                        treatment_summary_view.Visibility = ViewStates.Gone;

                                    _superbillFragment.treatmentsummary_adapter = new TreatmentSummaryCustomAdapter(_context, _superbillFragment, null, this);
                                    if (treatment_summary_view != null)
                                        treatment_summary_view.SetAdapter(_superbillFragment.treatmentsummary_adapter);
                                });
                            }
                        }
                        }
                        catch (System.Exception ex)
                        {
                            _superbillFragment.ViewModel.PostException(ex);
                        }
                    });
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Tab-3 counterpart of BindPreviousCPTCodes. It follows the same flow and has the same
            /// fire-and-forget task and error handling, but passes false and reads
            /// GroupedAllSurgeryLists.
            /// </summary>
            public void BindAllCPTCodes()
            {
                try
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                        if (_superbillFragment.VisitTreatmentSummaryTab == 3)
                        {
                            await _superbillFragment.ViewModel.GetSurgeriesMasterData(_superbillFragment.TreatmentSummarySearchText.Text, false);
                            // Uses the same late-result guard as tab 2, so a load finished after
                            // the user left tab 3 is discarded.
                            if (_superbillFragment.VisitTreatmentSummaryTab != 3)
                                return;
                            if (_superbillFragment.ViewModel.GroupedAllSurgeryLists != null && _superbillFragment.ViewModel.GroupedAllSurgeryLists.Count > 0)
                            {
                                ((Activity)_context).RunOnUiThread(() =>
                                {
                                    if (TreatmentSummaryNoRecordFoundText != null)
                                    {
                                        TreatmentSummaryNoRecordFoundText.Visibility = ViewStates.Gone;
                                    }

                                    if(treatment_summary_view != null)
                                    treatment_summary_view.Visibility = ViewStates.Visible;
                                });
                                // Rows are built on the background task, and only the adapter swap
                                // is posted to the UI thread.
                                var allSurgeryListsCollection = new List<SurgeryListResponse>();

                                foreach (var list in _superbillFragment.ViewModel.GroupedAllSurgeryLists)
                                {
                                    allSurgeryListsCollection.Add(new SurgeryListResponse()
                                    {
                                        SurgeryHeader = list.HeaderName
                                    });

                                    foreach (var subList in list.Surgeries)
                                    {
                                        allSurgeryListsCollection.Add(new SurgeryListResponse()
                                        {
                                            SurgeryHeader = list.HeaderName,
                                            Surgeries = subList
                                        });
                                    }
                                }


                                ((Activity)_context).RunOnUiThread(() =>
                                {
                                    _superbillFragment.treatmentsummary_adapter = new TreatmentSummaryCustomAdapter(_context, _superbillFragment, allSurgeryListsCollection, this);
                                    if (treatment_summary_view != null)
                                        treatment_summary_view.SetAdapter(_superbillFragment.treatmentsummary_adapter);
                                });
                            }
                            else
                            {
                                ((Activity)_context).RunOnUiThread(() =>
                                {
                                    if (TreatmentSummaryNoRecordFoundText != null)
                                        TreatmentSummaryNoRecordFoundText.Visibility = ViewStates.Visible;

                                    if (treatment_summary_view != null)
                                        treatment_summary_view.Visibility = ViewStates.Gone;

                                    _superbillFragment.treatmentsummary_adapter = new TreatmentSummaryCustomAdapter(_context, _superbillFragment, null, this);
                                    if (treatment_summary_view != null)
                                        treatment_summary_view.SetAdapter(_superbillFragment.treatmentsummary_adapter);
                                });
                            }
                        }
                        }
                        catch (System.Exception ex)
                        {
                            _superbillFragment.ViewModel.PostException(ex);
                        }
                    });
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Hides the keyboard when the search box loses focus; gaining focus does nothing.
            /// </summary>
            private void TreatmentSummarySearchText_FocusChange(object sender, View.FocusChangeEventArgs e)
            {
                if (!e.HasFocus)
                {
                    HideSoftInputWindow(sender);
                }
            }

            /// <summary>
            /// Runs the search for the current tab when the editor action fires. Whitespace-only
            /// text counts as empty, so nothing reloads and the list keeps its last result; the
            /// cancel button restores the unfiltered list. The bind methods send the untrimmed
            /// text. Tab 1 has no search, and the keyboard is hidden in every case.
            /// </summary>
            private void TreatmentSummarySearchText_EditorAction(object sender, TextView.EditorActionEventArgs e)
            {
                if (!string.IsNullOrEmpty(_superbillFragment.TreatmentSummarySearchText.Text.Trim()))
                {
                    _superbillFragment._thisActivity.RunOnUiThread(() =>
                    {
                        if (_superbillFragment.VisitTreatmentSummaryTab == 2)
                        {
                            BindPreviousCPTCodes();
                        }
                        else if (_superbillFragment.VisitTreatmentSummaryTab == 3)
                        {
                            BindAllCPTCodes();
                        }
                    });
                }
                HideSoftInputWindow(_superbillFragment.TreatmentSummarySearchText);
            }

            /// <summary>
            /// Clears the search and reloads tab 2 or 3 unfiltered. If the box is already empty
            /// nothing reloads, and only the keyboard is hidden.
            /// </summary>
            private void TreatmentSummarySearchCancelBtn_Click(object sender, EventArgs e)
            {
                if (!string.IsNullOrEmpty(_superbillFragment.TreatmentSummarySearchText.Text))
                {
                    _superbillFragment.TreatmentSummarySearchText.Text = string.Empty;

                    if (_superbillFragment.VisitTreatmentSummaryTab == 2)
                        BindPreviousCPTCodes();
                    else if (_superbillFragment.VisitTreatmentSummaryTab == 3)
                        BindAllCPTCodes();
                }
                HideSoftInputWindow(_superbillFragment.TreatmentSummarySearchText);
            }

            private void XRayCodesSearchText_FocusChange(object sender, View.FocusChangeEventArgs e)
            {
                if (!e.HasFocus)
                {
                    HideSoftInputWindow(sender);
                }
            }

            /// <summary>
            /// Filters the X-ray surgeries locally, with no view-model load. Each search starts
            /// from the full XRaySurgeries list rather than the subset shown, so successive
            /// searches do not narrow each other. If XRaySurgeries is null or has no surgeries, the
            /// list stays as it is.
            /// </summary>
            private void XRayCodesSearchText_EditorAction(object sender, TextView.EditorActionEventArgs e)
            {
                try
                {
                    if (!string.IsNullOrEmpty(_superbillFragment.XRayCodesSearchText.Text.Trim()))
                    {
                        _superbillFragment._thisActivity.RunOnUiThread(() =>
                        {
                            if (_superbillFragment.ViewModel.XRaySurgeries != null && _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Count > 0)
                            {
                                // An item matches when its Name contains the text ignoring case,
                                // or its CPT contains the text exactly as typed; null or empty
                                // fields never match. For example, "chest" matches a Name of
                                // "Chest PA", and "12" matches any CPT containing those digits.
                                var data = _superbillFragment.ViewModel.XRaySurgeries.Surgeries.Where(l => (!string.IsNullOrEmpty(l.Name) && l.Name.ToLower().Contains(_superbillFragment.XRayCodesSearchText.Text.ToLower())) || (!string.IsNullOrEmpty(l.CPT) && l.CPT.Contains(_superbillFragment.XRayCodesSearchText.Text))).ToList();

                                _superbillFragment.xray_adapter = new XRAYCustomAdapter(_context, this, _superbillFragment, data);
                                if (xray_view != null)
                                    xray_view.Adapter = _superbillFragment.xray_adapter;
                            }
                        });
                    }
                    HideSoftInputWindow(_superbillFragment.XRayCodesSearchText);
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Clears the X-ray search and restores the full list through BindXRayAllCodes. Nothing
            /// rebinds if the box was already empty, but the keyboard is still hidden.
            /// </summary>
            private void XRayCodesCancelBtn_Click(object sender, EventArgs e)
            {
                try
                {
                    if (!string.IsNullOrEmpty(_superbillFragment.XRayCodesSearchText.Text))
                    {
                        _superbillFragment.XRayCodesSearchText.Text = string.Empty;
                        BindXRayAllCodes();
                    }
                    HideSoftInputWindow(_superbillFragment.XRayCodesSearchText);
                }
                catch (System.Exception ex)
                {
                    _superbillFragment.ViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Replaces the X-ray adapter with one over the whole XRaySurgeries list, undoing any
            /// search filter. The swap is posted to the UI thread.
            /// </summary>
            public void BindXRayAllCodes()
            {
                _superbillFragment._thisActivity.RunOnUiThread(() =>
                {
                    _superbillFragment.xray_adapter = new XRAYCustomAdapter(_context, this, _superbillFragment, _superbillFragment.ViewModel.XRaySurgeries.Surgeries);
                    if (xray_view != null)
                        xray_view.Adapter = _superbillFragment.xray_adapter;
                });
            }

            /// <summary>
            /// Fills the pager's page titles and section list from the view model's sections,
            /// keeping them index-aligned so items[i] is the name of sections[i]. It appends
            /// without clearing, so a second call repeats every entry. A null section list leaves
            /// both untouched.
            /// </summary>
            public void SuperBillings()
            {
                if (_superbillFragment.ViewModel.SuperBillSections.SuperBillSectionsList != null)
                {
                    foreach (var item in _superbillFragment.ViewModel.SuperBillSections.SuperBillSectionsList)
                    {
                        items.Add(item.Name);
                        sections.Add(item);
                    }
                }
            }

            /// <summary>
            /// Returns the page title at position from the items filled by SuperBillings; a
            /// position outside that list throws.
            /// </summary>
            public string GetHeaderTitle(int position)
            {
                return items[position];
            }

            /// <summary>
            /// Removes the page's view from the pager container. obj is cast to View, so the object
            /// kept for each page must be its View.
            /// </summary>
            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
            {
                container.RemoveView((View)obj);
            }

            /// <summary>
            /// Opens the diagnosis dialog through the fragment's FragmentManager, and the tag
            /// string identifies the dialog within that manager.
            /// </summary>
            private void DiagnosistextYourText_Click(object sender, EventArgs e)
            {
                var fragManager = _superbillFragment.FragmentManager;
                var altDialog = new SuperbillDiagnosisDialogFragment(_superbillFragment);
                altDialog.Show(fragManager, "superbillDiagnosisDialogFragment");
            }
        }
    }
}
