/*
 * Shows a patient's clinical summary as a full-screen dialog during a video call: demographics,
 * allergy, medication and case notes, body-part assessments, upcoming and past appointments, and
 * appointment counts. OnCreateView only finds the views and gives each RecyclerView its own layout
 * manager. Nothing is filled until OnResume subscribes to view model property changes; each change
 * calls one Bind method, which either sets text or builds a new adapter over the list the view
 * model holds at that moment. The two spinners set ProviderId or AppointmentTypeId on the view
 * model and reload both appointment lists in the background, and the results come back through
 * those same subscriptions. Past-appointment rows open assessment or appointment reports in
 * further dialogs, gated by the shared Common.IsPdfDocumentLoaded flag, which OnDestroyView clears
 * along with every subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;
using System.Threading.Tasks;

namespace Dratador.Mobile.Droid.Views.VideoCall

{
    /// <summary>
    /// The typed ViewModel is the single source of data for this fragment and for every nested
    /// adapter. Each adapter reads its list from the view model when it is constructed, and calls
    /// back to it to report exceptions and to load reports.
    /// </summary>
    public class VideoCallPatientInfoDialogFragement : MvxDialogFragment<ClinicalPatientDemographicsViewModel>
    {
        /// <summary>
        /// Header text views filled only by BindPatientDemographicsList. Several of them hold more
        /// than one field, joined with " / ".
        /// </summary>
        TextView PatientNameGenderDobText;
        TextView PatientCasetypeInjuryDoaText;
        TextView PatientActivesinceWorkstatusText;
        TextView PatientEpisodeStatusText;
        TextView PatientComplianceText;
        TextView PatientReferralSourceText;
        /// <summary>
        /// Each "not found" text view pairs with one RecyclerView below. The Bind methods show
        /// exactly one of each pair: the text when the list is null or empty, the RecyclerView
        /// otherwise.
        /// </summary>
        TextView ClinicalBodypartNotFoundText;
        TextView FutureAppointmentsNotFoundText;
        TextView PastAppointmentsNotFoundText;
        TextView AppointmentsCountsNotFoundText;
        RecyclerView ClinicalBodyPartListRecyclerView;
        RecyclerView FutureAppointmentsListRecyclerView;
        RecyclerView PastAppointmentsListRecyclerView;
        RecyclerView AppointmentsCountsListRecyclerView;
        /// <summary>
        /// Adapters are public fields that are replaced wholesale each time their list property
        /// changes. Nothing in this code updates an existing adapter in place or calls a notify
        /// method on it.
        /// </summary>
        public ClinicalBodypartListCustomAdapter _clinicalBodypartListCustomAdapter;
        /// <summary>
        /// Each RecyclerView gets its own layout manager, because a layout manager can only be
        /// attached to one RecyclerView at a time.
        /// </summary>
        RecyclerView.LayoutManager mLayoutManager;
        public FutureAppointmentsListCustomAdapter _futureAppointmentsListCustomAdapter;
        RecyclerView.LayoutManager mLayoutManager2;
        public PastAppointmentsListCustomAdapter _pastAppointmentsListCustomAdapter;
        RecyclerView.LayoutManager mLayoutManager3;
        public AppointmentsCountListCustomAdapter _appointmentsCountsListCustomAdapter;
        RecyclerView.LayoutManager mLayoutManager4;
        /// <summary>
        /// Subscription tokens returned by WeakSubscribe; disposing one stops its Bind callback.
        /// OnResume disposes and replaces each token, and OnDestroyView disposes them all.
        /// </summary>
        IDisposable _clinicalAssesmentsChanged;
        IDisposable _clinicalPatientDemographicsChanged;
        IDisposable _futureAppointmentChanged;
        IDisposable _pastAppointmentChanged;
        IDisposable _clinicalMedicationsChanged;
        IDisposable _AppointmentCountChanged;
        IDisposable _clinicalAppointmentTypeChanged;
        IDisposable _clinicalProviderTypeChanged;
        /// <summary>
        /// These EditTexts serve only as display targets for BindMedications; this code never reads
        /// their text back.
        /// </summary>
        EditText PatientMedicationText;
        EditText PatientAllergiesText;
        EditText PatientCaseManagementText;
        /// <summary>
        /// Hidden until BindMedications makes it visible. Its checked state mirrors whether an
        /// external PT office text exists, and this code never reads the state back.
        /// </summary>
        CheckBox PatientPTInfoCheckbox;
        /// <summary>
        /// The first entry of each spinner is the "Select" placeholder that the bind methods
        /// insert. Because of it, spinner positions run one ahead of the indexes in the view model
        /// lists.
        /// </summary>
        Spinner ClinicalAppointmentFilterSpinner;
        Spinner ClinicalProviderFilterSpinner;
        /// <summary>
        /// Set in OnCreateView by an "as" cast, so it is null when the host is not a
        /// VideoCallActivity. The past-appointment report handlers depend on it to return to the UI
        /// thread and to reach the support fragment manager.
        /// </summary>
        public VideoCallActivity _thisActivity;
        Button ViewDocumentofVideocall;
        
        /// <summary>
        /// Only passes through to the base. View lookup happens in OnCreateView and data hookup in
        /// OnResume.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

    

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style must be in place before the framework builds the dialog. OnAttach runs
            // before OnCreate, so the Normal style and BlackFragmentTheme apply to the dialog
            // created later.
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.BlackFragmentTheme);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the dialog fragment adds the returned view to its own
            // window itself.
            var view = inflater.Inflate(Resource.Layout.video_call_patientinfo, container, false);
            // Stored so the nested adapters can reach the activity through the fragment reference
            // they hold.
            _thisActivity = Activity as VideoCallActivity;

            ViewDocumentofVideocall = view.FindViewById<Button>(Resource.Id.viewdocuemntsbtnviii);
            // The click is wrapped in a SingleClick instance and passed on to
            // ViewDocumentofVideocall_Click, which hands navigation to the view model.
            ViewDocumentofVideocall.Click += new EventHandler(new SingleClick(ViewDocumentofVideocall_Click).Click);

            PatientNameGenderDobText = view.FindViewById<TextView>(Resource.Id.patient_nameGenderDobTxt);
            PatientCasetypeInjuryDoaText = view.FindViewById<TextView>(Resource.Id.patient_casetypeInjuryDoaTxt);
            PatientActivesinceWorkstatusText = view.FindViewById<TextView>(Resource.Id.patient_activsinceWorkstsTxt);
            PatientEpisodeStatusText = view.FindViewById<TextView>(Resource.Id.patient_episodeStatusTxt);
            PatientComplianceText = view.FindViewById<TextView>(Resource.Id.patient_complianceTxt);
            PatientReferralSourceText = view.FindViewById<TextView>(Resource.Id.patient_ReferralSourceTxt);

            ClinicalBodypartNotFoundText= view.FindViewById<TextView>(Resource.Id.ClinicalbodypartnotfoundTextview);
            ClinicalBodyPartListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.ClinicalbodypartListRecyclerView);
            // LinearLayoutManager defaults to a vertical list. The RecyclerView has no adapter
            // until BindClinicalBodyPartList runs.
            mLayoutManager = new LinearLayoutManager(Context);
            ClinicalBodyPartListRecyclerView.SetLayoutManager(mLayoutManager);

            FutureAppointmentsNotFoundText = view.FindViewById<TextView>(Resource.Id.futureAppointmentNotfoundtextview);
            FutureAppointmentsListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.FutureAppointmentsListRecyclerView);
            mLayoutManager2 = new LinearLayoutManager(Context);
            FutureAppointmentsListRecyclerView.SetLayoutManager(mLayoutManager2);

            PastAppointmentsNotFoundText = view.FindViewById<TextView>(Resource.Id.pastAppointmentNotfoundtextview);
            PastAppointmentsListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.PastAppointmentsListRecyclerView);
            mLayoutManager3 = new LinearLayoutManager(Context);
            PastAppointmentsListRecyclerView.SetLayoutManager(mLayoutManager3);

            AppointmentsCountsNotFoundText = view.FindViewById<TextView>(Resource.Id.AppointmentsCountNotfoundTextview);
            AppointmentsCountsListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.AppointmentCountsListRecyclerView);
            mLayoutManager4 = new LinearLayoutManager(Context);
            AppointmentsCountsListRecyclerView.SetLayoutManager(mLayoutManager4);
            
            // These controls are only looked up here; BindMedications fills them and shows the
            // checkbox.
            PatientAllergiesText = view.FindViewById<EditText>(Resource.Id.patientAllergyText);
            PatientMedicationText = view.FindViewById<EditText>(Resource.Id.patientMedicationText);
            PatientCaseManagementText = view.FindViewById<EditText>(Resource.Id.patientCommentText);
            PatientPTInfoCheckbox = view.FindViewById<CheckBox>(Resource.Id.Patient_PTInfoCheckbox);
            // The spinners start with no adapter. BindProviderTypeFilter and
            // BindAppointmentTypeFilter attach one once their lists arrive from the view model.
            ClinicalProviderFilterSpinner = view.FindViewById<Spinner>(Resource.Id.providerfilter_spinner);
            ClinicalAppointmentFilterSpinner = view.FindViewById<Spinner>(Resource.Id.clinical_apptype);
            

            // No data is bound at this point. Every view keeps its layout defaults until a
            // subscribed property changes after OnResume.
            return view;
        }
        /// <summary>
        /// Navigation is left to the view model. Any exception is passed to PostException, so a
        /// failure in the click handler does not propagate out of it.
        /// </summary>
        private void ViewDocumentofVideocall_Click(object sender, EventArgs e)
        {
            try
            {
                ViewModel.NavigateToDocumentUploadViewModel();

               
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Each token is disposed before it is replaced, so repeated resumes leave exactly one
        /// handler per property instead of stacking callbacks. Weak subscriptions mean this
        /// fragment does not keep the view model's event list holding a strong reference to it.
        /// Nothing here calls a Bind method directly; the screen fills only as the subscriptions
        /// report changes.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            try
            {

                _clinicalPatientDemographicsChanged?.Dispose();
                // The property expression names which view model property to watch. The lambda
                // ignores its arguments and rebinds from the view model's current value.
                _clinicalPatientDemographicsChanged = ViewModel.WeakSubscribe(() => ViewModel.PatientClinicalDemographics, (sender, eventArgs) =>
                {
                    BindPatientDemographicsList();
                });

                _clinicalAssesmentsChanged?.Dispose();
                // Rebuilds the body-part adapter whenever ClinicalAssesmentsDetailList is
                // assigned.
                _clinicalAssesmentsChanged = ViewModel.WeakSubscribe(() => ViewModel.ClinicalAssesmentsDetailList, (sender, eventArgs) =>
                {
                    BindClinicalBodyPartList();
                });

                _futureAppointmentChanged?.Dispose();
                // Fires both for the initial load and for each filter change, because the spinner
                // handlers reload the upcoming list through the view model.
                _futureAppointmentChanged = ViewModel.WeakSubscribe(() => ViewModel.ClinicalUpcomingAppointmentList, (sender, eventArgs) =>
                {
                    BindFutureAppointmentList();
                });

                _pastAppointmentChanged?.Dispose();
                // The same reload path as the upcoming list. The spinner handlers always request
                // past appointments right after upcoming ones.
                _pastAppointmentChanged = ViewModel.WeakSubscribe(() => ViewModel.ClinicalPastAppointmentList, (sender, eventArgs) =>
                {
                    BindPastAppointmentList();
                });

                _AppointmentCountChanged?.Dispose();
                // Drives the completed/total count list.
                _AppointmentCountChanged = ViewModel.WeakSubscribe(() => ViewModel.ClinicalAppointmentCounts, (sender, eventArgs) =>
                {
                    BindAppointmenCountList();
                });
                _clinicalMedicationsChanged?.Dispose();
                // A single view model object carries allergy, medication, case memo and external
                // PT text, so one subscription refreshes all four controls.
                _clinicalMedicationsChanged = ViewModel.WeakSubscribe(() => ViewModel.ClinicalAllergyMedicationCaseMemo, (sender, eventArgs) =>
                {
                    BindMedications();
                });

                _clinicalAppointmentTypeChanged?.Dispose();
                // The filter spinners are rebuilt only when their source lists change, not when
                // the user picks an entry.
                _clinicalAppointmentTypeChanged = ViewModel.WeakSubscribe(() => ViewModel.AppointmentTypeList, (sender, eventArgs) =>
                {
                    BindAppointmentTypeFilter();
                });
                _clinicalProviderTypeChanged?.Dispose();
                // Rebuilds the provider spinner when ProvidersTypeList changes.
                _clinicalProviderTypeChanged = ViewModel.WeakSubscribe(() => ViewModel.ProvidersTypeList, (sender, eventArgs) =>
                {
                    BindProviderTypeFilter();
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        #region bind filter lists
        /// <summary>
        /// Builds the provider spinner from ProviderList display names, with "Select" placeholder
        /// inserted first. For example, providers [A, B] become spinner items ["Select", "A", "B"].
        /// When the list is null or empty nothing changes, and the spinner keeps whatever adapter
        /// it already had.
        /// </summary>
        private void BindProviderTypeFilter()
        {
            try
            {
                if (ViewModel?.ProvidersTypeList != null && ViewModel?.ProvidersTypeList?.ProviderList != null && ViewModel?.ProvidersTypeList?.ProviderList?.Count > 0)
                {


                    // Cannot be null here, because the guard above requires a non-null list with
                    // at least one entry.
                    var typearry = (ViewModel?.ProvidersTypeList?.ProviderList?.Select(a => a.Displayname))?.ToList();
                    typearry.Insert(0, "Select");

                    // A new ArrayAdapter replaces the previous one on each call, so the spinner
                    // always reflects the latest list.
                    var typeadapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleSpinnerItem, typearry);
                    typeadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    ClinicalProviderFilterSpinner.Adapter = typeadapter;

                    // Removing the handler before adding it keeps exactly one subscription even
                    // when this method runs several times. "-=" does nothing if the handler was
                    // not yet attached.
                    ClinicalProviderFilterSpinner.ItemSelected -= ClinicalProviderFilterSpinner_ItemSelected;
                    ClinicalProviderFilterSpinner.ItemSelected += ClinicalProviderFilterSpinner_ItemSelected;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Maps the chosen spinner position back to ProviderList by subtracting one for the
        /// placeholder. For example, with items ["Select", "A", "B"], choosing "B" at position 2
        /// reads ProviderList[1]. Choosing the placeholder clears ProviderId instead. Either way,
        /// both appointment lists are reloaded with the updated filter.
        /// </summary>
        private void ClinicalProviderFilterSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                var spinner = sender as Spinner;
                // The placeholder is recognised by its text, so this literal must match the one
                // inserted in BindProviderTypeFilter.
                var item = spinner.SelectedItem.ToString();
                var selectedindex = spinner.SelectedItemPosition;
                if (item != "Select")
                {
                    // The index reads the current ProviderList, so it relies on the spinner
                    // adapter having been built from that same list.
                    ViewModel.ProviderId = ViewModel.ProvidersTypeList.ProviderList[selectedindex - 1].MemberId;
                    // The loads run on a thread-pool thread, upcoming first and then past. Their
                    // results reach the screen through the weak subscriptions. Exceptions thrown
                    // by the loads surface in the returned task, which is not awaited here, so
                    // they never reach the catch below.
                    Task.Run(async () =>
                    {
                        await ViewModel.GetClinicalUpcomingApoointmentDetails();
                        await ViewModel.GetClinicalPastApoointmentDetails();
                    });

                }

                else
                {
                    // Keeps the spinner on the placeholder. Setting the position it already shows
                    // does not change the selection.
                    ClinicalProviderFilterSpinner.SetSelection(0);
                    // A null ProviderId means the reloads are no longer limited to one provider by
                    // this filter.
                    ViewModel.ProviderId = null;
                    Task.Run(async () =>
                    {
                        await ViewModel.GetClinicalUpcomingApoointmentDetails();
                        await ViewModel.GetClinicalPastApoointmentDetails();
                    });

                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Same pattern as the provider filter, using the Name of each appointment type. The
        /// placeholder again sits at position 0, and an empty or null list leaves the spinner as it
        /// was.
        /// </summary>
        private void BindAppointmentTypeFilter()
        {
            try
            {
                if (ViewModel?.AppointmentTypeList != null && ViewModel?.AppointmentTypeList?.AppointmentTypeList != null && ViewModel?.AppointmentTypeList?.AppointmentTypeList?.Count > 0)
                {


                    // Non-null here because of the guard above.
                    var typearry = (ViewModel?.AppointmentTypeList?.AppointmentTypeList?.Select(a => a.Name))?.ToList();
                    typearry.Insert(0, "Select");

                    var typeadapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleSpinnerItem, typearry);
                    typeadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    ClinicalAppointmentFilterSpinner.Adapter = typeadapter;

                    // Detach then attach, so rebinding never doubles the handler.
                    ClinicalAppointmentFilterSpinner.ItemSelected -= ClinicalAppointmentFilterSpinner_ItemSelected;
                    ClinicalAppointmentFilterSpinner.ItemSelected += ClinicalAppointmentFilterSpinner_ItemSelected;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Appointment-type twin of the provider handler. Position minus one indexes
        /// AppointmentTypeList, and the placeholder sets AppointmentTypeId to null. Both
        /// appointment lists are then reloaded, so the provider and type filters combine through
        /// whatever values the view model holds at reload time.
        /// </summary>
        private void ClinicalAppointmentFilterSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                var spinner = sender as Spinner;
                var item = spinner.SelectedItem.ToString();
                var selectedindex = spinner.SelectedItemPosition;
                if (item != "Select")
                {
                    // With items ["Select", "X", "Y"], position 1 selects AppointmentTypeList[0],
                    // which is "X".
                    ViewModel.AppointmentTypeId = ViewModel.AppointmentTypeList.AppointmentTypeList[selectedindex - 1].Id;
                    Task.Run(async () =>
                    {
                        // Reloads run off the UI thread, and their results return via the
                        // ClinicalUpcomingAppointmentList and ClinicalPastAppointmentList
                        // subscriptions.
                        await ViewModel.GetClinicalUpcomingApoointmentDetails();
                        await ViewModel.GetClinicalPastApoointmentDetails();
                    });

                }

                else
                {
                    // Clearing the id before the reload means the next fetch drops the
                    // appointment-type filter.
                    ViewModel.AppointmentTypeId = null;
                    ClinicalAppointmentFilterSpinner.SetSelection(0);
                    Task.Run(async () =>
                    {
                        await ViewModel.GetClinicalUpcomingApoointmentDetails();
                        await ViewModel.GetClinicalPastApoointmentDetails();
                    });

                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        #endregion
        /// <summary>
        /// Copies the allergy, medication and case memo texts into their EditTexts, substituting a
        /// fixed sentence when a value is null or empty. If the whole memo object is null, the
        /// controls keep their previous text and the checkbox stays as it was.
        /// </summary>
        private void BindMedications()
        {
            try
            {
                if (ViewModel.ClinicalAllergyMedicationCaseMemo != null)
                {
                    if (string.IsNullOrEmpty(ViewModel.ClinicalAllergyMedicationCaseMemo.Allergy))
                    {
                        // Placeholder wording shown when Allergy is null or empty.
                        PatientAllergiesText.Text = "No allergies available";
                    }
                    else
                    {
                        PatientAllergiesText.Text = ViewModel.ClinicalAllergyMedicationCaseMemo.Allergy;
                    }
                    if (string.IsNullOrEmpty(ViewModel.ClinicalAllergyMedicationCaseMemo.Medication))
                    {
                        PatientMedicationText.Text = "No Medications available";
                    }
                    else
                    {
                        PatientMedicationText.Text = ViewModel.ClinicalAllergyMedicationCaseMemo.Medication;
                    }
                    if (string.IsNullOrEmpty(ViewModel.ClinicalAllergyMedicationCaseMemo.CaseMemo))
                    {
                        PatientCaseManagementText.Text = "No comments available";
                    }
                    else
                    {
                        PatientCaseManagementText.Text = ViewModel.ClinicalAllergyMedicationCaseMemo.CaseMemo;
                    }
                    // The checkbox becomes visible only once a memo object has arrived.
                    PatientPTInfoCheckbox.Visibility = ViewStates.Visible;
                    // An empty external PT text leaves the box unchecked with a generic label. A
                    // non-empty text checks the box and uses that text itself as the label.
                    if (string.IsNullOrEmpty(ViewModel.ClinicalAllergyMedicationCaseMemo.ExternallyPtOfficeNameAndAddress))
                    {
                        PatientPTInfoCheckbox.Checked = false;
                        PatientPTInfoCheckbox.Text = "PT done Externally";
                    }
                    else
                    {
                        PatientPTInfoCheckbox.Checked = true;
                        PatientPTInfoCheckbox.Text = ViewModel.ClinicalAllergyMedicationCaseMemo.ExternallyPtOfficeNameAndAddress;
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }
        /// <summary>
        /// Fills the six header text views from PatientClinicalDemographics. Name, sex, case id,
        /// case type, injury and dates fall back to "-NA-", while work status, episode status,
        /// compliance and referral source fall back to "N/A". Unlike the other Bind methods, this
        /// one has no try/catch, so an exception here leaves it through the subscription callback.
        /// </summary>
        private void BindPatientDemographicsList()
        {
            if (ViewModel.PatientClinicalDemographics != null)
            {
                // Joins name, sex and date of birth as "name / sex / date". For example, an empty
                // name with sex "F" and no DOB gives "-NA- / F / -NA-". Dates use the MM/dd/yyyy
                // pattern.
                PatientNameGenderDobText.Text = (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.PatientName) ? "-NA-" : ViewModel.PatientClinicalDemographics.PatientName) + " / " + (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.Sex) ? "-NA-" : ViewModel.PatientClinicalDemographics.Sex) + " / " + (ViewModel.PatientClinicalDemographics.DOB == null ? "-NA-" : ViewModel.PatientClinicalDemographics.DOB?.ToString("MM/dd/yyyy"));

                // Four parts joined with " / ": LynxId, CASETYPE, InjuryType and DOA. Each part
                // falls back to "-NA-" on its own, so one missing value does not hide the others.
                PatientCasetypeInjuryDoaText.Text = (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.LynxId) ? "-NA-" : ViewModel.PatientClinicalDemographics.LynxId) + " / " + (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.CASETYPE) ? "-NA-" : ViewModel.PatientClinicalDemographics.CASETYPE) + " / " + (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.InjuryType) ? "-NA-" : ViewModel.PatientClinicalDemographics.InjuryType) + " / " + (ViewModel.PatientClinicalDemographics.DOA == null ? "-NA-" : ViewModel.PatientClinicalDemographics.DOA?.ToString("MM/dd/yyyy"));

                // ActiveSinceDays is always shown as a number. For example, 12 with an empty
                // WorkStatus gives "12 Days(s) /N/A".
                PatientActivesinceWorkstatusText.Text = ViewModel.PatientClinicalDemographics.ActiveSinceDays.ToString() + " Days(s) /" + (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.WorkStatus) ? "N/A" : ViewModel.PatientClinicalDemographics.WorkStatus);

                PatientEpisodeStatusText.Text = (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.EpisodeStatus) ? "N/A" : ViewModel.PatientClinicalDemographics.EpisodeStatus);

                // "N/A" appears only when Compliance.ToString() returns null or empty text.
                // Otherwise a percent sign is appended, so 85 becomes "85%".
                PatientComplianceText.Text = string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.Compliance.ToString()) ? "N/A" : ViewModel.PatientClinicalDemographics.Compliance.ToString() + "%";

                PatientReferralSourceText.Text = (string.IsNullOrEmpty(ViewModel.PatientClinicalDemographics.RefsourceMemberName) ? "N/A" : ViewModel.PatientClinicalDemographics.RefsourceMemberName);
            }
        }

        /// <summary>
        /// Chooses between the body-part list and its "not found" text. If
        /// ClinicalAssesmentsDetailList itself is null, reading its details throws; the exception
        /// goes to PostException and both views keep their previous visibility.
        /// </summary>
        private void BindClinicalBodyPartList()
        {
            try
            {
                if(ViewModel.ClinicalAssesmentsDetailList.ClinicalAssesmentsDetails != null && ViewModel.ClinicalAssesmentsDetailList.ClinicalAssesmentsDetails.Count > 0)
                {
                    ClinicalBodypartNotFoundText.Visibility = ViewStates.Gone;
                    ClinicalBodyPartListRecyclerView.Visibility = ViewStates.Visible;

                    // A fresh adapter is built each time, and it captures the list present now. A
                    // later replacement of the list reaches the screen only through another call
                    // to this method.
                    _clinicalBodypartListCustomAdapter = new ClinicalBodypartListCustomAdapter(Context, this);
                    ClinicalBodyPartListRecyclerView.SetAdapter(_clinicalBodypartListCustomAdapter);
                }
                else
                {
                    ClinicalBodypartNotFoundText.Visibility = ViewStates.Visible;
                    ClinicalBodyPartListRecyclerView.Visibility = ViewStates.Gone;
                }
            }

            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Adapter over the assessment list read from the fragment's view model at construction.
        /// ItemCount and binding use that captured reference, so they see in-place changes to that
        /// same list object but never a newly assigned one.
        /// </summary>
        public class ClinicalBodypartListCustomAdapter : RecyclerView.Adapter
        {
            Context _context;
            ClinicalPatientDemographicsViewModel _clinicalPatientDemographicsViewModel;
            VideoCallPatientInfoDialogFragement _videoCallPatientInfoDialogFragement;
            List<ClinicalAssesmentsDetail> _clinicalAssesmentsDetails;
            public ClinicalBodypartListCustomAdapter(Context context, VideoCallPatientInfoDialogFragement videoCallPatientInfoDialogFragement)
            {
                _context = context;
                _videoCallPatientInfoDialogFragement = videoCallPatientInfoDialogFragement;
                _clinicalPatientDemographicsViewModel = _videoCallPatientInfoDialogFragement.ViewModel;
                // The caller has already checked this list for null and emptiness before
                // constructing the adapter.
                _clinicalAssesmentsDetails = _clinicalPatientDemographicsViewModel.ClinicalAssesmentsDetailList.ClinicalAssesmentsDetails;
            }

            public override int ItemCount
            {
                // Reads the captured list, so the row count follows that list object.
                get { return _clinicalAssesmentsDetails.Count; }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // attachToRoot is false because RecyclerView adds the row view itself.
                return new ClinicalBodypartListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.patientinfo_listitem, parent, false));
            }

            /// <summary>
            /// Each field falls back to "N/A" when its source is null or empty. Any exception in a
            /// row goes to PostException, and that row keeps whatever text its recycled holder last
            /// showed.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    var clinicalBodypartListViewHolder = holder as ClinicalBodypartListViewHolder;
                    (holder as ClinicalBodypartListViewHolder).Bodypart.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].BodyPart + _clinicalAssesmentsDetails[position].BodyPartSide) ? "N/A" : _clinicalAssesmentsDetails[position].BodyPart + " " + _clinicalAssesmentsDetails[position].BodyPartSide;
                    // Status text is "status ( date )", with the date falling back to "-NA-". For
                    // example, "Improving" with no StatusDate gives "Improving ( -NA- )". An empty
                    // status yields plain "N/A" and ignores the date.
                    clinicalBodypartListViewHolder.BodypartStatus.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].BodyPartStatus) ? "N/A" : _clinicalAssesmentsDetails[position].BodyPartStatus + " ( " + (_clinicalAssesmentsDetails[position].StatusDate == null ? "-NA-" : _clinicalAssesmentsDetails[position].StatusDate?.ToString("MM/dd/yyyy")) + " )";
                    clinicalBodypartListViewHolder.Provider.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].ProviderName) ? "N/A" : _clinicalAssesmentsDetails[position].ProviderName;
                    clinicalBodypartListViewHolder.Dx.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].ProblemCodes) ? "N/A" : _clinicalAssesmentsDetails[position].ProblemCodes;
                    clinicalBodypartListViewHolder.Diagnosis.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].Diagtesttype) ? "N/A" : _clinicalAssesmentsDetails[position].Diagtesttype;
                    // DaysSinceReported is converted to text before the emptiness check. 7 becomes
                    // "7 Day(s)", and "N/A" appears only when that conversion gives empty text.
                    clinicalBodypartListViewHolder.Activetatus.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].DaysSinceReported.ToString()) ? "N/A" : _clinicalAssesmentsDetails[position].DaysSinceReported + " Day(s)";
                    clinicalBodypartListViewHolder.TxLevel.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].TreatmentLevel) ? "N/A" : _clinicalAssesmentsDetails[position].TreatmentLevel;
                    clinicalBodypartListViewHolder.Progress.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].Progress) ? "N/A" : _clinicalAssesmentsDetails[position].Progress;
                    clinicalBodypartListViewHolder.LastApp.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].LastAppt) ? "N/A" : _clinicalAssesmentsDetails[position].LastAppt;
                    clinicalBodypartListViewHolder.NextApp.Text = string.IsNullOrEmpty(_clinicalAssesmentsDetails[position].NextAppt) ? "N/A" : _clinicalAssesmentsDetails[position].NextAppt;
                }
                catch (Exception ex)
                {
                    _clinicalPatientDemographicsViewModel.PostException(ex);
                }
            }
        }

        /// <summary>
        /// Looks up the ten text views once per inflated row, so binding a recycled row needs no
        /// further view lookups.
        /// </summary>
        class ClinicalBodypartListViewHolder : RecyclerView.ViewHolder
        {
            public TextView Bodypart { get; private set; }
            public TextView BodypartStatus { get; private set; }
            public TextView Provider { get; private set; }
            public TextView Dx { get; private set; }
            public TextView Diagnosis { get; private set; }
            public TextView Activetatus { get; private set; }
            public TextView TxLevel { get; private set; }
            public TextView Progress { get; private set; }
            public TextView LastApp { get; private set; }
            public TextView NextApp { get; private set; }

            public ClinicalBodypartListViewHolder(View itemView) : base(itemView)
            {
                Bodypart = itemView.FindViewById<TextView>(Resource.Id.patient_bodypartText);
                BodypartStatus = itemView.FindViewById<TextView>(Resource.Id.patient_bodypartstatusText);
                Provider = itemView.FindViewById<TextView>(Resource.Id.patient_providerText);
                Dx = itemView.FindViewById<TextView>(Resource.Id.patient_dxText);
                Diagnosis = itemView.FindViewById<TextView>(Resource.Id.patient_diagnosisText);
                Activetatus = itemView.FindViewById<TextView>(Resource.Id.patient_activestatusText);
                TxLevel = itemView.FindViewById<TextView>(Resource.Id.patient_txlevelText);
                Progress = itemView.FindViewById<TextView>(Resource.Id.patient_progressText);
                LastApp = itemView.FindViewById<TextView>(Resource.Id.patient_lastappText);
                NextApp = itemView.FindViewById<TextView>(Resource.Id.patient_nextappText);
            }
        }

        /// <summary>
        /// Shows the upcoming-appointment list or its "not found" text. A null
        /// ClinicalUpcomingAppointmentList throws, which is reported through PostException without
        /// changing visibility.
        /// </summary>
        private void BindFutureAppointmentList()
        {
            try
            {
                if(ViewModel.ClinicalUpcomingAppointmentList.ClinicalAppointments != null && ViewModel.ClinicalUpcomingAppointmentList.ClinicalAppointments.Count > 0)
                {
                    FutureAppointmentsNotFoundText.Visibility = ViewStates.Gone;
                    FutureAppointmentsListRecyclerView.Visibility = ViewStates.Visible;
                    
                    // A new adapter per change, bound to the list the view model holds now.
                    _futureAppointmentsListCustomAdapter = new FutureAppointmentsListCustomAdapter(Context , this);
                    FutureAppointmentsListRecyclerView.SetAdapter(_futureAppointmentsListCustomAdapter);
                }
                else
                {
                    FutureAppointmentsNotFoundText.Visibility = ViewStates.Visible;
                    FutureAppointmentsListRecyclerView.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Adapter over upcoming appointments, captured from the view model when constructed. Rows
        /// use the postappts_listitem layout and show only text, with no click handlers.
        /// </summary>
        public class FutureAppointmentsListCustomAdapter : RecyclerView.Adapter
        {
            Context _context;
            ClinicalPatientDemographicsViewModel _clinicalPatientDemographicsViewModel;
            VideoCallPatientInfoDialogFragement _videoCallPatientInfoDialogFragement;
            List<ClinicalAppointment> _clinicalfutureAppointments;
            public FutureAppointmentsListCustomAdapter(Context context, VideoCallPatientInfoDialogFragement videoCallPatientInfoDialogFragement)
            {
                _context = context;
                _videoCallPatientInfoDialogFragement = videoCallPatientInfoDialogFragement;
                _clinicalPatientDemographicsViewModel = _videoCallPatientInfoDialogFragement.ViewModel;
                // The list reference is taken once. A reload that assigns a new list is shown only
                // after BindFutureAppointmentList builds another adapter.
                _clinicalfutureAppointments = _clinicalPatientDemographicsViewModel.ClinicalUpcomingAppointmentList.ClinicalAppointments;
            }

            public override int ItemCount
            {
                get { return _clinicalfutureAppointments.Count; }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new FutureAppointmentsListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.postappts_listitem, parent, false));
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    var futureAppointmentsListViewHolder = holder as FutureAppointmentsListViewHolder;
                    TextView DOSTextview = (holder as FutureAppointmentsListViewHolder).DOS;
                    // ApoointmentDate is nullable, and a nullable with no value converts to empty
                    // text, which selects "N/A". Otherwise the date is shown in MM/dd/yyyy form.
                    DOSTextview.Text = (string.IsNullOrEmpty(_clinicalfutureAppointments[position].ApoointmentDate.ToString()) ? "N/A" : _clinicalfutureAppointments[position].ApoointmentDate?.ToString("MM/dd/yyyy"));
                    futureAppointmentsListViewHolder.AppointmentType.Text = string.IsNullOrEmpty(_clinicalfutureAppointments[position].AppointmentTypeName) ? "N/A" : _clinicalfutureAppointments[position].AppointmentTypeName;
                    // The "Provider :" prefix stays even when the name falls back to "N/A".
                    futureAppointmentsListViewHolder.Provider.Text = "Provider :" + (string.IsNullOrEmpty(_clinicalfutureAppointments[position].DisplayName) ? "N/A" : _clinicalfutureAppointments[position].DisplayName);
                    var practiceName = string.IsNullOrEmpty(_clinicalfutureAppointments[position].PracticeName) ? "N/A" : _clinicalfutureAppointments[position].PracticeName;
                    var practiceLocationName = string.IsNullOrEmpty(_clinicalfutureAppointments[position].LocationName) ? "N/A" : _clinicalfutureAppointments[position].LocationName;
                    // Practice and location fall back separately. An empty practice with location
                    // "Main" shows "N/A / Main".
                    futureAppointmentsListViewHolder.PracticeLocation.Text  = practiceName + " / " + practiceLocationName;
                    var posPname = string.IsNullOrEmpty(_clinicalfutureAppointments[position].PosPname) ? "N/A" : _clinicalfutureAppointments[position].PosPname;
                    var posLname = string.IsNullOrEmpty(_clinicalfutureAppointments[position].PosLname) ? "N/A" : _clinicalfutureAppointments[position].PosLname;
                    // Same two-part pattern for the POS practice and location names.
                    futureAppointmentsListViewHolder.POSPracticeLocation.Text = posPname + " / " + posLname;
                    futureAppointmentsListViewHolder.AppointmentStatus.Text = string.IsNullOrEmpty(_clinicalfutureAppointments[position].Status) ? "N/A" : _clinicalfutureAppointments[position].Status;
                    futureAppointmentsListViewHolder.VerificationStatus.Text = "Verification Status :" + (string.IsNullOrEmpty(_clinicalfutureAppointments[position].VerificationStatus) ? "N/A" : _clinicalfutureAppointments[position].VerificationStatus);
                    futureAppointmentsListViewHolder.AuthorizationStatus.Text = "Authorization Status :" + (string.IsNullOrEmpty(_clinicalfutureAppointments[position].AuthorisationStatus) ? "N/A" : _clinicalfutureAppointments[position].AuthorisationStatus);
                }
                catch (Exception ex)
                {
                    _clinicalPatientDemographicsViewModel.PostException(ex);
                }
            }
        }

        /// <summary>
        /// Holds the eight text views of one upcoming-appointment row, looked up once per
        /// inflation.
        /// </summary>
        class FutureAppointmentsListViewHolder : RecyclerView.ViewHolder
        {
            public TextView DOS { get; private set; }
            public TextView AppointmentType { get; private set; }
            public TextView Provider { get; private set; }
            public TextView PracticeLocation { get; private set; }
            public TextView POSPracticeLocation { get; private set; }
            public TextView AppointmentStatus { get; private set; }
            public TextView VerificationStatus { get; private set; }
            public TextView AuthorizationStatus { get; private set; }

            public FutureAppointmentsListViewHolder(View itemView) : base(itemView)
            {
                DOS = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_DOS);
                AppointmentType = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_provider);
                Provider = itemView.FindViewById<TextView>(Resource.Id.patient_providerText);
                PracticeLocation = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_Plocation);
                POSPracticeLocation = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_POSPlocation);
                AppointmentStatus = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_status);
                VerificationStatus = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_VerificationStatus);
                AuthorizationStatus = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_AuthorisationStatus);
            }
        }


        /// <summary>
        /// Past-appointment counterpart of BindFutureAppointmentList, with the same visibility
        /// rules and the same exception path when ClinicalPastAppointmentList is null.
        /// </summary>
        private void BindPastAppointmentList()
        {
            try
            {
                if (ViewModel.ClinicalPastAppointmentList.ClinicalAppointments != null && ViewModel.ClinicalPastAppointmentList.ClinicalAppointments.Count > 0)
                {
                    PastAppointmentsNotFoundText.Visibility = ViewStates.Gone;
                    PastAppointmentsListRecyclerView.Visibility = ViewStates.Visible;

                    // Replaces the adapter, which also drops any click delegates held by holders
                    // bound through the old one.
                    _pastAppointmentsListCustomAdapter = new PastAppointmentsListCustomAdapter(Context , this);
                    PastAppointmentsListRecyclerView.SetAdapter(_pastAppointmentsListCustomAdapter);
                }
                else
                {
                    PastAppointmentsNotFoundText.Visibility = ViewStates.Visible;
                    PastAppointmentsListRecyclerView.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Adapter over past appointments. Rows additionally carry an assessment report image and a
        /// report button. Both open documents through the host activity and the shared
        /// Common.IsPdfDocumentLoaded flag.
        /// </summary>
        public class PastAppointmentsListCustomAdapter : RecyclerView.Adapter
        {
            Context _context;
            ClinicalPatientDemographicsViewModel _clinicalPatientDemographicsViewModel;
            VideoCallPatientInfoDialogFragement _videoCallPatientInfoDialogFragement;
            List<ClinicalAppointment> _clinicalPastAppointments;
            public PastAppointmentsListCustomAdapter(Context context, VideoCallPatientInfoDialogFragement videoCallPatientInfoDialogFragement)
            {
                _context = context;
                _videoCallPatientInfoDialogFragement = videoCallPatientInfoDialogFragement;
                _clinicalPatientDemographicsViewModel = _videoCallPatientInfoDialogFragement.ViewModel;
                // Captured once, exactly as in the upcoming-appointment adapter.
                _clinicalPastAppointments = _clinicalPatientDemographicsViewModel.ClinicalPastAppointmentList.ClinicalAppointments;
            }

            public override int ItemCount
            {
                get { return _clinicalPastAppointments.Count; }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new PastAppointmentsListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.previousappts_listitem, parent, false));
            }

            /// <summary>
            /// Rows are recycled, so every branch below must set each view's visibility, text and
            /// click handler explicitly. Otherwise a holder would keep the state of the appointment
            /// it showed before.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    var pastAppointmentsListViewHolder = holder as PastAppointmentsListViewHolder;
                    TextView DOSTextview = (holder as PastAppointmentsListViewHolder).DOS;
                    // A nullable date with no value converts to empty text, which selects "N/A".
                    DOSTextview.Text = (string.IsNullOrEmpty(_clinicalPastAppointments[position].ApoointmentDate.ToString()) ? "N/A" : _clinicalPastAppointments[position].ApoointmentDate?.ToString("MM/dd/yyyy"));
                    pastAppointmentsListViewHolder.AppointmentType.Text = string.IsNullOrEmpty(_clinicalPastAppointments[position].AppointmentTypeName) ? "N/A" : _clinicalPastAppointments[position].AppointmentTypeName;
                    pastAppointmentsListViewHolder.Provider.Text = "Provider :" + (string.IsNullOrEmpty(_clinicalPastAppointments[position].DisplayName) ? "N/A" : _clinicalPastAppointments[position].DisplayName);
                    var practiceName = string.IsNullOrEmpty(_clinicalPastAppointments[position].PracticeName) ? "N/A" : _clinicalPastAppointments[position].PracticeName;
                    var practiceLocationName = string.IsNullOrEmpty(_clinicalPastAppointments[position].LocationName) ? "N/A" : _clinicalPastAppointments[position].LocationName;
                    pastAppointmentsListViewHolder.PracticeLocation.Text = practiceName + " / " + practiceLocationName;
                    var posPname = string.IsNullOrEmpty(_clinicalPastAppointments[position].PosPname) ? "N/A" : _clinicalPastAppointments[position].PosPname;
                    var posLname = string.IsNullOrEmpty(_clinicalPastAppointments[position].PosLname) ? "N/A" : _clinicalPastAppointments[position].PosLname;
                    pastAppointmentsListViewHolder.POSPracticeLocation.Text = posPname + " / " + posLname;
                    pastAppointmentsListViewHolder.AppointmentStatus.Text = string.IsNullOrEmpty(_clinicalPastAppointments[position].Status) ? "N/A" : _clinicalPastAppointments[position].Status;
                    pastAppointmentsListViewHolder.VerificationStatus.Text = "Verification Status :" + (string.IsNullOrEmpty(_clinicalPastAppointments[position].VerificationStatus) ? "N/A" : _clinicalPastAppointments[position].VerificationStatus);
                    pastAppointmentsListViewHolder.AuthorizationStatus.Text = "Authorization Status :" + (string.IsNullOrEmpty(_clinicalPastAppointments[position].AuthorisationStatus) ? "N/A" : _clinicalPastAppointments[position].AuthorisationStatus);

                    // Without an EpisodeTreatmentId there is no assessment to open. The image and
                    // its label are hidden, and a plain status line reading "Assessments Status :
                    // N/A" is shown instead.
                    if (_clinicalPastAppointments[position].EpisodeTreatmentId == null)
                    {
                        pastAppointmentsListViewHolder.AssessmentReportBtn.Visibility = ViewStates.Gone;
                        pastAppointmentsListViewHolder.AssesmentStatusReportText.Visibility = ViewStates.Gone;
                        pastAppointmentsListViewHolder.AssessmentsStatus.Visibility = ViewStates.Visible;
                        pastAppointmentsListViewHolder.AssessmentsStatus.Text = "Assessments Status : N/A";
                    }
                    else
                    {
                        pastAppointmentsListViewHolder.AssessmentReportBtn.Visibility = ViewStates.Visible;
                        pastAppointmentsListViewHolder.AssesmentStatusReportText.Visibility = ViewStates.Visible;
                        pastAppointmentsListViewHolder.AssessmentsStatus.Visibility = ViewStates.Gone;
                        // The previous delegate is kept on the holder so it can be detached here.
                        // Without this, a recycled row would fire one handler for every
                        // appointment it had ever shown.
                        if (pastAppointmentsListViewHolder.AssessmentReportClick != null)
                            pastAppointmentsListViewHolder.AssessmentReportBtn.Click -= pastAppointmentsListViewHolder.AssessmentReportClick;
                        // The lambda captures position and reads the list when the click happens,
                        // so it passes the EpisodeTreatmentEncryptedId of whatever entry is at
                        // that index at that moment.
                        pastAppointmentsListViewHolder.AssessmentReportClick = (objSender, eArgs) => PastAppointmentAssessmentReportBtn_Click(objSender, eArgs, _clinicalPastAppointments[position].EpisodeTreatmentEncryptedId);
                        pastAppointmentsListViewHolder.AssessmentReportBtn.Click += pastAppointmentsListViewHolder.AssessmentReportClick;
                    }

                    //Appointment Report
                    pastAppointmentsListViewHolder.BillingStatus.Text = "Billing Status :" + (string.IsNullOrEmpty(_clinicalPastAppointments[position].BillingStatus) ? "N/A" : _clinicalPastAppointments[position].BillingStatus);
                    // When a report exists, the button gets back the text, colours and background
                    // recorded in the holder constructor. This undoes the "Report - N/A" styling a
                    // recycled holder may carry.
                    if (_clinicalPastAppointments[position].IsReportAvailable)
                    {
                        pastAppointmentsListViewHolder.Report.Text = pastAppointmentsListViewHolder.ReportDefaultText;
                        pastAppointmentsListViewHolder.Report.SetTextColor(pastAppointmentsListViewHolder.ReportDefaultTextColors);
                        pastAppointmentsListViewHolder.Report.Background = pastAppointmentsListViewHolder.ReportDefaultBackground;
                        if (pastAppointmentsListViewHolder.ReportClick != null)
                            pastAppointmentsListViewHolder.Report.Click -= pastAppointmentsListViewHolder.ReportClick;
                        // Id, ReportTypeId and file name are read from the list at click time,
                        // using the position captured here.
                        pastAppointmentsListViewHolder.ReportClick = (objSender, eArgs) => PastAppointmentReport_Click(objSender, eArgs, _clinicalPastAppointments[position].Id, _clinicalPastAppointments[position].ReportTypeId, _clinicalPastAppointments[position].TranscriptionAttachmentFileName);
                        pastAppointmentsListViewHolder.Report.Click += pastAppointmentsListViewHolder.ReportClick;
                    }
                    else
                    {
                        // The handler is removed and the reference cleared, so an unavailable
                        // report row cannot open anything.
                        if (pastAppointmentsListViewHolder.ReportClick != null)
                            pastAppointmentsListViewHolder.Report.Click -= pastAppointmentsListViewHolder.ReportClick;
                        pastAppointmentsListViewHolder.ReportClick = null;
                        pastAppointmentsListViewHolder.Report.SetTextColor(Color.Black);
                        pastAppointmentsListViewHolder.Report.SetBackgroundColor(Color.Transparent);
                        pastAppointmentsListViewHolder.Report.Text = "Report - N/A";
                    }
                }
                catch (Exception ex)
                {
                    _clinicalPatientDemographicsViewModel.PostException(ex);
                }
            }

            /// <summary>
            /// Opens an assessment report for one episode. Common.IsPdfDocumentLoaded is set before
            /// the load starts, so further taps on any report in this screen do nothing while the
            /// flag is true. A failed load clears the flag and shows a toast. A successful one
            /// shows the assessment dialog and leaves the flag set; in this code only failure paths
            /// and OnDestroyView clear it.
            /// </summary>
            private void PastAppointmentAssessmentReportBtn_Click(object sender, EventArgs e, string EpisodeTreatmentEncryptedId)
            {
                try
                {
                    if (!Common.IsPdfDocumentLoaded)
                    {
                        Common.IsPdfDocumentLoaded = true;
                        Task.Run(async () => {
                            // The load runs on a thread-pool thread. Its result is a boolean, and
                            // the report text is read from the view model afterward.
                            var isSuccess = await _clinicalPatientDemographicsViewModel.LoadAssesmentDetails(EpisodeTreatmentEncryptedId);

                            // Fragment transactions and toasts must run on the UI thread, hence
                            // the hop back through the host activity.
                            _videoCallPatientInfoDialogFragement._thisActivity.RunOnUiThread(() =>
                        {
                            if (isSuccess)
                            {
                                var fragmentmanager = _videoCallPatientInfoDialogFragement._thisActivity.SupportFragmentManager;
                                // The dialog receives this fragment and the Assesmentstring the
                                // view model holds after the successful load.
                                var dialogFragmentOne = new VideoCallAssessmentReportDialogFragment(_videoCallPatientInfoDialogFragement, _clinicalPatientDemographicsViewModel.Assesmentstring);
                                dialogFragmentOne.Show(fragmentmanager, "videoCallAssessmentReportDialogFragment");
                            }
                            else
                            {
                                // Clearing the flag lets the user try again after a failure.
                                Common.IsPdfDocumentLoaded = false;
                                var toast = Toast.MakeText(_videoCallPatientInfoDialogFragement._thisActivity, "Report Not Available", ToastLength.Short);
                                toast.SetGravity(GravityFlags.Center, 0, 0);
                                toast.Show();
                            }
                        });
                        });

                    }
                }
                catch (Exception ex)
                {
                    _clinicalPatientDemographicsViewModel.PostException(ex);
                }
            }
            //Appointment Report
            private void PastAppointmentReport_Click(object sender, EventArgs e, int? AppointmentId, int? ReportTypeId, string FileName)
            {
                try
                {
                    if (!Common.IsPdfDocumentLoaded)
                    {
                        Common.IsPdfDocumentLoaded = true;
                        Task.Run(async () => {
                            // Runs off the UI thread. The returned object carries a Header with a
                            // StatusCode, a Name and a Content.
                            var fileInfo = await _clinicalPatientDemographicsViewModel.GetClinicalAppointmentReport(AppointmentId.Value, ReportTypeId, FileName);

                            _videoCallPatientInfoDialogFragement._thisActivity.RunOnUiThread(() =>
                            {
                                if (fileInfo != null)
                                {
                                    if (fileInfo.Header != null)
                                    {
                                        // The PDF dialog is shown only when all three conditions
                                        // hold: status 200, a non-empty name and non-empty
                                        // content. Any other outcome, including a null result or a
                                        // null header, resets the flag and shows the same toast.
                                        if (fileInfo.Header.StatusCode.Equals(200) && !string.IsNullOrEmpty(fileInfo.Name) && !string.IsNullOrEmpty(fileInfo.Content))
                                        {
                                            var fragmentmanager = _videoCallPatientInfoDialogFragement._thisActivity.SupportFragmentManager;
                                            // The report name and content go straight to
                                            // PdfFragment, and the flag stays set.
                                            var dialogFragmentOne = new PdfFragment(fileInfo.Name, fileInfo.Content);
                                            dialogFragmentOne.Show(fragmentmanager, "Pdf_tag");
                                        }
                                        else
                                        {

                                            Common.IsPdfDocumentLoaded = false;
                                            var toast = Toast.MakeText(_videoCallPatientInfoDialogFragement._thisActivity, "Report Not Available", ToastLength.Short);
                                            toast.SetGravity(GravityFlags.Center, 0, 0);
                                            toast.Show();
                                        }
                                    }
                                    else
                                    {
                                        Common.IsPdfDocumentLoaded = false;
                                        var toast = Toast.MakeText(_videoCallPatientInfoDialogFragement._thisActivity, "Report Not Available", ToastLength.Short);
                                        toast.SetGravity(GravityFlags.Center, 0, 0);
                                        toast.Show();
                                    }
                                }
                                else
                                {
                                    Common.IsPdfDocumentLoaded = false;
                                    var toast = Toast.MakeText(_videoCallPatientInfoDialogFragement._thisActivity, "Report Not Available", ToastLength.Short);
                                    toast.SetGravity(GravityFlags.Center, 0, 0);
                                    toast.Show();
                                }
                            });
                        });

                    }
                }
                catch (Exception ex)
                {
                    _clinicalPatientDemographicsViewModel.PostException(ex);
                }
            }
        }

        /// <summary>
        /// Holds the views of one past-appointment row. It also keeps the click delegates and the
        /// report button's original appearance, so a recycled holder can undo the changes made when
        /// it showed a different appointment.
        /// </summary>
        class PastAppointmentsListViewHolder : RecyclerView.ViewHolder
        {
            public TextView DOS { get; private set; }
            public TextView AppointmentType { get; private set; }
            public TextView Provider { get; private set; }
            public TextView PracticeLocation { get; private set; }
            public TextView POSPracticeLocation { get; private set; }
            public TextView AppointmentStatus { get; private set; }
            public TextView VerificationStatus { get; private set; }
            public TextView AuthorizationStatus { get; private set; }
            public TextView AssessmentsStatus { get; private set; }
            public TextView BillingStatus { get; private set; }
            public Button Report { get; private set; }
            /// <summary>
            /// Publicly settable, unlike the other views, though this code only assigns it in the
            /// constructor.
            /// </summary>
            public ImageView AssessmentReportBtn { get; set; }
            public TextView AssesmentStatusReportText {get; private set; }
            /// <summary>
            /// Stored delegates let OnBindViewHolder detach exactly the handler it attached
            /// earlier. A null value means no handler is currently attached.
            /// </summary>
            public EventHandler AssessmentReportClick { get; set; }
            public EventHandler ReportClick { get; set; }
            public string ReportDefaultText { get; private set; }
            public Android.Content.Res.ColorStateList ReportDefaultTextColors { get; private set; }
            public Android.Graphics.Drawables.Drawable ReportDefaultBackground { get; private set; }

            public PastAppointmentsListViewHolder(View itemView) : base(itemView)
            {
                DOS = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_DOS);
                AppointmentType = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_provider);
                Provider = itemView.FindViewById<TextView>(Resource.Id.patient_providerText);
                PracticeLocation = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_Plocation);
                POSPracticeLocation = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_POSPlocation);
                AppointmentStatus = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_status);
                VerificationStatus = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_VerificationStatus);
                AuthorizationStatus = itemView.FindViewById<TextView>(Resource.Id.hz_mdo_lv_AuthorisationStatus);
                AssessmentsStatus = itemView.FindViewById<TextView>(Resource.Id.previousappts_assessmentstatus);
                BillingStatus = itemView.FindViewById<TextView>(Resource.Id.previousappts_billingstatus);
                Report = itemView.FindViewById <Button>(Resource.Id.hz_mdo_lv_report_button);
                // These values are recorded from the freshly inflated button before any binding
                // changes it. They are the reference for restoring the button when a report is
                // available.
                ReportDefaultText = Report.Text;
                ReportDefaultTextColors = Report.TextColors;
                ReportDefaultBackground = Report.Background;
                AssessmentReportBtn = itemView.FindViewById<ImageView>(Resource.Id.previousappts_assessmentReport);
                AssesmentStatusReportText= itemView.FindViewById<TextView>(Resource.Id.previousappts_assessmentstatusreport);
            }
        }

        /// <summary>
        /// Shows the appointment counts list or its "not found" text. The checks and the exception
        /// path match the other list binds.
        /// </summary>
        private void BindAppointmenCountList()
        {
            try
            {
                if (ViewModel.ClinicalAppointmentCounts.ClinicalAppointmentCounts != null && ViewModel.ClinicalAppointmentCounts.ClinicalAppointmentCounts.Count > 0)
                {
                    AppointmentsCountsNotFoundText.Visibility = ViewStates.Gone;
                    AppointmentsCountsListRecyclerView.Visibility = ViewStates.Visible;

                    // A new adapter per change, over the current ClinicalAppointmentCounts list.
                    _appointmentsCountsListCustomAdapter = new AppointmentsCountListCustomAdapter(Context, this);
                    AppointmentsCountsListRecyclerView.SetAdapter(_appointmentsCountsListCustomAdapter);
                }
                else
                {
                    AppointmentsCountsNotFoundText.Visibility = ViewStates.Visible;
                    AppointmentsCountsListRecyclerView.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Adapter over per-type appointment counts, captured from the view model at construction.
        /// Each row shows a type name and a completed/total pair.
        /// </summary>
        public class AppointmentsCountListCustomAdapter : RecyclerView.Adapter
        {
            Context _context;
            ClinicalPatientDemographicsViewModel _clinicalPatientDemographicsViewModel;
            VideoCallPatientInfoDialogFragement _videoCallPatientInfoDialogFragement;
            List<ClinicalAppointmentCount> _clinicalAppointmentsCounts;
            public AppointmentsCountListCustomAdapter(Context context, VideoCallPatientInfoDialogFragement videoCallPatientInfoDialogFragement)
            {
                _context = context;
                _videoCallPatientInfoDialogFragement = videoCallPatientInfoDialogFragement;
                _clinicalPatientDemographicsViewModel = _videoCallPatientInfoDialogFragement.ViewModel;
                _clinicalAppointmentsCounts = _clinicalPatientDemographicsViewModel.ClinicalAppointmentCounts.ClinicalAppointmentCounts;
            }

            public override int ItemCount
            {
                get { return _clinicalAppointmentsCounts.Count; }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new AppointmentsCountListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.appointment_count_listitem, parent, false));
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    var appointmentsCountListViewHolder = holder as AppointmentsCountListViewHolder;
                    // There is no "N/A" fallback here; a null AppointmentType leaves the text
                    // empty.
                    appointmentsCountListViewHolder.AppointmentName.Text = _clinicalAppointmentsCounts[position].AppointmentType;
                    // Completed count comes first, then the total, so 3 completed of 5 shows
                    // "3/5".
                    appointmentsCountListViewHolder.AppointmentCount.Text = _clinicalAppointmentsCounts[position].AppointmentCompletedCount.ToString() + "/" + _clinicalAppointmentsCounts[position].AppointmentCount.ToString();
                }
                catch (Exception ex)
                {
                    _clinicalPatientDemographicsViewModel.PostException(ex);
                }
            }
        }

        /// <summary>
        /// Holds the name and count views of one row.
        /// </summary>
        class AppointmentsCountListViewHolder : RecyclerView.ViewHolder
        {
            public TextView AppointmentName { get; private set; }
            public TextView AppointmentCount { get; private set; }

            public AppointmentsCountListViewHolder(View itemView) : base(itemView)
            {
                AppointmentName = itemView.FindViewById<TextView>(Resource.Id.appointment_type_name);
                AppointmentCount = itemView.FindViewById<TextView>(Resource.Id.appointment_type_count);
            }
        }
        /// <summary>
        /// Disposes every subscription, so no Bind method touches the destroyed views. It also
        /// clears Common.IsPdfDocumentLoaded, so a later view of this dialog is not blocked by a
        /// report load or dialog still marked in progress.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _clinicalAssesmentsChanged?.Dispose();
            _clinicalPatientDemographicsChanged?.Dispose();
            _futureAppointmentChanged?.Dispose();
            _pastAppointmentChanged?.Dispose();
            _clinicalMedicationsChanged?.Dispose();
            _AppointmentCountChanged?.Dispose();
            _clinicalAppointmentTypeChanged?.Dispose();

            _clinicalProviderTypeChanged?.Dispose();
            // The flag is shared through Common, so clearing it here affects every screen that
            // checks it.
            Common.IsPdfDocumentLoaded = false;
        }
    }
}
