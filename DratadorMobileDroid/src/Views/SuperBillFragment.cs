/*
 * Drives the superbill editing screen, placed in the main content frame and bound to
 * SuperBillViewModel through binding inflation. When its view is created it takes the host
 * MainActivity's back, next, title and save controls and attaches handlers to them. It also builds
 * two non-cancelable progress dialogs and subscribes to RequestProcessingChangedMessage, so
 * view-model work shows or hides one of them. The back and next handlers check selectedTab against
 * 0 and viewPagerPositionMax, then run the page change, master-data load, dictation refresh and
 * work-status save in that order on a background task. The save button runs both validations
 * before opening a submit dialog, which is handed this fragment and the view model;
 * SubmitSuperBill saves the sections first and then submits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.SuperBillFragment")]
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        #region IView and Other Declarations
        private SlidingTabScrollView mSlidingTabScrollView;
        TabLayout tabLayout;
        ViewPager mViewPager;
        public EditText spine_edittext, Ortho_edittext, Pain_edittext, Podiatry_edittext, Other_edittext;
        public BottomNavigationView bottomNavigation;
        public ScrollView scroll;
        public Button super_bill_save_btn, recButton, treatsumrecButton, xrayrecButton, diagnosisbtnRecord;
        public EditText textBox, treatsumedit, xrayedit;
        public bool isRecording;
        IDisposable _PagerAdapter, _superbillingsection, _diagnosisSection,
            _xraySurgeries, _workStatus, _grouptreatmentSurgeries, _recommendedTreatmentPlan,
            _problems, _diagnostictest, _existingDiagnosisCode, _groupSurgeryUpdatedLists, _existingDiagnosisCodeProgressList, _existingDiagnosisCodeProgressUpdatedList
            , _treatmentSummarryPreviousCptCodes, _treatmentSummarryAllCptCodes;
        public SamplePagerAdapter adapter; 
        ViewPager viewPagerSuperBill;
        /// <summary>
        /// Index of the current superbill page, read by the back and next handlers to decide
        /// whether a move is allowed.
        /// </summary>
        public int selectedTab;
        IDisposable _specialistMemberList;
        public long? _superbillDetailsid;
        public ImageView transcription_dictate_diagnosis, transcription_treatmentplan_dictate,
            transcription_diagnostictest_dictate, transcription_workstatus_dictate;
        public FloatingActionButton.Fab _diagnosisandprogresscomment, diagnosistextYourText;
        public EditText NoteSpeechToTextEditText;
        public TreatmentSummaryCustomAdapter treatmentsummary_adapter;
        public FloatingActionButton.Fab treatmenySumEditText;
        public XRAYCustomAdapter xray_adapter;
        public ExistingDiagnosisCodeCustomAdapter existingdiagnosis_adapter;
        public ExistingDiagnosisAndProgressCustomAdapter existingdiagnosisandprogress_adapter;
        public ExistingDiagnosisAndProgressCustomAdapterRecyclerView existingdiagnosisandprogress_recyclerview_adapter;
        public DiagnosticTestCustomAdapter diagnostic_adapter;
        public DiagnosisDialogFragment diagnosisDialogFragment;
        public ExistingDiagnosisPainScaleDialogFragment existingDiagnosisPainScaleDialogFragment;
        public ExistingDiagnosisAndProgressCptCodeDailogFragment existingDiagnosisAndProgressCptCodeDailogFragment;
        public Spinner diagnosis_code_text_dt;
        public List<string> xraySelectedList;
        public List<string> treatmentSummarySelectedList;
        public Dictionary<int, SpecialistReferralMember> providerDictionary = new Dictionary<int, SpecialistReferralMember>();        
        public List<SurgeryListResponse> _SelectedsurgeryResponseList = new List<SurgeryListResponse>();
        public List<Surgery> _SelectedsurgeryResponseXraylist = new List<Surgery>();
        public List<ProblemMaster> SelectedproblemList = new List<ProblemMaster>();
        public List<ChiefComplaintBodyPart> SelectedComplaintBodyParts_ListForDT = new List<ChiefComplaintBodyPart>();
        public List<PainScale> SelectedpainScales = new List<PainScale>();
        public List<DiagnosticTestType> DiagnosticTestTypeHeader;
        public RecyclerView diagnosisandprogress_view;
        public ListView existingdiagnosis_bodypart_detail_listview, diagnosis_listView;
        public EditText DiagnosisOtherText;
        public SupBIllExistDiagnosisAndProgress SelectedsupBIllExistingDiagnosisAndProgressList = new SupBIllExistDiagnosisAndProgress();
        public List<ChiefComplaintBodyPart> ChiefComplaintBodyPartsDiagnosisTest = new List<ChiefComplaintBodyPart>();



        // UI controls for Treatment Tab

        public Spinner Physical_Therapy_x_weeks_spinner, Physical_Therapy_weeks_spinner, follow_up_x_weeks_spinner, follow_up_spinner;
        public List<GroupedChiefComplaintBodyPart> _groupedChiefComplaintBodyParts;
        public TextView spine_text_remove, ortho_text_remove, Pain_text_remove, podiatry_text_remove, others_text_remove;
        public bool InitialDiagnosisAndProgressLoad = true;
        public bool InitialDiagnosisTest = false;
        public string DiagnosisOtherComment = string.Empty;
        public string ActiveTSOtherComment = string.Empty;
        public string NotesComment = string.Empty;
        public List<string> Physical_TherapyXweeks;
        public List<string> Physical_TherapyWeeks;
        public List<string> follow_up_Xweeks;
        public List<string> follow_up_weeks;
        bool IsDictated = false;
        public ImageView TreatmentSummaryDictationBtn;

        public string TreatmentSummaryCommentsAdded;
        public string DiagnosisSummaryCommentsAdded;
        public string DiagnosisandProgressCommentsAdded;

        // UI controls for X Ray Tab

        public ImageView transcription_xray_dictate;

        //New UI Design Variables 2023
        public TextView SelectedXRayItemCountText, SelectedTreatmentSummaryItemCountText;

        // Existing Diagnosis Code //
        public static int DiagnosisListViewSelectedIndex = 0;
        public static int ExsistingDiagnosisListViewSelectedIndex = 0;      
   
        // Speech

        public readonly int VOICE = 10;
        public int VisitTreatmentSummaryTab = 1;

        /// <summary>
        /// Static and reassigned in OnViewCreated, so it refers to the layout of the most recently
        /// created view.
        /// </summary>
        private static RelativeLayout rlayout;
        private static Snackbar snackbar;

        // Resources for new tab design //
        TextView dictationlFooterTabText;
        TextView superbillFooterTabText;

        /// <summary>
        /// Token for the request-processing subscription. Keeping it lets OnViewCreated drop the
        /// previous subscription before making a new one. Holding it in a field also keeps the
        /// subscription alive, because MvvmCross messenger subscriptions are weak by default.
        /// </summary>
        MvxSubscriptionToken _requestProcessingMessageToken;

        /// <summary>
        /// Both dialogs are static and are rebuilt in OnViewCreated against the current activity. A
        /// newer instance replaces the dialogs of an older one.
        /// </summary>
        public static AlertDialog SupebillProgressBar;
        public static AlertDialog ProgressDialog;

        /// <summary>
        /// Set from Activity with an "as" cast in OnViewCreated, so it stays null until then, or if
        /// the host is not a MainActivity. The handlers below dereference it.
        /// </summary>
        public MainActivity _thisActivity = null;

        public TextView naviagteBack;
        public TextView naviagteNext;
        public TextView superBillTitle;
        /// <summary>
        /// Exclusive upper bound for the page index. With a value of 5, next from page 3 moves on
        /// (4 &lt; 5), but from page 4 it only shows the "last view" toast.
        /// </summary>
        public int viewPagerPositionMax;

        // Selected XRay Codes UI controls

        public EditText XRayCodesSearchText;
        public Button XRayCodesCancelBtn;

        private Android.Widget.Button TreatmentSummarySelectedCptCodes, TreatmentSummaryPreviousCptCodes, TreatmentSummaryAllCptCodes,
                                        TreatmentSummarySearchCancelBtn;
        private RelativeLayout TreatmentSummarySearchLayout;
        private EditText TreatmentSummarySearchText;
        public List<GroupedSurgeryList> SelectedVisitTreatmentSummaryCptcodes;

        private string PhysicalTherapyXWeeksSelectedItem, PhysicalTherapyWeeksSelectedItem, FollowUpXWeeksSelectedItem, FollowUpWeeksSelectedItem;
        #endregion

        #region Constructor
        /// <summary>
        /// These two lists have no field initializers, so they are created here; code that reads
        /// them before the view exists finds them empty rather than null.
        /// </summary>
        public SuperBillFragment()
        {
            xraySelectedList = new List<string>();
            treatmentSummarySelectedList = new List<string>();
        }
        #endregion

        #region Overides
        /// <summary>
        /// Subscribes to view-model property events before inflating. OnResume calls the same
        /// subscription method again, so on first display it runs twice.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; the returned view comes from BindingInflate so its
            // bindings attach to SuperBillViewModel. The null parent means the layout's root
            // layout parameters are not applied against the container.
            base.OnCreateView(inflater, container, savedInstanceState);

            SubscribeViewModelPropertyEvents();

            return this.BindingInflate(Resource.Layout.super_bill_test, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The "as" cast yields null for any other activity type, and the next line would then
            // throw.
            _thisActivity = Activity as MainActivity;

            _thisActivity.SetCustomTitle("");

            rlayout = view.FindViewById<RelativeLayout>(Resource.Id.relative_layout);

            tabLayout = view.FindViewById<TabLayout>(Resource.Id.sliding_tab_bar);
            // These controls are looked up on the activity, not on the fragment's view, because
            // they live in the host's layout and are shared across fragments.
            naviagteBack = _thisActivity.FindViewById<TextView>(Resource.Id.naviagteBack);
            naviagteNext = _thisActivity.FindViewById<TextView>(Resource.Id.naviagteNext);
            superBillTitle = _thisActivity.FindViewById<TextView>(Resource.Id.superbillamount);

            superBillTitle.Gravity = GravityFlags.Center;
            superBillTitle.SetTextColor(Color.White);
            superBillTitle.Visibility = ViewStates.Visible;

            // Removing before adding leaves exactly one handler even when OnViewCreated runs again
            // against the same activity. Removing a handler that was never attached does nothing.
            naviagteBack.Click -= NaviagteBack_Click;
            naviagteBack.Click += NaviagteBack_Click;

            naviagteNext.Click -= NaviagteNext_Click;
            naviagteNext.Click += NaviagteNext_Click;

            super_bill_save_btn = _thisActivity.FindViewById<Button>(Resource.Id.super_bill_save);

            super_bill_save_btn.SetTextColor(Color.White);

            super_bill_save_btn.Visibility = ViewStates.Visible;
            super_bill_save_btn.Click -= SubmitDialogButtonClick;
            super_bill_save_btn.Click += SubmitDialogButtonClick;

            // Copies the reference once. If the view model later assigns a new list to
            // DiagnosticTestHeader, this field keeps the old one.
            DiagnosticTestTypeHeader = base.ViewModel.DiagnosticTestHeader;

            // Both dialogs use the same progress layout. Only ProgressDialog is shown and
            // dismissed by the message handler in this class.
            LoadSuperBillProgressDialog();
            LoadProgressDialog();

            dictationlFooterTabText = view.FindViewById<TextView>(Resource.Id.dictationFooterTabText);
            superbillFooterTabText = view.FindViewById<TextView>(Resource.Id.superBillFooterTabText);


            // The footer tab and both labels start hidden, but their click handlers are still
            // attached so they work once made visible.
            var dictationlFooterTab = view.FindViewById<RelativeLayout>(Resource.Id.dictationFooterTab);
            dictationlFooterTab.Visibility = ViewStates.Gone;
            dictationlFooterTabText.Visibility = ViewStates.Gone;
            superbillFooterTabText.Visibility = ViewStates.Gone;

            dictationlFooterTab.Click -= DictationFooterTabClick_Click;
            dictationlFooterTab.Click += DictationFooterTabClick_Click;

            dictationlFooterTabText.Click -= DictationFooterTabClick_Click;
            dictationlFooterTabText.Click += DictationFooterTabClick_Click;


            // The later SetTypeface call replaces this one, so the dictation label ends up in the
            // asset font with normal weight. The superbill label is set bold below, marking it as
            // the selected tab until the dictation click swaps the styles.
            dictationlFooterTabText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Normal);
            dictationlFooterTabText.SetTextColor(Android.Graphics.Color.ParseColor("#575756"));

            Typeface DictationlFontTypeFace = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            dictationlFooterTabText.SetTypeface(DictationlFontTypeFace, TypefaceStyle.Normal);

            superbillFooterTabText.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            superbillFooterTabText.SetTextColor(Android.Graphics.Color.ParseColor("#0D2482"));

            Typeface SuperbillFontTypeFace = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            superbillFooterTabText.SetTypeface(SuperbillFontTypeFace, TypefaceStyle.Bold);

            // Drops the subscription from an earlier view of this instance, so a recreated view
            // does not show the dialog once per subscription.
            if (_requestProcessingMessageToken != null)
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<RequestProcessingChangedMessage>(_requestProcessingMessageToken);


            _requestProcessingMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>()
               .Subscribe<RequestProcessingChangedMessage>(OnRequestProcessingChangeMessage);

            // Hides the activity's patient and radial menus while the superbill is shown, and
            // routes the activity's back-press event to this fragment. It uses the same
            // remove-then-add pattern as the clicks above.
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;
            _thisActivity.OnBackPressKeyEvent -= OnSuperBillBackPressKeyEvent;
            _thisActivity.OnBackPressKeyEvent += OnSuperBillBackPressKeyEvent;
        }

        /// <summary>
        /// With selectedTab 2 and viewPagerPositionMax 4, nextTab is 3 and the work runs; from 3,
        /// nextTab 4 fails the test and a toast is shown instead. The page change, master-data
        /// load, dictation refresh and work-status save are awaited one after another on a
        /// thread-pool task, so the click returns at once.
        /// </summary>
        private void NaviagteNext_Click(object sender, EventArgs e)
        {
            int nextTab = selectedTab + 1;

            if (nextTab < viewPagerPositionMax)
            {
                Task.Run(async () =>
                {
                    await NextPage();
                    await base.ViewModel.LoadMasterData();
                    await base.ViewModel.DictationRecordClick(_thisActivity.ScheduleItem);

                    await base.ViewModel.SaveWorkStatus();
                });
            }
            else
            {
                Android.Widget.Toast.MakeText(_thisActivity, "You are already in the Last view.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// From page 0, previousTab is -1 and only the "first view" toast appears. Otherwise the
        /// same four steps as the next handler run in the same order, with BackPage in place of
        /// NextPage.
        /// </summary>
        private void NaviagteBack_Click(object sender, EventArgs e)
        {
            int previousTab = selectedTab - 1;

            if (previousTab < 0)
            {
                Android.Widget.Toast.MakeText(_thisActivity, "You are already in the First view.", ToastLength.Short).Show();
            }
            else
            {
                Task.Run(async () =>
                {
                    await BackPage();
                    await base.ViewModel.LoadMasterData();
                    await base.ViewModel.DictationRecordClick(_thisActivity.ScheduleItem);

                    await base.ViewModel.SaveWorkStatus();
                });
            }
        }

        /// <summary>
        /// Re-subscribes to view-model property events each time the fragment resumes, including
        /// right after OnCreateView has done so.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            SubscribeViewModelPropertyEvents();
        }
        #endregion

        #region Action Events

        /// <summary>
        /// Walks the back stack looking for entries named with the dictation fragment's registered
        /// name. For each match it pops up to and including that entry, then asks the view model to
        /// refresh the dictation record for the current schedule item in the background. The entry
        /// count is read once before the loop.
        /// </summary>
        private void OnSuperBillBackPressKeyEvent(object sender, string e)
        {
            var dictationFragment = "dratador.mobile.droid.views.DictationFragment";
            var fragmentManager = _thisActivity.SupportFragmentManager;
           
            var totalfragment = _thisActivity.SupportFragmentManager.BackStackEntryCount;
            for (int i = 0; i < totalfragment; i++)
            {
                var getcuurentfragment = _thisActivity.SupportFragmentManager.GetBackStackEntryAt(i).Name;
                if (dictationFragment.Equals(getcuurentfragment))
                {
                    fragmentManager.PopBackStack(getcuurentfragment, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
                    Task.Run(async () =>
                    {
                        await base.ViewModel.DictationRecordClick(_thisActivity.ScheduleItem);
                    });
                }
            }
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Non-cancelable, so the back key and touches outside cannot close it; only Dismiss in the
        /// message handler does.
        /// </summary>
        private void LoadProgressDialog()
        {
            var builder = new AlertDialog.Builder(_thisActivity);
            builder.SetCancelable(false);
            builder.SetView(Resource.Layout.layout_progress_dialog);
            ProgressDialog = builder.Create();
        }

        /// <summary>
        /// Same construction as LoadProgressDialog, stored in the separate static
        /// SupebillProgressBar field.
        /// </summary>
        private void LoadSuperBillProgressDialog()
        {
            var builder = new AlertDialog.Builder(_thisActivity);
            builder.SetCancelable(false);
            builder.SetView(Resource.Layout.layout_progress_dialog);
            SupebillProgressBar = builder.Create();
        }

        /// <summary>
        /// The message may arrive off the UI thread, so all dialog work is posted to it. While
        /// Constants.IsContiniousProcessing is true, both show and dismiss are skipped and the
        /// dialog stays as it is. A null dialog is rebuilt lazily before showing.
        /// </summary>
        private void OnRequestProcessingChangeMessage(RequestProcessingChangedMessage message)
        {
            try
            {
                _thisActivity.RunOnUiThread(() => {
                    if (message != null)
                    {
                        if (message.IsProcessing)
                        {
                            if (Constants.IsContiniousProcessing == false)
                            {
                                // Rebuilds the dialog if the static field has been cleared, so
                                // Show is never called on null.
                                if (ProgressDialog == null)
                                    LoadProgressDialog();

                                ProgressDialog.Show();
                            }
                        }
                        else
                        {
                            if (Constants.IsContiniousProcessing == false && ProgressDialog != null)
                            {
                                // Checking IsShowing avoids dismissing a dialog that is already
                                // hidden.
                                if (ProgressDialog.IsShowing)
                                    ProgressDialog.Dismiss();
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }

        /// <summary>
        /// Unsubscribes using the stored token. The field is not cleared, so a later OnViewCreated
        /// passes the same token to Unsubscribe again.
        /// </summary>
        private void DeRegisterPublishMessages()
        {
            if (_requestProcessingMessageToken != null)
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<RequestProcessingChangedMessage>(_requestProcessingMessageToken);
        }


        /// <summary>
        /// Acts only when the activity has a schedule item. It swaps the footer styles so the
        /// dictation label looks selected and the superbill label unselected, then awaits the view
        /// model's dictation record handling.
        /// </summary>
        private async void DictationFooterTabClick_Click(object sender, EventArgs e)
        {
            if (_thisActivity.ScheduleItem != null)
            {
                dictationlFooterTabText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                dictationlFooterTabText.SetTextColor(Android.Graphics.Color.ParseColor("#0D2482"));

                superbillFooterTabText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                superbillFooterTabText.SetTextColor(Android.Graphics.Color.ParseColor("#575756"));

                await base.ViewModel.DictationRecordClick(_thisActivity.ScheduleItem);

                return;
            }
        }

        #endregion

        #region Save Superbill
        /// <summary>
        /// Saves the sections first (with true), so the submission carries the latest screen
        /// values, then submits through the view model. It marks dictation completed on the
        /// activity only when the view model reports IsDictated, and then refreshes the dictation
        /// record. The toast is posted to the UI thread because this may run off it.
        /// </summary>
        public async Task SubmitSuperBill()
        {
            await SaveSuperBillSection(true);
            await base.ViewModel.SubmitSuperBill();
            if (base.ViewModel.IsDictated)
            {
                _thisActivity.IsDictationStatusCompleted = true;
            }

            await base.ViewModel.DictationRecordClick(_thisActivity.ScheduleItem);
            _thisActivity.RunOnUiThread(() =>
            {
                Toast.MakeText(_thisActivity, "Super bill submitted successfully.", ToastLength.Long).Show();
            });
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so WorkStatusvalidation runs only after
        /// RecommendedTreatmentPlanValidation passes. The dialog is shown only when both pass.
        /// </summary>
        private void SubmitDialogButtonClick(object sender, EventArgs e)
        {
            if(RecommendedTreatmentPlanValidation() && WorkStatusvalidation())
            {
                // Uses the activity's framework FragmentManager rather than
                // SupportFragmentManager, which matches how the submit dialog is shown.
                var fragmentManager = _thisActivity.FragmentManager;
                SuperBillSubmitDialogFragment SuperBillSubmitdialog = new SuperBillSubmitDialogFragment(this, base.ViewModel);
                SuperBillSubmitdialog.Show(fragmentManager, "submit_tag");
            }   
            
        }
        #endregion
    }
}
