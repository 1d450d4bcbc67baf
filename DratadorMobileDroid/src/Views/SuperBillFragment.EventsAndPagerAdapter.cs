/*
 * Drives the superbill section pager: it builds the pager adapter when section data arrives,
 * reacts to tab changes, takes in speech and comment-dialog results, and tears the screen down.
 * SuperBillsSectionReceive creates a SamplePagerAdapter, attaches it to the ViewPager and tab
 * layout, and hooks ViewPagerSuperBill_PageSelected. On each page change the current section is
 * saved off the UI thread, and view updates are then posted back with RunOnUiThread. The
 * property-changed handlers at the end each rebind one part of the adapter's views. OnDestroyView
 * undoes the event hooks, disposes the held Java objects and restores the activity's bottom menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Speech;
using Android.Support.Constraint;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using FloatingActionButton;
using Java.Lang;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Views;
using Square.Timessquare;
using Syncfusion.SfPdfViewer.Android;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Helpers;
using AccessibilityEvent = Android.Views.Accessibility.AccessibilityEvent;
using CheckBox = Android.Widget.CheckBox;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using View = Android.Views.View;
using EventHandler = System.EventHandler;
using IListener = Android.Content.IDialogInterfaceOnMultiChoiceClickListener;
using Result = Android.App.Result;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        #region oninit events

        /// <summary>
        /// Runs on every tab change. Because it is async void, the try block only catches what the
        /// awaited Task.Run body throws.
        /// </summary>
        async void ViewPagerSuperBill_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            try
            {
                // The save runs on a thread-pool thread, so each view change below is posted to
                // the UI thread through RunOnUiThread, since Android views may only be touched
                // there.
                await Task.Run(async () =>
                {
                    // This is awaited before selectedTab is reassigned, so while the save runs,
                    // selectedTab still holds the position of the page being left.
                    await SaveSuperBillSection(false);
                    _thisActivity.RunOnUiThread(() =>
                    {
                        // e.Position is used as an index into SuperBillSectionsList, which
                        // SuperBillsSectionReceive sorted by OrderNo.
                        superBillTitle.Text = ViewModel.SuperBillSections.SuperBillSectionsList[e.Position].Name;
                    });                    
                    selectedTab = e.Position;

                    // The section is matched by its Id and not by its position, so this branch
                    // follows the Treatment Summary section wherever OrderNo places it.
                    if (ViewModel.SuperBillSections.SuperBillSectionsList[e.Position].Id == (int)SuperbillSections.Treatment_Summary)//treatment summary
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            // Each time the section is entered, its inner tabs are reset to the
                            // Selected CPT Codes tab. That tab is drawn as white on #5C88D9, and
                            // the other two get the inverse colours.
                            VisitTreatmentSummaryTab = (int)VistTreatmentSummaryTabs.SelectedCPTCodesTab;

                            TreatmentSummarySelectedCptCodes.SetTextColor(Color.ParseColor("#FFFFFF"));
                            TreatmentSummarySelectedCptCodes.SetBackgroundColor(Color.ParseColor("#5C88D9"));

                            TreatmentSummaryPreviousCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                            TreatmentSummaryPreviousCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                            TreatmentSummaryAllCptCodes.SetTextColor(Color.ParseColor("#5C88D9"));
                            TreatmentSummaryAllCptCodes.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                            // The search row is hidden and its text cleared, so the selected-codes
                            // list rebuilt below is not filtered by an earlier query.
                            TreatmentSummarySearchLayout.Visibility = ViewStates.Gone;

                            // The assignment is skipped when the box is already empty, so no
                            // needless text-change event is raised.
                            if (!string.IsNullOrEmpty(TreatmentSummarySearchText.Text))
                            {
                                TreatmentSummarySearchText.Text = string.Empty;
                            }

                            adapter.BindSelectedCPTCodes();
                        });
                    }

                    if (ViewModel.SuperBillSections.SuperBillSectionsList[e.Position].Id == (int)SuperbillSections.XRaysMRISurgeries)//x-ray,mri
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            // The X-ray list is rebuilt only when a search query was left in the
                            // box. If the box is already empty, the list stays as it is.
                            if (!string.IsNullOrEmpty(XRayCodesSearchText.Text))
                            {
                                XRayCodesSearchText.Text = string.Empty;
                                adapter.BindXRayAllCodes();
                            }
                        });
                    }
                });

            }
            catch (Exception ex)
            {
                // Only exceptions from the save or from queuing the work land here. Code inside
                // the posted RunOnUiThread lambdas runs later on the UI thread, outside this try.
                ViewModel.PostException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Handles the result of the speech recognizer that was started with the VOICE request
        /// code. Other request codes, and results other than Ok, are left to the base call.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            //Check if the right request code has been returned and that a result has been returned
            if (requestCode == VOICE && resultCode == Convert.ToInt32(Result.Ok))
            {
                // The recognizer returns its candidate transcriptions best first, so only
                // matches[0] is used, appended to the existing note after a space.
                IList<string> matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);

                if (matches.Count != 0)
                {
                    var resultText = NoteSpeechToTextEditText.Text + " " + matches[0];
                    // The note is capped at 1000 characters, and the end of the new speech is
                    // dropped. Example: 995 existing characters plus a space plus a 10-character
                    // match make 1006, which is cut back to 1000.
                    if (resultText.Length> 1000)
                    {
                        resultText = resultText.Substring(0, 1000);
                    }
                    NoteSpeechToTextEditText.Text = resultText;
                    // Moves the cursor to the end of the text, after the text just added.
                    NoteSpeechToTextEditText.SetSelection(NoteSpeechToTextEditText.Text.Length);
                }
                else
                    textBox.Text = "No speech was recognised";

                // The record button's label is reset after every Ok voice result, whether or not
                // anything was recognised.
                recButton.Text = " ";
            }
        }


        /// <summary>
        /// Receives the treatment summary text from its dialog. comments must not be null, because
        /// Trim is called on it. The text is stored as given in both branches, including
        /// whitespace-only text, and only the floating button's icon differs: the edit icon for
        /// non-blank text, the add icon otherwise.
        /// </summary>
        public void SuperBillCommentsFromDialogFragment(string comments)
        {
            if (!string.IsNullOrEmpty(comments.Trim()))
            {                
                TreatmentSummaryCommentsAdded = comments;

                Activity.RunOnUiThread(() =>
                {
                    // The floating button may not exist yet, so the icon is only swapped when it
                    // has been created.
                    if (treatmenySumEditText != null)
                    {
                        treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_thisActivity, Resource.Drawable.ic_edit_icon_blue);
                    }
                });
            }
            else
            {
                TreatmentSummaryCommentsAdded = comments;

                Activity.RunOnUiThread(() =>
                {
                    if (treatmenySumEditText != null)
                    {
                        treatmenySumEditText.FabDrawable = ContextCompat.GetDrawable(_thisActivity, Resource.Drawable.add_edit_icon_large);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern for the diagnosis-and-progress comments. Here the field is assigned inside
        /// the UI-thread callback, so it only holds the new text once that callback has run.
        /// </summary>
        public void SuperBillDOProgressCommentsFromDialogFragment(string comments)
        {
            if (!string.IsNullOrEmpty(comments.Trim()))
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    DiagnosisandProgressCommentsAdded = comments;
                    if (_diagnosisandprogresscomment != null)
                    {
                        _diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_thisActivity, Resource.Drawable.ic_edit_icon_blue);
                    }
                });
            }
            else
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    DiagnosisandProgressCommentsAdded = comments;
                    if (_diagnosisandprogresscomment != null)
                    {
                        _diagnosisandprogresscomment.FabDrawable = ContextCompat.GetDrawable(_thisActivity, Resource.Drawable.add_edit_icon_large);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern for the diagnosis summary comments. The field is set on the UI thread, and
        /// the icon shows whether any non-blank text was entered.
        /// </summary>
        public void SuperBillDiagnosisCommentsFromDialogFragment(string comments)
        {
            if (!string.IsNullOrEmpty(comments.Trim()))
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    DiagnosisSummaryCommentsAdded = comments;

                    if (diagnosistextYourText != null)
                    {
                        diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_thisActivity, Resource.Drawable.ic_edit_icon_blue);
                    }
                });
            }
            else
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    DiagnosisSummaryCommentsAdded = comments;

                    if (diagnosistextYourText != null)
                    {
                        diagnosistextYourText.FabDrawable = ContextCompat.GetDrawable(_thisActivity, Resource.Drawable.add_edit_icon_large);
                    }
                });
            }
        }

        /// <summary>
        /// Tears down the view-related state after the base call. Event handlers are detached so
        /// the pager, save button and activity back key no longer call into this fragment once its
        /// views are gone.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            rlayout = null;
            viewPagerSuperBill.PageSelected -= ViewPagerSuperBill_PageSelected;

            // Every pager adapter and section object is disposed with null-conditional calls,
            // because some may never have been created. All are then set to null so the fragment
            // no longer holds them.
            _PagerAdapter?.Dispose();
            _superbillingsection?.Dispose();
            _diagnosisSection?.Dispose();
            _xraySurgeries?.Dispose();
            _workStatus?.Dispose();
            _grouptreatmentSurgeries?.Dispose();
            _recommendedTreatmentPlan?.Dispose();
            _problems?.Dispose();
            _diagnostictest?.Dispose();
            _existingDiagnosisCode?.Dispose();
            _existingDiagnosisCodeProgressList?.Dispose();
            _existingDiagnosisCodeProgressUpdatedList?.Dispose();
            _groupSurgeryUpdatedLists?.Dispose();
            _PagerAdapter = _superbillingsection = _diagnosisSection = _xraySurgeries = _workStatus = _grouptreatmentSurgeries = _recommendedTreatmentPlan = null;
            _problems = _diagnostictest = _existingDiagnosisCode = _existingDiagnosisCodeProgressList = _existingDiagnosisCodeProgressUpdatedList = _groupSurgeryUpdatedLists = null;

            // The save button belongs to the activity layout, not to this fragment, so it is
            // looked up again and hidden. The activity's bottom menu and radial menu are made
            // visible again.
            super_bill_save_btn = _thisActivity.FindViewById<Button>(Resource.Id.super_bill_save_btn);
            super_bill_save_btn.Visibility = ViewStates.Gone;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;

            if (super_bill_save_btn != null)
            {
                super_bill_save_btn.Click -= SubmitDialogButtonClick;
                super_bill_save_btn.Visibility = ViewStates.Gone;
            }

            if (mViewPager != null)
            {
                mViewPager = null;
            }

            // A snackbar that is still showing is dismissed so it does not outlive the screen.
            if (snackbar != null)
            {
                snackbar.Dismiss();
            }

            DeRegisterPublishMessages();

            // Any progress dialogs still showing are dismissed, with the work posted to the UI
            // thread.
            Activity.RunOnUiThread(() =>
            {
                if (ProgressDialog != null && ProgressDialog.IsShowing)
                {
                    ProgressDialog.Dismiss();
                }
                if (SupebillProgressBar != null && SupebillProgressBar.IsShowing)
                {
                    SupebillProgressBar.Dismiss();
                }
            });

            _thisActivity.OnBackPressKeyEvent -= OnSuperBillBackPressKeyEvent;
        }

        /// <summary>
        /// Adds nothing beyond the base implementation.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        #region custom adapter for pager

        public partial class SamplePagerAdapter : PagerAdapter
        {
            #region variable declaration............


            private Context _context;
            private SuperBillFragment _superbillFragment;
            /// <summary>
            /// Page titles, read by GetPageTitleFormatted at the same position as the entries in
            /// sections.
            /// </summary>
            private List<string> items;
            /// <summary>
            /// Drives Count, so the number of pages equals the number of entries here.
            /// </summary>
            private List<SuperBillSections> sections;

            //Treatment Summary custom adapter

            //Dictation
            public DictationDialogSuperBillFragment dictationDialogSuperBillFragment;

            //Diagnosis itemcustom adapter
            public DiagnosisCustomAdapter diagnosisCustomAdapter;


            public TextView TreatmentSummarySelectedCountText;
            private ListView xray_view;
            private ListView diagnosistest_view;
            private ListView existingdiagnosis_view;
            /// <summary>
            /// Static, so this one layout reference is shared by every adapter instance, including
            /// those created after a new sections result arrives.
            /// </summary>
            public static LinearLayout exsistingDiaLinearLayout;
            private RecyclerView treatment_summary_view;
            private RecyclerView.LayoutManager mLayoutManager;
            private TextView TreatmentSummaryNoRecordFoundText;

            TextView checked_in_time_text;
            TextView provider_name_text;
            TextView appointment_type_text;
            TextView case_no_text;
            TextView dob_text;
            TextView accident_date_text;
            TextView insurance_text;
            TextView copay_text;
            TextView f_u_count_text;
            TextView case_type_text;
            TextView financial_status_text;
            TextView appointment_time_text;
            TextView sv_provider_name_text;
            TextView patient_name_text;
            TextView telephone_no_text;
            TextView age_text;
            TextView compliance_text;
            TextView case_status_text;
            TextView p_t_count_text;
            TextView last_f_u_text1;
            TextView practice_name;
            TextView location_name;

            //TelephoneNumber
            private TextView TelephoneNumberText;
            private TextView FaxNumberText;

            private TextView case_managment_notes_text;
            private TextView case_managment_notes;
            private TextView financial_status;
            private TextView F_u_count;
            private TextView pt_auth_counts;
            private TextView pt_auth_counts_text;
            private TextView next_fup;
            private TextView dob;
            private TextView next_fup_text;
            private Button diagnosis_add_btn1;
            private Button diagnosis_cancel_btn1;
            private Button dianosis_ok_btn;
            private View FinancialStatusView, NextFupView, FUCountView,DOBView, PTAuthCountsView;

            private Button CurrentlyWorkingYes;
            private Button CurrentlyWorkingNo;
            private Button CurrentlyDisabledNo;
            private Button CurrentlyDisabledYes;
            private Button CurrentlyDisabledTotal;
            private Button CurrentlyDisabledPartial;
            private Button CurrentlyDisabledOther;
            private Button CanPatientRetrunToWorkYes;
            private Button CanPatientRetrunToWorkNo;
            private LinearLayout PatientDisableLinearLayout;
            private LinearLayout LinearLayoutReturnDate;
            private TextView EstimatedTimeHeader;
            private EditText ReturnDate;

            public Android.Content.Res.Resources _resources;


            
            private bool _isSaveInProgress;
            private bool _isGetInProgress;

            #endregion

            #region on create events
            /// <summary>
            /// The context, fragment and resources are stored first because SuperBillings runs
            /// straight after and fills the items and sections lists.
            /// </summary>
            public SamplePagerAdapter(Context context, SuperBillFragment superBillFragment)
            {
                _context = context;
                _superbillFragment = superBillFragment;
                _resources = _context.Resources;

                items = new List<string>();
                sections = new List<SuperBillSections>();

                SuperBillings();

            }
            #endregion

            #region custom adapter events

            /// <summary>
            /// items must have at least as many entries as sections, or a title lookup for a later
            /// page would go out of range.
            /// </summary>
            public override int Count => sections.Count;
            /// <summary>
            /// Keeps the base behaviour, which reports positions as unchanged, so a data-set change
            /// does not recreate the existing pages.
            /// </summary>
            public override int GetItemPosition(Object @object)
            {
                return base.GetItemPosition(@object);
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(items[position]);
            }

            /// <summary>
            /// A page matches its object only when the object stored for that page is the page's
            /// view itself.
            /// </summary>
            public override bool IsViewFromObject(View view, Object obj)
            {
                return view == obj;
            }



            #endregion

        }

        #endregion

        #region declaration

        #region publish and subscriber events

        /// <summary>
        /// Each handler below runs on a view-model property change and rebinds one part of the
        /// pager adapter's views.
        /// </summary>
        private void Demographics(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                // Refreshes the patient demographic fields once the adapter has been built.
                adapter.BindDemographic();

              
            }
        }

        private void DiagnosisListReceive(object sender, PropertyChangedEventArgs eventArgs)
        {            
            adapter.BindDiagnosisListView();

            

        }

        private void RecommendedTreatmentPlanRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {            
            // Reloads the list inside the treatment plan dialog held by the adapter, not a page of
            // the pager.
            adapter.treatmentPlanDialogFragment.LoadDataToListView();
        }

        /// <summary>
        /// Both CPT handlers rebuild the same selected-codes list, whichever view-model event
        /// fired.
        /// </summary>
        private void SelectedCPTCodeRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindSelectedCPTCodes();
            }
        }

        private void SelectedCPTCodeListRefreshed(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindSelectedCPTCodes();
            }
        }

        private void XRayItemsListRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindXRayListView();
            }
        }

        /// <summary>
        /// Reloads the stored work status first and then the stored notes.
        /// </summary>
        private void WorkStatusRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {            
            adapter.LoadExistigWorkStatus();

            adapter.LoadExistingNotes();





        }

        private void ExistingRecommendedTreatmentPlanRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {                        
            adapter.BindExistingRecommendedTreatmentPlan();
        }

        /// <summary>
        /// Reloads the list in the fragment's own diagnosis dialog, and only once the adapter
        /// exists.
        /// </summary>
        private void DiagnosisTestRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                diagnosisDialogFragment.LoadDataToDDListView();
            }
        }

        private void DiagnosisTestListRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindDiagnosisTestView();
            }
        }

        private void ExistingDiagnosisCodeRefresh(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindExistingDiagnosisCodeView();
            }
        }

        /// <summary>
        /// The save and get handlers both rebuild the same diagnosis-and-progress view.
        /// </summary>
        private void SaveDiagnosisAndProgressCommentsRefreshed(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindExistingDiagnosisAndProgressView();
            }
        }

        private void GetDiagnosisAndProgressCommentsRefreshed(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (adapter != null)
            {
                adapter.BindExistingDiagnosisAndProgressView();
            }
        }

        /// <summary>
        /// Runs when the section list arrives. Each call builds a new adapter, attaches it to the
        /// pager and rebuilds the tabs from that pager.
        /// </summary>
        private void SuperBillsSectionReceive(object sender, PropertyChangedEventArgs eventArgs)
        {
            viewPagerSuperBill = _thisActivity.FindViewById<ViewPager>(Resource.Id.viewpager_supebill);
            adapter = new SamplePagerAdapter(_thisActivity, this);
            viewPagerSuperBill.Adapter = adapter;
            tabLayout.SetupWithViewPager(viewPagerSuperBill);

            // Removing the handler before adding it keeps exactly one subscription, even when
            // sections arrive more than once.
            viewPagerSuperBill.PageSelected -= ViewPagerSuperBill_PageSelected;
            viewPagerSuperBill.PageSelected += ViewPagerSuperBill_PageSelected;

            // Sorting by OrderNo sets the order in which ViewPagerSuperBill_PageSelected looks up
            // sections by page position.
            this.ViewModel.SuperBillSections.SuperBillSectionsList = this.ViewModel.SuperBillSections.SuperBillSectionsList.OrderBy(section => section.OrderNo).ToList();
            // Records the section count as the upper bound for pager positions.
            viewPagerPositionMax = ViewModel.SuperBillSections.SuperBillSectionsList.Count;

            // The title starts as the first section's name, and only when there is at least one
            // section.
            if (ViewModel.SuperBillSections.SuperBillSectionsList != null && ViewModel.SuperBillSections.SuperBillSectionsList.Count > 0)
            {
                superBillTitle.Text = ViewModel.SuperBillSections.SuperBillSectionsList[0].Name;
            }
        }




        #endregion

        #endregion

    }
}
