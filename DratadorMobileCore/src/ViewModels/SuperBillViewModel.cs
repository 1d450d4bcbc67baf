/*
 * Drives a superbill screen for one appointment: it creates or reuses the server-side superbill
 * record, loads each section's data the first time that section is shown, keeps the user's picks
 * in bindable properties, and posts one section at a time back through ISuperbillService. Most
 * loads cache their result in a property and skip the fetch while it is non-null. Many loads first
 * merge the previous appointment's data with what this superbill has already saved. Diagnosis,
 * diagnostic tests, diagnosis-and-progress and the visit treatment summary all work on the same
 * ChiefComplaintBodyPart and Surgery objects, so marking an item in one section can show up in
 * another. LoadMasterData must finish before the section loads, because most of them only read
 * saved data once Parameter.SuperBillId has a value.
 */
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Holds all section state for one superbill screen; MvvmCross calls Prepare before the view
    /// appears, and ViewAppeared then starts the master-data load that sets the superbill id the
    /// other methods rely on.
    /// </summary>
    public class SuperBillViewModel : BaseViewModelT<SuperbillViewModelParams>, ISuperBillViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;

        private readonly IDialogService _dialogService;
        public readonly ISuperbillService _superbillService;
        public IDictationService _dictationService;
        private readonly IDictationRepository _dictationRepository;

        private bool _isExistingDiagnosticTestLoaded;
        private bool _isCurrentDiagnosticTestLoaded;
        /// <summary>
        /// These two flags make each work-status fetch in GetWorkStatusAndNotes happen at most once
        /// for this instance, so later visits to that section keep the user's edits instead of
        /// reloading them from the server.
        /// </summary>
        private bool _isExistingWorkStatusLoaded;
        private bool _isCurrentWorkStatusLoaded;
        private bool _isExistingXrayLoaded;
        private bool _isExistingPlannedAppointmentDetailsLoaded;
        /// <summary>
        /// Set after the previous appointment's diagnosis-and-progress data has been fetched; the
        /// catch block in GetSupBIllDiagnosisAndProgress clears it again if the load fails before a
        /// result is stored, so the next call fetches it again.
        /// </summary>
        private bool _isExistingDiagnosisAndProgressLoaded;

        public SuperBillViewModel(
            IMvxMessenger messenger,
            IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, 
            ISuperbillService superbillService,
            IDictationService dictationService,
            IDictationRepository dictationRepository) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _superbillService = superbillService;
            _dictationService = dictationService;
            _dictationRepository = dictationRepository;
        }

        /// <summary>
        /// Keeps the navigation parameter in Parameter; every later load and save reads the
        /// appointment id, superbill id and schedule from it.
        /// </summary>
        public override void Prepare(SuperbillViewModelParams parameter)
        {
            base.Prepare(parameter);

            Parameter = parameter;
        }

        public override void ViewAppeared()
        {
            // ViewAppeared can run again each time the view comes back into view; because the
            // first load sets Parameter.SuperBillId, later runs do not create another superbill
            // record.
            base.ViewAppeared();

            // Loading runs on a background task so the view is not held up. Anything raised during
            // the load is passed to PostException.
            Task.Run(async () =>
            {
                try
                {
                    await LoadMasterData();
                }
                catch (Exception ex)
                {
                    PostException(ex);
                }
            });
        }

        /// <summary>
        /// Sections passed in with the navigation parameter are used as they are; only when none
        /// were passed are they fetched for the appointment. Sections are renumbered before
        /// anything else runs, because SaveSuperBill finds a section by its position.
        /// </summary>
        public async Task LoadMasterData()
        {
            var superBillSections = Parameter.SuperbillSections == null ? (await _superbillService.GetSuperBillSections(Parameter.AppointmentId)) : Parameter.SuperbillSections;

            SuperBillSections = superBillSections;

            updateSuperBillSectionOrderNo();

            // With no superbill id yet, a new superbill details record is created for this
            // appointment, episode and user, and the returned object becomes SupBillWorkState. Its
            // SuperbillDetailsid is copied into Parameter.SuperBillId so later loads and saves
            // target this record.
            if (!Parameter.SuperBillId.HasValue)
            {
                SupBillWorkState = ( await _superbillService.SaveSuperBillDetails(new SupBillWorkStatus
                {
                    Appointmentid = Parameter.AppointmentId,
                    EpisodeId = Parameter.DictationViewModel.Parameters.Schedule.EpisodeId,
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId)
                }));
               
                Parameter.SuperBillId = SupBillWorkState.SuperbillDetailsid;
            }
        }

        /// <summary>
        /// Gives each section its position in the list as OrderNo, starting at zero: with sections
        /// A, B, C the order numbers become 0, 1 and 2. SaveSuperBill matches its sectionID
        /// argument against these numbers, not against the section enumeration values.
        /// </summary>
        public void updateSuperBillSectionOrderNo()
        {
            int i = 0;
            foreach (SuperBillSections p in SuperBillSections.SuperBillSectionsList)
            {
                p.OrderNo = i;
                ++i;
            }
        }

        /// <summary>
        /// Opens the dictation screen for the chosen schedule only when it can be dictated, passing
        /// on the schedule list view model from the parameter; otherwise it shows an alert. The
        /// returned task completes when navigation or the alert completes.
        /// </summary>
        public Task DictationRecordClick(Model.Schedule item)
        {
            if(item.CanDictate)
            {
                return _mvxNavigationService.Navigate<DictationViewModel, DictationViewModelParams>(new DictationViewModelParams { Schedule = item, ScheduleViewModel = Parameter.DictationViewModel.Parameters.ScheduleViewModel });
            }
            else
            {
                return _dialogService.ShowAlertAsync("Appointment is not yet completed for dictation.", "Alert", "OK");
            }
            
        }

        public string GetRecordingFileName
        {
            get
            {
                // The name is MR, the patient first name, LynxId, the appointment start date as
                // yyyyMMdd and the current tick count, joined by underscores with an .mp4
                // extension. The tick count changes between calls, so each read of this property
                // gives a new name; a caller that needs one name must read it once and keep the
                // result.
                return string.Format("{0}_{1}_{2}_{3}_{4}.mp4", "MR", Parameter.DictationViewModel.Parameters.Schedule.Patient.FirstName, Parameter.DictationViewModel.Parameters.Schedule.LynxId, Convert.ToDateTime(Parameter.DictationViewModel.Parameters.Schedule.AppointmentStartDate).ToString("yyyyMMdd"), DateTime.Now.Ticks.ToString());
            }
        }

        public void AssesmentsClick() {
            // Navigates with a null parameter, so the assessments screen gets no context from this
            // superbill.
            _mvxNavigationService.Navigate<AssesmentsViewModel > (null);
        }


        public SuperbillViewModelParams Parameter { get; set; }

        private SupBillPatientDemographics _PatientDemographics;
        /// <summary>
        /// Filled once by SectionChanged for the patient info section and reused after that.
        /// </summary>
        public SupBillPatientDemographics PatientDemographics
        {
            get => _PatientDemographics;
            set => SetProperty(ref _PatientDemographics, value);
        }

        public SuperBillSectionList _superBillSections;
        /// <summary>
        /// Replaced as a whole by LoadMasterData; updateSuperBillSectionOrderNo then edits the
        /// items in place, which raises no change notification.
        /// </summary>
        public SuperBillSectionList SuperBillSections
        {
            get => _superBillSections;
            set => SetProperty(ref _superBillSections, value);
        }


        private List<GroupedChiefComplaintBodyPart> _groupedChiefComplaintBodyParts;
        public List<GroupedChiefComplaintBodyPart> GroupedChiefComplaintBodyParts
        {
            get => _groupedChiefComplaintBodyParts;
            set => SetProperty(ref _groupedChiefComplaintBodyParts, value);
        }

        private List<GroupedChiefComplaintBodyPart> _groupedExistingChiefComplaintBodyParts;
        public List<GroupedChiefComplaintBodyPart> GroupedExistingChiefComplaintBodyParts
        {
            get => _groupedExistingChiefComplaintBodyParts;
            set => SetProperty(ref _groupedExistingChiefComplaintBodyParts, value);
        }

        private List<GroupedSurgeryList> _groupedSurgeryLists;
        /// <summary>
        /// Holds the visit treatment summary selection grouped by CPT group. Several methods use
        /// null here to mean the saved summary has not been loaded yet.
        /// </summary>
        public List<GroupedSurgeryList> SelectedGroupedSurgeryLists
        {
            get => _groupedSurgeryLists;
            set => SetProperty(ref _groupedSurgeryLists, value);
        }


        private List<GroupedSurgeryList> _groupedPreviousSurgeryLists;
        public List<GroupedSurgeryList> GroupedPreviousSurgeryLists
        {
            get => _groupedPreviousSurgeryLists;
            set => SetProperty(ref _groupedPreviousSurgeryLists, value);
        }

        /// <summary>
        /// Starts as an empty list, unlike the other list properties, and is replaced by the saved
        /// surgeries in GetTreatmentSummary.
        /// </summary>
        private List<Surgery> _selectedSurgeryLists = new List<Surgery>();
        public List<Surgery> SelectedSurgeryItems
        {
            get => _selectedSurgeryLists;
            set => SetProperty(ref _selectedSurgeryLists, value);
        }

        private List<GroupedSurgeryList> _groupedAllSurgeryLists;
        public List<GroupedSurgeryList> GroupedAllSurgeryLists
        {
            get => _groupedAllSurgeryLists;
            set => SetProperty(ref _groupedAllSurgeryLists, value);
        }

        private List<GroupedSurgeryList> _groupedSurgeryUpdatedLists;
        public List<GroupedSurgeryList> GroupedSurgeryUpdatedLists
        {
            get => _groupedSurgeryUpdatedLists;
            set => SetProperty(ref _groupedSurgeryUpdatedLists, value);
        }


        private ChiefComplaintBodyPartList _chiefComplaintBodyParts;
        public ChiefComplaintBodyPartList ChiefComplaintBodyParts
        {
            get => _chiefComplaintBodyParts;
            set => SetProperty(ref _chiefComplaintBodyParts, value);
        }

        private ChiefComplaintBodyPartSideList _chiefComplaintBodyPartSides;
        public ChiefComplaintBodyPartSideList ChiefComplaintBodyPartSides
        {
            get => _chiefComplaintBodyPartSides;
            set => SetProperty(ref _chiefComplaintBodyPartSides, value);
        }

        /// <summary>
        /// Set by the view before Problems is assigned; the Problems setter reads it to decide
        /// which body part's codes go at the top of the list.
        /// </summary>
        private int _selectedBodyPartIDForDiagnosis;
        public int SelectedBodyPartIDForDiagnosis
        {
            get => _selectedBodyPartIDForDiagnosis;
            set => SetProperty(ref _selectedBodyPartIDForDiagnosis, value);
        }

        private ProblemsList _problems;
        public ProblemsList Problems
        {
            get => _problems;
            // Each new problem list is merged with the diagnosis codes already chosen for the
            // selected body part, so the chosen codes always appear first and are not listed
            // twice. If no body part with that id is loaded, or it has no codes, the list is kept
            // exactly as given.
            set
            {
                SetProperty(ref _problems, value);

                var BodyPart = GetBodyPartById(SelectedBodyPartIDForDiagnosis);

                if (BodyPart != null)
                {
                    if (BodyPart.DiagnosisCodeList != null && BodyPart.DiagnosisCodeList.Count() > 0)
                    {
                        if (_problems == null)
                        {
                            // A null list is replaced so the chosen codes can still be shown; the
                            // new object is written straight to the field, so no second change
                            // notification is raised.
                            _problems = new ProblemsList();
                        }
                        var selectedICD10Codes = BodyPart.DiagnosisCodeList.Select(s => s.ICD10).ToList();
                        var selectedICD10Desc = BodyPart.DiagnosisCodeList.Select(s => s.Name).ToList();
                        var selectedICD10SnomedCode = BodyPart.DiagnosisCodeList.Select(s => s.SnomedCode).ToList();

                        // A search result is removed when its ICD10, Name and SnomedCode each
                        // appear somewhere among the chosen codes; the three fields are checked
                        // independently, not as one tuple. The chosen codes are then put at index
                        // 0 in their own order, so a search result of X, Y with Y chosen becomes
                        // Y, X.
                        _problems.Problems.RemoveAll(p => selectedICD10Codes.Contains(p.ICD10) && selectedICD10Desc.Contains(p.Name) && selectedICD10SnomedCode.Contains(p.SnomedCode));
                        _problems.Problems.InsertRange(0, BodyPart.DiagnosisCodeList);
                    }
                }
            }
        }

        private SuperBillPlannedAppointments _superBillPlannedAppointments;
        public SuperBillPlannedAppointments SuperBillPlannedAppointments
        {
            get => _superBillPlannedAppointments;
            set => SetProperty(ref _superBillPlannedAppointments, value);
        }

        private TreatmentSummary _treatmentSummary;
        public TreatmentSummary TreatmentSummary
        {
            get => _treatmentSummary;
            set => SetProperty(ref _treatmentSummary, value);
        }

        private SuperBillDiagnosisBodyParts _superBillDiagnosisBodyParts;
        public SuperBillDiagnosisBodyParts SuperBillDiagnosisBodyParts
        {
            get => _superBillDiagnosisBodyParts;
            set => SetProperty(ref _superBillDiagnosisBodyParts, value);
        }

        private SuperBillDiagnosticTestsList _existingDiagnosticTests;
        public SuperBillDiagnosticTestsList ExistingDiagnosticTests
        {
            get => _existingDiagnosticTests;
            set => SetProperty(ref _existingDiagnosticTests, value);
        }

        private SupBillWorkStatus _supBillWorkState;
        public SupBillWorkStatus SupBillWorkState
        {
            get => _supBillWorkState;
            set => SetProperty(ref _supBillWorkState, value);
        }

        private SurgeryList _surgeries;
        public SurgeryList Surgeries
        {
            get => _surgeries;
            set => SetProperty(ref _surgeries, value);
        }

        private SurgeryList _selectedSurgeries;
        public SurgeryList SelectedSurgeries
        {
            get => _selectedSurgeries;
            set => SetProperty(ref _selectedSurgeries, value);
        }

        private SurgeryList _previousSurgeries;
        public SurgeryList PreviousSurgeries
        {
            get => _previousSurgeries;
            set => SetProperty(ref _previousSurgeries, value);
        }

        private SurgeryList _allSurgeries;
        public SurgeryList AllSurgeries
        {
            get => _allSurgeries;
            set => SetProperty(ref _allSurgeries, value);
        }

        private SurgeryList _xRaySurgeries;
        public SurgeryList XRaySurgeries
        {
            get => _xRaySurgeries;
            set => SetProperty(ref _xRaySurgeries, value);
        }

        private Surgery _surgery;
        public Surgery Surgery
        {
            get => _surgery;
            set => SetProperty(ref _surgery, value);
        }

        private SupBIllExistDiagnosisAndProgress _supBIllExistingDiagnosisAndProgress;
        public SupBIllExistDiagnosisAndProgress SupBIllExistingDiagnosisAndProgress
        {
            get => _supBIllExistingDiagnosisAndProgress;
            set => SetProperty(ref _supBIllExistingDiagnosisAndProgress, value);
        }

        private SupBIllExistDiagnosisAndProgress _supBIllUpdatedExistingDiagnosisAndProgress;
        public SupBIllExistDiagnosisAndProgress SupBIllUpdatedExistingDiagnosisAndProgress
        {
            get => _supBIllUpdatedExistingDiagnosisAndProgress;
            set => SetProperty(ref _supBIllUpdatedExistingDiagnosisAndProgress, value);
        }

        private List<BodyPartPainScale> _superBillBodyPartPainScaleList;
        public List<BodyPartPainScale> SuperBillBodyPartPainScaleList
        {
            get => _superBillBodyPartPainScaleList;
            set => SetProperty(ref _superBillBodyPartPainScaleList, value);
        }

        private DisabilityTypeList _disabilityTypes;
        public DisabilityTypeList DisabilityTypes
        {
            get => _disabilityTypes;
            set => SetProperty(ref _disabilityTypes, value);
        }

        private DegreeOfDisabilityList _degreeOfDisabilities;
        public DegreeOfDisabilityList DegreeOfDisabilities
        {
            get => _degreeOfDisabilities;
            set => SetProperty(ref _degreeOfDisabilities, value);
        }

        private ChiefComplaintBodyPartProgressList _chiefComplaintBodyPartProgress;
        public ChiefComplaintBodyPartProgressList ChiefComplaintBodyPartProgress
        {
            get => _chiefComplaintBodyPartProgress;
            set => SetProperty(ref _chiefComplaintBodyPartProgress, value);
        }

        private ChiefComplaintBodyPartPainLevelList _chiefComplaintBodyPartPainLevels;
        public ChiefComplaintBodyPartPainLevelList ChiefComplaintBodyPartPainLevels
        {
            get => _chiefComplaintBodyPartPainLevels;
            set => SetProperty(ref _chiefComplaintBodyPartPainLevels, value);
        }

        private ChiefComplaintBodyPartPainList _chiefComplaintBodyPartPains;
        public ChiefComplaintBodyPartPainList ChiefComplaintBodyPartPains
        {
            get => _chiefComplaintBodyPartPains;
            set => SetProperty(ref _chiefComplaintBodyPartPains, value);
        }

        private SupBillDiagnosisList _existingSuperBillDiagnosisCode;
        public SupBillDiagnosisList ExistingSuperBillDiagnosisCode
        {
            get => _existingSuperBillDiagnosisCode;
            set => SetProperty(ref _existingSuperBillDiagnosisCode, value);
        }

        private SuperBillDiagnosisInfo _superBillDiagnosis;
        public SuperBillDiagnosisInfo SuperBillDiagnosis
        {
            get => _superBillDiagnosis;
            set => SetProperty(ref _superBillDiagnosis, value);
        }

        private SpecialistMemberList _specialistMemberList;
        public SpecialistMemberList SpecialistMemberList
        {
            get => _specialistMemberList;
            set => SetProperty(ref _specialistMemberList, value);
        }

        private SuperBillModel _superBillModel;
        public SuperBillModel SuperBillModel
        {
            get => _superBillModel;
            set => SetProperty(ref _superBillModel, value);
        }

        private BodyPartPainTypeAndPainLevelLists _bodyPartPainTypeAndPainLevelLists;
        public BodyPartPainTypeAndPainLevelLists BodyPartPainTypeAndPainLevelLists
        {
            get => _bodyPartPainTypeAndPainLevelLists;
            set => SetProperty(ref _bodyPartPainTypeAndPainLevelLists, value);
        }

        private SuperBillDiagnosisAndProgressListViewModel _superBillDiagnosisAndProgressListViewModel;
        public SuperBillDiagnosisAndProgressListViewModel SuperBillDiagnosisAndProgressListViewModel
        {
            get => _superBillDiagnosisAndProgressListViewModel;
            set => SetProperty(ref _superBillDiagnosisAndProgressListViewModel, value);
        }

        private int _treatmentplanPTWeek;
        public int TreatmentplanPTWeek
        {
            get => _treatmentplanPTWeek;
            set => SetProperty(ref _treatmentplanPTWeek, value);
        }

        private int _treatmentplanPTxWeek;
        public int TreatmentplanPTxWeek
        {
            get => _treatmentplanPTxWeek;
            set => SetProperty(ref _treatmentplanPTxWeek, value);
        }

        private int _treatmentplanFUxWeek;
        public int TreatmentplanFUxWeek
        {
            get => _treatmentplanFUxWeek;
            set => SetProperty(ref _treatmentplanFUxWeek, value);
        }

        private int _treatmentplanFUWeek;
        public int TreatmentplanFUWeek
        {
            get => _treatmentplanFUWeek;
            set => SetProperty(ref _treatmentplanFUWeek, value);
        }

        /// <summary>
        /// A new list is built on every read. Index 0 is the Select prompt and index n is "n days",
        /// so a picker's selected index equals the day count, from 1 to 30.
        /// </summary>
        public List<string> Weeks
        {
            get
            {
                var Weeks = new List<string>();

                Weeks.Add("Select");
                Weeks.Add("1 days");
                Weeks.Add("2 days");
                Weeks.Add("3 days");
                Weeks.Add("4 days");
                Weeks.Add("5 days");
                Weeks.Add("6 days");
                Weeks.Add("7 days");
                Weeks.Add("8 days");
                Weeks.Add("9 days");
                Weeks.Add("10 days");
                Weeks.Add("11 days");
                Weeks.Add("12 days");
                Weeks.Add("13 days");
                Weeks.Add("14 days");
                Weeks.Add("15 days");
                Weeks.Add("16 days");
                Weeks.Add("17 days");
                Weeks.Add("18 days");
                Weeks.Add("19 days");
                Weeks.Add("20 days");
                Weeks.Add("21 days");
                Weeks.Add("22 days");
                Weeks.Add("23 days");
                Weeks.Add("24 days");
                Weeks.Add("25 days");
                Weeks.Add("26 days");
                Weeks.Add("27 days");
                Weeks.Add("28 days");
                Weeks.Add("29 days");
                Weeks.Add("30 days");

                return Weeks;
            }
        }


        /// <summary>
        /// Same layout as Weeks: index 0 is Select and index n is "n weeks", from 1 to 7.
        /// </summary>
        public List<string> XWeeks
        {
            get
            {
                var Weeks = new List<string>();

                Weeks.Add("Select");
                Weeks.Add("1 weeks");
                Weeks.Add("2 weeks");
                Weeks.Add("3 weeks");
                Weeks.Add("4 weeks");
                Weeks.Add("5 weeks");
                Weeks.Add("6 weeks");
                Weeks.Add("7 weeks");

                return Weeks;
            }
        }

        private SuperBillDiagnosticTestsList _superBillDiagnosticTestList;
        public SuperBillDiagnosticTestsList SuperBillDiagnosticTestList
        {
            get => _superBillDiagnosticTestList;
            set => SetProperty(ref _superBillDiagnosticTestList, value);
        }


        private string _existingDPOthersComment;
        public string ExistingDPOthersComment
        {
            get => _existingDPOthersComment;
            set => SetProperty(ref _existingDPOthersComment, value);
        }

        private string _visitActivitySummaryComment;
        public string VisitActivitySummaryComment
        {
            get => _visitActivitySummaryComment;
            set => SetProperty(ref _visitActivitySummaryComment, value);
        }

        private string _diagnosisComment;
        public string DiagnosisComment
        {
            get => _diagnosisComment;
            set => SetProperty(ref _diagnosisComment, value);
        }

        private List<DiagnosticTestType> _diagnosticTestHeader;
        /// <summary>
        /// Builds the four diagnostic test headers on first read. The ids 1 to 4 are the test type
        /// ids BindExistingDaignosisTestData uses to find a header name, and the names are the
        /// group headers created in InitializeDiagnosticTestList. The setter replaces the list
        /// without a change notification.
        /// </summary>
        public List<DiagnosticTestType> DiagnosticTestHeader
        {
            get
            {
                if (_diagnosticTestHeader == null)
                {
                    _diagnosticTestHeader = new List<DiagnosticTestType> {
                        new DiagnosticTestType() { Id = 1, Name = "MRI" },
                        new DiagnosticTestType() { Id = 2, Name = "CT Scans" },
                        new DiagnosticTestType() { Id = 3, Name = "X-Ray" },
                        new DiagnosticTestType() { Id = 4, Name = "Other" }
                    };
                }
                return _diagnosticTestHeader;
            }
            set
            {
                _diagnosticTestHeader = value;
            }
        }

        /// <summary>
        /// Sent to the server as 1 or 0 when the superbill is submitted.
        /// </summary>
        public bool IsDictated { get; set; }
        private long? _superbillDetailsid;
        public long? SuperbillDetailsid
        {
            get => _superbillDetailsid;
            set => SetProperty(ref _superbillDetailsid, value);
        }


        /// <summary>
        /// Loads what the shown section needs, comparing the id with the section enumeration. The
        /// checks are separate ifs, not an else chain, so an id matching more than one branch runs
        /// each of them in turn. Patient info, diagnosis and treatment summary data are cached
        /// after the first load; existing diagnosis codes and X-ray codes are fetched again on
        /// every call.
        /// </summary>
        public async Task SectionChanged(int sectionID)
        {
            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.PatientInfo))
            {
                // Gives UTC minus local time, so the result is the negated offset of the device's
                // time zone: at UTC+05:30 it is -5:30, which becomes -330 minutes after
                // conversion.
                var currentDeviceElapsedTime = DateTime.UtcNow.Subtract(DateTime.Now);
                var currentDeviceElapsedMinutes = Convert.ToInt32(currentDeviceElapsedTime.TotalMinutes);

                PatientDemographics = PatientDemographics == null ? (await _superbillService.GetSuperBillPatientDemographics(Parameter.AppointmentId, currentDeviceElapsedMinutes)) : PatientDemographics;
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.Diagnosis))
            {
                await GetSuperBillDiagnosis();
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.RecommendedTreatmentPlan))
            {
                await GetSuperBillRecommendedTreatmentPlan();
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.DiagnosticTest))
            {
                await GetSuperBillDiagnosticTests();
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.WorkStatus))
            {
                await GetWorkStatusAndNotes();
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.VisitActivityTreatmentSummary))
            {
                // The treatment summary section only loads while no selection exists yet, so the
                // user's changes survive switching between sections.
                if (SelectedGroupedSurgeryLists == null)
                {
                    await GetSurgeriesMasterData(null, false);
                }
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.XRay))
            {
                // An empty search string is passed, so this call loads the X-ray code list without
                // a search filter.
                await GetXRayCPTCodes("");
            }

            // Section id 9999 is not compared with the enumeration; it loads the work status data
            // the same way as the WorkStatus section.
            if (sectionID == 9999)
            {
                await GetWorkStatusAndNotes();
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.ExistingDiagnosisCodes))
            {
                ExistingSuperBillDiagnosisCode = (await _superbillService.SuperBillExistingDiagnosis(Parameter.AppointmentId));
            }

            if (sectionID == ((int)Utility.Enumeration.SuperBillingSectionList.ExistingDiagnosisandProgress))
            {
                await GetSupBIllDiagnosisAndProgress();
            }
        }

        /// <summary>
        /// Display mode true loads the previous appointment's CPT codes into PreviousSurgeries;
        /// false loads the full list into AllSurgeries. Either way the codes are grouped by GroupId
        /// and GroupName, with GroupName as the header, so two groups with the same name but
        /// different ids get two separate headers. An empty or null result sets that grouped list
        /// to null.
        /// </summary>
        public async Task GetSurgeriesMasterData(string VisitTreatmentSummarySearchString, bool VisitTreatmentSummaryDisplayMode)
        {
            if (VisitTreatmentSummaryDisplayMode)
            {
                PreviousSurgeries = await _superbillService.SuperBillTreatmentSummaryCPTCodes(Parameter.AppointmentId, VisitTreatmentSummarySearchString, VisitTreatmentSummaryDisplayMode);
                if (PreviousSurgeries != null && PreviousSurgeries.Surgeries != null && PreviousSurgeries.Surgeries.Count > 0)
                {
                    var grpData = PreviousSurgeries.Surgeries.GroupBy(g => new { g.GroupId, g.GroupName })
                        .Select(s => new GroupedSurgeryList
                        {
                            HeaderName = $"{s.Key.GroupName}",
                            Surgeries = s.ToList()
                        }).ToList();

                    GroupedPreviousSurgeryLists = grpData;
                    // Marks items that are already in the current selection. On the first call the
                    // selection is still null, so nothing is marked here; the saved selection
                    // comes from GetTreatmentSummary below.
                    UpdateSelectedSurgeryItem(GroupedPreviousSurgeryLists);
                }
                else
                {
                    GroupedPreviousSurgeryLists = null;
                }
            }
            else
            {
                AllSurgeries = await _superbillService.SuperBillTreatmentSummaryCPTCodes(Parameter.AppointmentId, VisitTreatmentSummarySearchString, VisitTreatmentSummaryDisplayMode);
                if (AllSurgeries != null && AllSurgeries.Surgeries != null && AllSurgeries.Surgeries.Count > 0)
                {
                    var grpData = AllSurgeries.Surgeries.GroupBy(g => new { g.GroupId, g.GroupName })
                        .Select(s => new GroupedSurgeryList
                        {
                            HeaderName = $"{s.Key.GroupName}",
                            Surgeries = s.ToList()
                        }).ToList();

                    GroupedAllSurgeryLists = grpData;
                    UpdateSelectedSurgeryItem(GroupedAllSurgeryLists);
                }
                else
                {
                    GroupedAllSurgeryLists = null;
                }

            }

            // Loads the saved treatment summary only while no selection exists, so a search in
            // this section does not replace the user's current picks.
            if (SelectedGroupedSurgeryLists == null)
            {
                await GetTreatmentSummary();
            }
        }

        /// <summary>
        /// Sets Selected on every item in the given groups whose Id matches any currently selected
        /// surgery. It only ever sets the flag to true, so items that are no longer selected keep
        /// their old flag. Matching checks every pair of items, so the work grows with the product
        /// of the two list sizes. Any exception is passed to PostException instead of being thrown
        /// to the caller.
        /// </summary>
        private void UpdateSelectedSurgeryItem(List<GroupedSurgeryList> groupedSurgeryLists)
        {
            try
            {
                if (SelectedGroupedSurgeryLists != null)
                {
                    foreach (var exCpts in SelectedGroupedSurgeryLists)
                    {
                        foreach (var fn in exCpts.Surgeries)
                        {
                            foreach (var allsurg in groupedSurgeryLists)
                            {
                                foreach(var asCPT in allsurg.Surgeries)
                                {
                                    if(fn.Id == asCPT.Id)
                                    {
                                        asCPT.Selected = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        public async Task<SuperbillPDF> GetAppointmentSuperBillPDF()
        {
            return await _superbillService.GetAppointmentSuperBillPDF(Parameter.AppointmentId);
        }

        /// <summary>
        /// Submits with the superbill id that LoadMasterData created or received, the current
        /// member, and IsDictated as 1 or 0; the service returns the PDF result.
        /// </summary>
        public async Task<SuperbillPDF> SubmitSuperBill()
        {
            return (await _superbillService.SubmitSuperBill(Parameter.AppointmentId, Parameter.SuperBillId, Convert.ToInt64(UserAccount.MemberId), IsDictated ? 1 : 0));
        }

        public async Task GetSpecialistMembersForSupBill(string searchString, int specialistId)
        {
            SpecialistMemberList = await _superbillService.GetSpecialistMembersForSupBill(searchString, specialistId);
        }

        /// <summary>
        /// The search goes through SearchProblemTag, and assigning the result runs the Problems
        /// setter, which puts the selected body part's chosen codes first.
        /// </summary>
        public async Task GetCPTcodeList(string searchStr)
        {
            Problems = await _superbillService.SearchProblemTag(searchStr);
        }
        /// <summary>
        /// Makes sure the body part and side master lists are loaded, then loads this superbill's
        /// saved diagnosis once, only while SuperBillDiagnosis is null and a superbill id exists.
        /// Each saved row marks its body part as selected and new, activates every side saved for
        /// that body part, and adds missing diagnosis codes. The saved rows come back one per body
        /// part, side and code, so the same body part is handled once for each of its rows; the
        /// duplicate checks keep this from adding anything twice.
        /// </summary>
        public async Task GetSuperBillDiagnosis()
        {
            try
            {
                await GetCheifcomplaintBodyPartsMasterData();

                if (Parameter.SuperBillId.HasValue)
                {
                    if (SuperBillDiagnosis == null)
                    {
                        SuperBillDiagnosis = await _superbillService.GetSuperBillDiagnosis(Parameter.SuperBillId);

                        if (SuperBillDiagnosis != null)
                        {
                            SuperBillDiagnosis.SuperBillDiagnosisList.ForEach(eb =>
                            {
                                // Saved rows whose body part is not in the master list are
                                // skipped, apart from the comment check below.
                                var cbp = ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(c => c.Id == eb.BodyPartId).FirstOrDefault();

                                if (cbp != null)
                                {
                                    cbp.IsSelected = true;
                                    cbp.IsNew = true;

                                    var side = SuperBillDiagnosis.SuperBillDiagnosisList.Where(bp => bp.BodyPartId == eb.BodyPartId).Select(s => s.BodyPartSideId).Distinct().ToList();

                                    side.ForEach(bd => {
                                        var chiefComplaintBodyPartSide = cbp.ChiefComplaintBodyPartSidesList.Where(bps => bps.Id == bd).FirstOrDefault();
                                        if (chiefComplaintBodyPartSide != null)
                                        {
                                            chiefComplaintBodyPartSide.IsActive = true;
                                        }
                                        // SelectedOrderNo is set to 0 only for body parts with at
                                        // least one saved side row, which moves them ahead of
                                        // parts with a higher value in the sort after the loop.
                                        cbp.SelectedOrderNo = 0;
                                    });

                                    // Distinct works on the anonymous type's values, so rows that
                                    // differ only by side count as one code for the body part.
                                    var bodyPartSideDiagnosisCodes = SuperBillDiagnosis.SuperBillDiagnosisList.Where(bp => bp.BodyPartId == eb.BodyPartId && bp.DiagnosisId.HasValue).Select(s => new { s.DiagnosisId, s.DiagnosisCode, s.DiagnosisName, s.SnomedCode }).Distinct().ToList();

                                    bodyPartSideDiagnosisCodes.ForEach(bd =>
                                    {

                                        // A code is added only if the body part's list has none
                                        // with the same body part id and diagnosis id, so codes
                                        // chosen earlier in this session are kept and not
                                        // duplicated.
                                        var problem = cbp.DiagnosisCodeList.Where(problem => problem.BodyPartId.Equals(eb.BodyPartId.Value) && problem.Id.Equals(bd.DiagnosisId.Value)).FirstOrDefault();
                                        if(problem == null)
                                        {                                            
                                            cbp.DiagnosisCodeList.Add(new ProblemMaster
                                            {
                                                Id = bd.DiagnosisId.Value,
                                                BodyPartId = eb.BodyPartId.Value,
                                                ICD10 = bd.DiagnosisCode,
                                                Name = bd.DiagnosisName,
                                                SnomedCode = bd.SnomedCode
                                            });
                                        }
                                    });

                                    // Rebuilds the display text as ICD10~Name pairs joined by a
                                    // comma and a space; codes A1 "Alpha" and B2 "Beta" give
                                    // "A1~Alpha, B2~Beta".
                                    cbp.DiagnosisCodes = string.Join(", ", cbp.DiagnosisCodeList.Select(s => s.ICD10 + "~" + s.Name).ToArray());
                                }

                                // The free-text diagnosis comment is stored on the row for body
                                // part 13 with side 4, and only that row's non-null comment is
                                // copied to DiagnosisComment; SaveDiagnosis writes it back to the
                                // same row.
                                if (eb.BodyPartId.Equals(13))
                                {
                                    if (eb.BodyPartSideId.Equals(4))
                                    {
                                        if (eb.Comments != null)
                                        {
                                            DiagnosisComment = eb.Comments;
                                        }
                                    }
                                }
                            });

                            // OrderBy is a stable sort, so body parts with equal SelectedOrderNo
                            // keep their master-list order. Replacing the list inside the object
                            // raises no notification by itself, which is why the property change
                            // is raised by hand next.
                            ChiefComplaintBodyParts.ChiefComplaintBodyPartsList = ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.OrderBy(o => o.SelectedOrderNo).ToList();

                            await RaisePropertyChanged(() => ChiefComplaintBodyParts);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the cached result means the next call fetches the saved diagnosis again
                // instead of keeping half-applied data.
                SuperBillDiagnosis = null;
                PostException(ex);
            }
        }
        /// <summary>
        /// Looks up one code on a body part by matching all three of ICD10, description and SNOMED
        /// code. The body part must already be in the master list; returns null when no code
        /// matches.
        /// </summary>
        public ProblemMaster GetBodyPartDiagnosisCode(int BodyPartId, string ICD10Code, string Description, string SnomedCode)
        {
            var bp = GetBodyPartById(BodyPartId);

            var code = bp.DiagnosisCodeList.Where(p => p.ICD10 == ICD10Code && p.Name == Description && p.SnomedCode == SnomedCode).FirstOrDefault();

            return code;
        }

        /// <summary>
        /// Needs ChiefComplaintBodyParts to be loaded; returns null when no body part has that id.
        /// </summary>
        public ChiefComplaintBodyPart GetBodyPartById(int BodyPartId)
        {
            var BP = ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(b => b.Id == BodyPartId).FirstOrDefault();
            return BP;
        }

        /// <summary>
        /// Builds the grouped diagnostic test list only once; after that the view and
        /// UpdateDaignosisToDiagnosticTest keep it up to date.
        /// </summary>
        public async Task GetSuperBillDiagnosticTests()
        {
            if(GroupedChiefComplaintBodyParts == null)
            {
                var GroupedCheifComplaintBodypartList = await LoadDiagnosisTestAPI();

                await UpdateDaignosisToDiagnosticTest(GroupedCheifComplaintBodypartList);
            }
        }

        /// <summary>
        /// Loads the diagnosis first so body parts picked for this superbill are flagged IsNew,
        /// then creates one empty group per test header. Previous-appointment tests are bound
        /// before this superbill's saved tests, so both appear under the same headers, told apart
        /// by IsNew. Diagnosis-and-progress data is loaded too, except for appointment type 6.
        /// </summary>
        private async Task<List<GroupedChiefComplaintBodyPart>> LoadDiagnosisTestAPI()
        {
            await GetSuperBillDiagnosis();

            var GroupedCheifComplaintBodypartList = default(List<GroupedChiefComplaintBodyPart>);

            InitializeDiagnosticTestList(ref GroupedCheifComplaintBodypartList);

            if (Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 6)
            {
                await GetSupBIllDiagnosisAndProgress();
            }            

            ExistingDiagnosticTests = (await _superbillService.SuperBillExistingDiagnosticTests(Parameter.AppointmentId));
            GroupedCheifComplaintBodypartList = BindExistingDaignosisTestData(ExistingDiagnosticTests, true, GroupedCheifComplaintBodypartList);

            if (Parameter.SuperBillId.HasValue)
            {
                SuperBillDiagnosticTestList = (await _superbillService.GetSuperBillDiagnosticTests(Parameter.SuperBillId));
                GroupedCheifComplaintBodypartList = BindExistingDaignosisTestData(SuperBillDiagnosticTestList, false, GroupedCheifComplaintBodypartList);
            }

            return GroupedCheifComplaintBodypartList;
     }

        /// <summary>
        /// Only a null list is replaced with one empty group per header, named after it; a list
        /// that already exists is left as it is.
        /// </summary>
        private void InitializeDiagnosticTestList(ref List<GroupedChiefComplaintBodyPart> GroupedCheifComplaintBodypartList)
        {
            if (GroupedCheifComplaintBodypartList == null)
            {
                GroupedCheifComplaintBodypartList = new List<GroupedChiefComplaintBodyPart>();

                foreach (var dt in DiagnosticTestHeader)
                {
                    GroupedCheifComplaintBodypartList.Add(new GroupedChiefComplaintBodyPart { HeaderName = dt.Name });
                }
            }
        }

        /// <summary>
        /// Places each test row under the group whose header name belongs to the row's test type
        /// id. The type id must be one of the header ids and that header's group must exist, since
        /// both lookups use First and throw otherwise. Previous-appointment rows always add a new
        /// entry, even for repeated rows; this superbill's rows reuse an IsNew entry for the same
        /// body part when there is one. Each entry is then filled from the row, flagged IsNew only
        /// for this superbill's rows, selected, and its saved side is made active.
        /// </summary>
        public List<GroupedChiefComplaintBodyPart> BindExistingDaignosisTestData(SuperBillDiagnosticTestsList DiagnosticTestData, bool IsPreviousAppointmentData, List<GroupedChiefComplaintBodyPart> gccBP)
        {
            if (DiagnosticTestData != null && DiagnosticTestData.DiagnosisList != null && DiagnosticTestData.DiagnosisList.Count > 0)
            {
                DiagnosticTestData.DiagnosisList.ForEach(TestData => {
                    var bltest = gccBP.Where(gbp => gbp.HeaderName.Equals(DiagnosticTestHeader.Where(dt => dt.Id.Equals(TestData.Diagnostictesttypeid)).First().Name)).First();

                    var bp = bltest.ChiefComplaintBodyPartsList.Where(b => b.Id.Equals(TestData.BodyPartId) && ((IsPreviousAppointmentData && b.IsNew.Equals(false)) || (!IsPreviousAppointmentData && b.IsNew.Equals(true)))).FirstOrDefault();

                    if (IsPreviousAppointmentData)
                    {
                        bp = new ChiefComplaintBodyPart();
                        bltest.ChiefComplaintBodyPartsList.Add(bp);
                    }
                    else if(bp == null)
                    {
                        bp = new ChiefComplaintBodyPart();
                        bltest.ChiefComplaintBodyPartsList.Add(bp);
                    }

                    bp.Id = TestData.BodyPartId.Value;
                    bp.IsNew = !IsPreviousAppointmentData;
                    bp.IsSelected = true;
                    bp.Name = TestData.BodyPart;
                    bp.DiagnosticTestCategoryId = TestData.Diagnostictesttypeid;
                    bp.DiagnosticTestStatusId = TestData.StatusId;

                    bp.ChiefComplaintBodyPartSidesList.Where(bs => bs.Id.Equals(TestData.BodypartSideId)).ToList().ForEach(SideItem =>
                    {
                        SideItem.IsActive = true;
                    });
                });
            }

            return gccBP;
        }

        /// <summary>
        /// Loads the saved plan only while the object or one of its two lists is missing, and only
        /// once a superbill id exists. Planned appointments keep their type, sessions per week and
        /// number of weeks; referrals keep the specialty id and the provider's member id and
        /// display name. The new object is built in full before it is assigned, so bound views get
        /// one change notification.
        /// </summary>
        public async Task GetSuperBillRecommendedTreatmentPlan()
        {
            try
            {
                if (SuperBillPlannedAppointments == null || SuperBillPlannedAppointments.PlannedAppointments == null || SuperBillPlannedAppointments.SpecialistReferrals == null)
                {
                    if (Parameter.SuperBillId.HasValue)
                    {
                        var updatedsuperBillPlannedAppointments = new SuperBillPlannedAppointments();

                        var existingPlannedAppointments = new SupBillPlannedAppointments();

                        existingPlannedAppointments = await _superbillService.GetSuperBillRecommendedTreatmentPlan(Parameter.SuperBillId);

                        foreach (var appt in existingPlannedAppointments.PlannedAppointments)
                        {
                            var pa = new SuperBillPlannedAppointment();

                            pa.AppointmentTypeId = appt.AppointmentTypeId;
                            pa.NumberOfAppointmentsPerWeek = appt.NumberOfAppointmentsPerWeek;
                            pa.NumberOfWeeks = appt.NumberOfWeeks;

                            updatedsuperBillPlannedAppointments.PlannedAppointments.Add(pa);
                        }

                        foreach (var referral in existingPlannedAppointments.SpecialistReferral)
                        {
                            var s = new SpecialistReferrals();
                            s.SpecialistReferralId = referral.Speciality.Id;
                            s.MemberId = referral.Provider.MemberId;
                            s.ProviderName = referral.Provider.DisplayName;

                            updatedsuperBillPlannedAppointments.SpecialistReferrals.Add(s);
                        }

                        SuperBillPlannedAppointments = updatedsuperBillPlannedAppointments;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            finally
            {
                _isExistingPlannedAppointmentDetailsLoaded = false;
            }
        }

        /// <summary>
        /// Fills SupBillWorkState in two stages, each done at most once: the previous appointment's
        /// work status is copied first, then this superbill's saved values are laid over it. A null
        /// response is treated as an empty status, which sets the copied fields to their defaults.
        /// </summary>
        public async Task GetWorkStatusAndNotes()
        {
            try
            {
                if(SupBillWorkState == null)
                {
                    SupBillWorkState = new SupBillWorkStatus();
                }

                SupBillWorkStatus existingWorkStatus = null;
                if (!_isExistingWorkStatusLoaded)
                {
                    existingWorkStatus = await _superbillService.SuperBillExistingWorkStatus(Parameter.AppointmentId);
                    existingWorkStatus = existingWorkStatus == null ? new SupBillWorkStatus() : existingWorkStatus;
                    _isExistingWorkStatusLoaded = true;

                    SupBillWorkState.IsPatientCorrentlyDisabled = existingWorkStatus.IsPatientCorrentlyDisabled;
                    SupBillWorkState.IsPatientCorrentlyWorking = existingWorkStatus.IsPatientCorrentlyWorking;
                    SupBillWorkState.DisabilityStatusId = existingWorkStatus.DisabilityStatusId;
                    SupBillWorkState.CanPatientReturnWork = existingWorkStatus.CanPatientReturnWork;
                    SupBillWorkState.ReturnWorkDate = existingWorkStatus.ReturnWorkDate;
                    // The previous appointment's notes are copied too, so they appear as the
                    // starting text until this superbill has notes of its own.
                    SupBillWorkState.Notes = existingWorkStatus.Notes;
                }

                SupBillWorkStatus SupBillWorkStatusTemp = null;
                if (Parameter.SuperBillId.HasValue && !_isCurrentWorkStatusLoaded)
                {
                    SupBillWorkStatusTemp = await _superbillService.GetSuperBillWorkStatus(Parameter.SuperBillId);
                    SupBillWorkStatusTemp = SupBillWorkStatusTemp == null ? new SupBillWorkStatus() : SupBillWorkStatusTemp;
                    _isCurrentWorkStatusLoaded = true;

                    // Saved flags and dates replace the copied ones only when at least one of the
                    // three answers was saved; when all three are null, the previous appointment's
                    // values stay.
                    if (SupBillWorkStatusTemp.IsPatientCorrentlyDisabled == null && SupBillWorkStatusTemp.IsPatientCorrentlyWorking == null && SupBillWorkStatusTemp.CanPatientReturnWork == null)
                    {

                    }
                    else
                    {
                        SupBillWorkState.IsPatientCorrentlyDisabled = SupBillWorkStatusTemp.IsPatientCorrentlyDisabled;
                        SupBillWorkState.IsPatientCorrentlyWorking = SupBillWorkStatusTemp.IsPatientCorrentlyWorking;
                        SupBillWorkState.DisabilityStatusId = SupBillWorkStatusTemp.DisabilityStatusId;
                        SupBillWorkState.CanPatientReturnWork = SupBillWorkStatusTemp.CanPatientReturnWork;
                        SupBillWorkState.ReturnWorkDate = SupBillWorkStatusTemp.ReturnWorkDate;
                    }

                    // Saved notes replace the copied ones only when they are not empty, so empty
                    // saved notes keep the previous appointment's text.
                    if (!string.IsNullOrEmpty(SupBillWorkStatusTemp.Notes))
                    {
                        SupBillWorkState.Notes = SupBillWorkStatusTemp.Notes;
                    }

                    // The saved record's Id becomes the details id that later saves send; it is 0
                    // or null when nothing was saved yet, depending on the type's default.
                    SupBillWorkState.SuperbillDetailsid = SupBillWorkStatusTemp.Id;
                }

                // For these appointment type ids, work status also needs the
                // diagnosis-and-progress data, which is loaded once when missing.
                if (
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 9 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 12 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 40 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 11 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 33
                    ) {
                    if(SupBIllExistingDiagnosisAndProgress == null)
                    {
                        await GetSupBIllDiagnosisAndProgress();
                    }
                }
                RaisePropertyChanged(() => SupBillWorkState);
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Builds the saved visit treatment summary selection, but only when a superbill id exists
        /// and the saved summary has surgeries. The groups use the same Surgery objects as
        /// SelectedSurgeryItems, so marking an item in a group marks it in that list as well.
        /// </summary>
        public async Task GetTreatmentSummary()
        {
            if (Parameter.SuperBillId.HasValue)
            {
                var TreatmentSummaryTemp = await _superbillService.GetTreatmentSummary(Parameter.SuperBillId);

                if (TreatmentSummaryTemp != null && TreatmentSummaryTemp.Surgeries != null && TreatmentSummaryTemp.Surgeries.Count > 0)
                {
                    SelectedSurgeryItems = TreatmentSummaryTemp.Surgeries;
                    var grpData = TreatmentSummaryTemp.Surgeries.GroupBy(g => new { g.GroupId, g.GroupName })
                        .Select(s => new GroupedSurgeryList
                        {
                            HeaderName = $"{s.Key.GroupName}",
                            Surgeries = s.ToList()
                        }).ToList();

                    if (grpData != null)
                    {
                        var existingCPTs = grpData;

                        foreach (var cpt in TreatmentSummaryTemp.Surgeries)
                        {
                            // A row with a positive Id and no comment is a selected CPT code; any
                            // other row carries the summary comment, and the last such row wins.
                            if (cpt.Id > 0 && cpt.Comments == null)
                            {
                                // For these appointment type ids a code is matched on Id alone, so
                                // the first group holding that Id is marked; for other types both
                                // Id and GroupId must match. Either way only the first match is
                                // marked.
                                if (Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 9 ||
                                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 12 ||
                                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 40 ||
                                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 11 ||
                                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 33
                                    )
                                {
                                    foreach (var ecpt in existingCPTs)
                                    {
                                        var exCpt = ecpt.Surgeries.Where(es => es.Id == cpt.Id).FirstOrDefault();

                                        if (exCpt != null)
                                        {
                                            exCpt.Selected = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (var ecpt in existingCPTs)
                                    {
                                        var exCpt = ecpt.Surgeries.Where(es => es.Id == cpt.Id && es.GroupId == cpt.GroupId).FirstOrDefault();

                                        if (exCpt != null)
                                        {
                                            exCpt.Selected = true;
                                            break;
                                        }
                                    }
                                }

                            }
                            else
                            {
                                VisitActivitySummaryComment = cpt.Comments;
                            }
                        }

                        // The selection is cleared and then set, so any handler watching this
                        // property runs once for each assignment.
                        SelectedGroupedSurgeryLists = null;

                        var g = existingCPTs.Distinct().ToList();
                        SelectedGroupedSurgeryLists = g;
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds the grouped selection from a flat list, one group per GroupId and GroupName
        /// pair, in order of first appearance.
        /// </summary>
        public void UpdateSelectedGroupedSurgeryList(List<Surgery> _selectedSurgeryItems)
        {
            SelectedGroupedSurgeryLists = _selectedSurgeryItems.GroupBy(g => new { g.GroupId, g.GroupName })
                        .Select(s => new GroupedSurgeryList
                        {
                            HeaderName = $"{s.Key.GroupName}",
                            Surgeries = s.ToList()
                        }).ToList();
        }

        /// <summary>
        /// Fetches X-ray CPT codes for the search text and, when a superbill id exists, marks every
        /// code whose CPT matches one saved for this superbill. Matching is by CPT value, and only
        /// the first master entry with that value is marked. The list is assigned after marking, so
        /// bound views get it with the marks already set. Errors are passed to PostException and
        /// leave XRaySurgeries as it was.
        /// </summary>
        public async Task GetXRayCPTCodes(string searchString)
        {
            try
            {

                var SurgeryMasterList = await _superbillService.GetSuperBillXRayCPTCodes(searchString);
                if (Parameter.SuperBillId.HasValue && SurgeryMasterList != null)
                {
                    var ExistingCPTs = await _superbillService.GetXRayCPTCodes(Parameter.SuperBillId);

                    if (ExistingCPTs != null && ExistingCPTs.Surgeries != null && ExistingCPTs.Surgeries.Count > 0 && (SurgeryMasterList != null && SurgeryMasterList.Surgeries.Count > 0))
                    {
                        foreach (var esurg in ExistingCPTs.Surgeries)
                        {
                            var exCpt = SurgeryMasterList.Surgeries.Where(es => es.CPT == esurg.CPT).FirstOrDefault();

                            if (exCpt != null)
                            {
                                exCpt.Selected = true;
                            }
                        }
                    }
                }
                XRaySurgeries = SurgeryMasterList;
                        
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Each of the two master lists is fetched only while its property is null, so marks set on
        /// body parts and sides survive later calls.
        /// </summary>
        public async Task GetCheifcomplaintBodyPartsMasterData()
        {
            var ChiefComplaintBodyPartList = ChiefComplaintBodyParts == null ? (await _superbillService.GetChiefComplaintBodyParts()) : ChiefComplaintBodyParts;
            ChiefComplaintBodyParts = ChiefComplaintBodyPartList;

            var ChiefComplaintBodyPartSideList = ChiefComplaintBodyPartSides == null ? (await _superbillService.ChiefComplaintBodyPartSideList()) : ChiefComplaintBodyPartSides;
            ChiefComplaintBodyPartSides = ChiefComplaintBodyPartSideList;
        }

        /// <summary>
        /// Builds the diagnosis-and-progress list once, while it is still null. The diagnosis and
        /// the full surgery list are loaded first, because body-part marks and surgery links below
        /// depend on them. The previous appointment's rows are the base list; this superbill's
        /// saved rows either update the base row with the same body part and side or are appended
        /// flagged IsNewlyAdded. The result then marks body parts and sides in the diagnosis list
        /// and refreshes the treatment summary links.
        /// </summary>
        public async Task GetSupBIllDiagnosisAndProgress()
        {
            try
            {                
                if (SupBIllExistingDiagnosisAndProgress == null)
                {
                    await GetSuperBillDiagnosis();
                    await GetSurgeriesMasterData(null,false);
                    SupBIllExistDiagnosisAndProgress supBIllExistDiagnosisAndProgressTempObj = null;
                    if(!_isExistingDiagnosisAndProgressLoaded)
                    {
                        SupBIllExistDiagnosisAndProgress existingDiagnosisAndProgress = await _superbillService.SuperBillDiagnosisAndProgressList(Parameter.AppointmentId);
                        supBIllExistDiagnosisAndProgressTempObj = existingDiagnosisAndProgress;
                        _isExistingDiagnosisAndProgressLoaded = true;
                    }

                    if(supBIllExistDiagnosisAndProgressTempObj == null)
                    {
                        supBIllExistDiagnosisAndProgressTempObj = new SupBIllExistDiagnosisAndProgress();
                    }

                    SupBIllExistDiagnosisAndProgress supBIllupdatedExistDiagnosisAndProgressTempObj = new SupBIllExistDiagnosisAndProgress();

                    // The superbill id is passed even when it has no value; whatever the service
                    // returns is only used when its list has rows.
                    supBIllupdatedExistDiagnosisAndProgressTempObj = await _superbillService.GetSupBillExistingDiagnosisAndProgress(Parameter.SuperBillId);

                    if (supBIllupdatedExistDiagnosisAndProgressTempObj != null && supBIllupdatedExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList != null && supBIllupdatedExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.Count > 0)
                    {
                        supBIllupdatedExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.ForEach(cdp => {
                            // A saved row matches a base row by body part id and side id together;
                            // the saved values go into the New fields, while the base row keeps
                            // the previous appointment's values.
                            var dp = supBIllExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.Where(dp => dp.BodyPartId.Equals(cdp.BodyPartId) && dp.BodypartSideId.Equals(cdp.BodypartSideId)).FirstOrDefault();
                            if (dp != null)
                            {
                                dp.NewDegreeOfDisabilityId = cdp.DegreeOfDisabilityId;
                                dp.NewDegreeOfDisabilityName = cdp.DegreeOfDisabilityName;
                                dp.NewDisabilityTypeId = cdp.DisabilityTypeId;
                                dp.NewDisabilityTypeName = cdp.DisabilityTypeName;
                                dp.NewProgressId = cdp.ProgressId;
                                dp.NewProgressName = cdp.ProgressName;
                                dp.PainScaleCode = cdp.PainScaleName;
                                dp.BodyPartPainScales = cdp.BodyPartPainScales;
                                dp.BodyPartSurgeries = cdp.BodyPartSurgeries;
                            }
                            else
                            {
                                supBIllExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.Add(new SupBIllExistingDiagnosisAndProgress
                                {
                                    AppointmentDate = cdp.AppointmentDate,
                                    BodyPartId = cdp.BodyPartId,
                                    BodyPartName = cdp.BodyPartName,
                                    BodypartSideId = cdp.BodypartSideId,
                                    BodypartSideName = cdp.BodypartSideName,                                   
                                    NewDegreeOfDisabilityId = cdp.DegreeOfDisabilityId,
                                    NewDegreeOfDisabilityName = cdp.DegreeOfDisabilityName,
                                    NewDisabilityTypeId = cdp.DisabilityTypeId,
                                    NewDisabilityTypeName = cdp.DisabilityTypeName,
                                    NewProgressId = cdp.ProgressId,
                                    NewProgressName = cdp.ProgressName,
                                    PainTypeId = cdp.PainTypeId,
                                    PainLevelId = cdp.PainLevelId,
                                    PainScaleCode = cdp.PainScaleName,
                                    BodyPartPainScales = cdp.BodyPartPainScales,
                                    BodyPartSurgeries = cdp.BodyPartSurgeries,
                                    IsNewlyAdded = true
                                });
                            }

                            // Body part 13 with side 4 carries the comment that
                            // SaveDiagnosisAndProgress writes back; only a non-null comment is
                            // copied.
                            if (cdp.BodyPartId.Equals(13))
                            {
                                if (cdp.BodypartSideId.Equals(4))
                                {
                                    if (cdp.Comments != null)
                                    {
                                        ExistingDPOthersComment = cdp.Comments;
                                    }
                                }
                            }
                        });
                    }

                    // Every body part in the merged list is marked as selected in the diagnosis
                    // list, with its sides active, so the diagnosis section shows them too. Unlike
                    // GetSuperBillDiagnosis, this does not set IsNew.
                    if (supBIllExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList != null && supBIllExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.Count > 0)
                    {
                        supBIllExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.ForEach(eb =>
                        {
                            var cbp = ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(c => c.Id == eb.BodyPartId).FirstOrDefault();

                            if (cbp != null)
                            {
                                cbp.IsSelected = true;

                                var side = supBIllExistDiagnosisAndProgressTempObj.DiagnosisAndProgressList.Where(bp => bp.BodyPartId == eb.BodyPartId).Select(s => s.BodypartSideId).Distinct().ToList();

                                side.ForEach(bd => {
                                    var chiefComplaintBodyPartSide = cbp.ChiefComplaintBodyPartSidesList.Where(bps => bps.Id == bd).FirstOrDefault();
                                    if(chiefComplaintBodyPartSide != null)
                                    {
                                        chiefComplaintBodyPartSide.IsActive = true;
                                    }
                                });


                                cbp.DiagnosisCodes = string.Join(", ", cbp.DiagnosisCodeList.Select(s => s.ICD10 + "~" + s.Name).ToArray());
                            }
                        });
                    }

                    // The pain type and pain level lists are fetched only once per instance.
                    if (BodyPartPainTypeAndPainLevelLists == null)
                    {
                        BodyPartPainTypeAndPainLevelLists = await _superbillService.BodyPartPainTypeAndPainLevelList();
                    }

                    SupBIllExistingDiagnosisAndProgress = supBIllExistDiagnosisAndProgressTempObj;

                    if (SupBIllExistingDiagnosisAndProgress == null && SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList == null)
                    {                        
                        await UpdateVisitActivityTreatmentSummaryFromPT(true);                        
                    }
                    else
                    {
                        // Relinks treatment summary surgeries to body parts from the merged list;
                        // this only has an effect for the appointment types checked in that
                        // method.
                        await UpdateVisitActivityTreatmentSummaryFromPT();
                    }
                }
            }
            catch (Exception ex)
            {
                // The flag is cleared only when no result was stored, so a failed first load can
                // fetch the previous appointment's data again on the next call.
                if (SupBIllExistingDiagnosisAndProgress == null)
                {
                    _isExistingDiagnosisAndProgressLoaded = false;
                }
                PostException(ex);
            }
        }

        /// <summary>
        /// Saves the one section whose position equals sectionID; it returns false when there is no
        /// superbill id, no section has that position, or the name matches no branch. Names are
        /// matched against the enumeration names after removing spaces (or hyphens for X-ray), so
        /// "Work Status" becomes WorkStatus and a name such as X-Ray becomes XRay. The Notes name
        /// is compared unchanged. A branch counts as saved only when the response status code is
        /// 200, and the loop stops at the first matching section.
        /// </summary>
        public async Task<bool> SaveSuperBill(object obj, int sectionID)
        {
            bool result = false;

            if(Parameter.SuperBillId != null)
            {
                foreach (SuperBillSections section in SuperBillSections.SuperBillSectionsList)
                {
                    if (sectionID == section.OrderNo)
                    {
                        if (section.Name.Replace(" ", "") == Utility.Enumeration.SuperBillingSectionList.RecommendedTreatmentPlan.ToString())
                        {
                            // The plan must already have been loaded by
                            // GetSuperBillRecommendedTreatmentPlan; the creator and superbill id
                            // are stamped on it just before posting.
                            SuperBillPlannedAppointments.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                            SuperBillPlannedAppointments.SupBillDetailsId = Parameter.SuperBillId;
                            result = ((await _superbillService.PostSuperBillPlannedAppointments(SuperBillPlannedAppointments)).Header.StatusCode.Equals(200));
                        }

                        if (section.Name.Replace(" ", "") == Utility.Enumeration.SuperBillingSectionList.WorkStatus.ToString())
                        {
                            result = await SaveWorkStatus();
                        }

                        if (section.Name.Replace(" ", "") == Utility.Enumeration.SuperBillingSectionList.VisitActivityTreatmentSummary.ToString())
                        {
                            TreatmentSummary.SupBillDetailsId = Parameter.SuperBillId;
                            result = ((await _superbillService.PostSuperBillTreatmentSummary(TreatmentSummary)).Header.StatusCode.Equals(200));
                        }

                        // The X-ray branch posts SuperBillDiagnosisBodyParts through the
                        // diagnostic test endpoint; that object is the one SaveDiagnosis stores
                        // from its last response.
                        if (section.Name.Replace("-", "") == Utility.Enumeration.SuperBillingSectionList.XRay.ToString())
                        {
                            SuperBillDiagnosisBodyParts.SupBillDetailsId = Parameter.SuperBillId;
                            result = ((await _superbillService.PostSuperBillDiagnosticTest(SuperBillDiagnosisBodyParts)).Header.StatusCode.Equals(200));
                        }
                        if (section.Name == Utility.Enumeration.SuperBillingSectionList.Notes.ToString() )
                        {
                            SupBillWorkState.SuperbillDetailsid = Parameter.SuperBillId;
                            result = ((await _superbillService.SaveSuperBillDetails(SupBillWorkState)).Header.StatusCode.Equals(200));
                        }
                        if (section.Name.Replace(" ", "") == Utility.Enumeration.SuperBillingSectionList.Diagnosis.ToString())
                        {
                           result = await SaveDiagnosis();
                        }

                        if (section.Name.Replace(" ", "") == Utility.Enumeration.SuperBillingSectionList.DiagnosticTest.ToString())
                        {
                            // Only this branch uses obj, which must be a
                            // SuperBillDiagnosisBodyParts; any other type makes the cast throw.
                            var superBillDiagnosisBodyPartsObj = (SuperBillDiagnosisBodyParts)obj;
                            superBillDiagnosisBodyPartsObj.SupBillDetailsId = Parameter.SuperBillId;
                            result = ((await _superbillService.PostSuperBillDiagnosticTest(superBillDiagnosisBodyPartsObj)).Header.StatusCode.Equals(200));
                        }

                        break;
                    }
                }
            }
                       
            return result;
        }

        /// <summary>
        /// Uploads a generated report and records it on the device whether or not the upload works.
        /// The base64 content is posted with dictation type 2; on status 200 the server's
        /// DictationId is stored on the schedule, so later uploads for this appointment send that
        /// id. The local record is built after the upload so it carries that id and the upload
        /// result.
        /// </summary>
        public async Task<Model.Dictation> SaveDictation(string FileBase64String, int? DictationStatusId, string PhysicalFilePath, string FileName)
        {
            string fileName = FileName;
            var dictation = new Model.Dictation
            {
                EpisodeId = Parameter.DictationViewModel.Parameters.Schedule.EpisodeId,
                StatusId = DictationStatusId,
                AttachmentContent = FileBase64String,
                AttachmentName = fileName,
                DictationId = Parameter.DictationViewModel.Parameters.Schedule.DictationId,
                EpisodeAppointmentRequestId = Parameter.AppointmentId,
                AttachmentType = "application/pdf",
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                DictationTypeId = 2, //MR report (Medical Report)
            };

            var isUploaded = false;
            var dictationResponse = await _dictationService.PostDictation(dictation);

            if (dictationResponse != null)
            {
                if (dictationResponse.Header.StatusCode.Equals(200))
                {
                    isUploaded = true;
                    Parameter.DictationViewModel.Parameters.Schedule.DictationId = dictationResponse.DictationId;
                }
            }

            var dictationFile = new Model.DB.Dictation
            { 
                EpisodeId = Parameter.DictationViewModel.Parameters.Schedule.EpisodeId,
                StatusId = DictationStatusId,
                PhysicalFileName = PhysicalFilePath,
                AttachmentName = PhysicalFilePath,
                FileName = fileName,
                DisplayFileName = fileName,
                DictationId = Parameter.DictationViewModel.Parameters.Schedule.DictationId,
                EpisodeAppointmentRequestId = Parameter.AppointmentId,
                AttachmentType = "application/pdf",
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                CreatedDate = DateTime.UtcNow,
                UploadedToServer = isUploaded,
                DictationTypeId = 2, //MR report (Medical Report)
            };

            // The local record is keyed by appointment id and file path: the first save inserts
            // it, and later saves of the same file only update UploadedToServer.
            var dbDictation = await _dictationRepository.GetDictationAsync(Parameter.AppointmentId, PhysicalFilePath);

            if (dbDictation == null)
            {
                await _dictationRepository.SaveDictationAsync(dictationFile);
            }
            else
            {
                dbDictation.UploadedToServer = isUploaded;
                await _dictationRepository.UpdateDictationAsync(dbDictation);
            }

            // Tells the owning dictation view model about the new status so its display changes
            // without a reload.
            Parameter.DictationViewModel.UpdateDictationStatusName(DictationStatusId);

            // Returns the service response as it came back; it may be null, and the caller must
            // check Header.StatusCode.
            return dictationResponse;
        }

        /// <summary>
        /// Stamps the current superbill id on the work status before posting; returns true only for
        /// status 200.
        /// </summary>
        public async Task<bool> SaveWorkStatus()
        {
            SupBillWorkState.SuperbillDetailsid = Parameter.SuperBillId;
            return ((await _superbillService.SaveSuperBillDetails(SupBillWorkState)).Header.StatusCode.Equals(200));
        }

        /// <summary>
        /// Turns the selected body parts into two lists: one row per active side, and one row per
        /// side and diagnosis code. A part with 2 active sides and 3 codes gives 2 side rows and 6
        /// code rows. A part with no active side gets one side row and one code row per code, using
        /// the DiagnosisOthers side id. The posted response is kept in SuperBillDiagnosisBodyParts,
        /// and its status code decides the result.
        /// </summary>
        public async Task<bool> SaveDiagnosis()
        {
            if (Parameter.SuperBillId.HasValue)
            {
                var dSuperBillDiagnosisBodyParts = new SuperBillDiagnosisBodyParts();

                var bodyParts = new List<BodyPart>();
                var diagnosisCodeBodyParts = new List<BodyPart>();

                ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(part => part.IsSelected.Equals(true)).ToList().ForEach(bp =>
                {
                    var bpsides = bp.ChiefComplaintBodyPartSidesList.Where(s => s.IsActive).ToList();

                    if(bpsides != null && bpsides.Count > 0)
                    {
                        bpsides.ForEach(side => {
                            if (bp.DiagnosisCodeList != null && bp.DiagnosisCodeList.Count > 0)
                            {
                                bp.DiagnosisCodeList.ForEach(dc => {
                                    diagnosisCodeBodyParts.Add(new BodyPart
                                    {
                                        BodyPartId = bp.Id,
                                        BodyPartSideId = side.Id,
                                        DiagnosisId = dc.Id,
                                        DiagnosisCode = dc.ICD10,
                                        DiagnosisName = dc.Name,
                                        SnomedCode = dc.SnomedCode
                                    });
                                });
                            }

                            bodyParts.Add(new BodyPart
                            {
                                BodyPartId = bp.Id,
                                BodyPartSideId = side.Id
                            });
                        });
                    }
                    else
                    {
                        if (bp.DiagnosisCodeList != null && bp.DiagnosisCodeList.Count > 0)
                        {
                            bp.DiagnosisCodeList.ForEach(dc => {
                                diagnosisCodeBodyParts.Add(new BodyPart
                                {
                                    BodyPartId = bp.Id,
                                    BodyPartSideId = Convert.ToInt32(Utility.Enumeration.DiagnosisOthers.BodypartSideId),
                                    DiagnosisId = dc.Id,
                                    DiagnosisCode = dc.ICD10,
                                    DiagnosisName = dc.Name,
                                    SnomedCode = dc.SnomedCode
                                });
                            });
                        }

                        bodyParts.Add(new BodyPart
                        {
                            BodyPartId = bp.Id,
                            BodyPartSideId = Convert.ToInt32(Utility.Enumeration.DiagnosisOthers.BodypartSideId)
                        });
                    }
                });

                // The comment goes on the body part 13 side 4 row, which is created when the
                // selection does not already contain it; GetSuperBillDiagnosis reads it back from
                // that row.
                if (!string.IsNullOrEmpty(DiagnosisComment))
                {
                    var d = bodyParts.Where(bp => bp.BodyPartId.Equals(13) && bp.BodyPartSideId.Equals(4)).FirstOrDefault();


                    if (d != null)
                    {
                        d.Comments = DiagnosisComment;
                    }
                    else
                    {
                        bodyParts.Add(new BodyPart
                        {
                            BodyPartId = 13,
                            BodyPartSideId = 4,
                            Comments = DiagnosisComment
                        });
                    }
                }

                dSuperBillDiagnosisBodyParts.BodyParts = bodyParts;
                dSuperBillDiagnosisBodyParts.DiagnosisBodyParts = diagnosisCodeBodyParts;
                dSuperBillDiagnosisBodyParts.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                dSuperBillDiagnosisBodyParts.SupBillDetailsId = Parameter.SuperBillId;

                SuperBillDiagnosisBodyParts = await _superbillService.PostSuperBillDiagnosis(dSuperBillDiagnosisBodyParts);
            }

            // Reads the status from the last stored response, so without a superbill id it reports
            // on whatever was saved before, if anything.
            return (SuperBillDiagnosisBodyParts.Header.StatusCode.Equals(200));

        }

        /// <summary>
        /// Skipped for appointment type 6. Each merged row becomes one pain-type record holding the
        /// New values under the plain field names, plus one record per pain scale and one per
        /// linked CPT code. CPT records use the row's body part and side; pain-scale records use
        /// the scale's own. It needs the merged list to be loaded, since its row count is read
        /// directly. After posting, treatment summary links are refreshed even when there was
        /// nothing to post.
        /// </summary>
        public async Task SaveDiagnosisAndProgress()
        {
            if(Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId != 6)
            {
                if (SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Count > 0)
                {
                    SuperBillDiagnosisAndProgressListViewModel = new SuperBillDiagnosisAndProgressListViewModel();

                    foreach (var UP in SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList)
                    {
                        var DPBodyPart = new SupBIllExistingDiagnosisAndProgress();

                        DPBodyPart.AppointmentDate = UP.AppointmentDate;
                        DPBodyPart.BodyPartId = UP.BodyPartId;
                        DPBodyPart.BodypartSideId = UP.BodypartSideId;
                        DPBodyPart.DisabilityTypeId = UP.NewDisabilityTypeId;
                        DPBodyPart.DegreeOfDisabilityId = UP.NewDegreeOfDisabilityId;
                        DPBodyPart.ProgressId = UP.NewProgressId;
                        DPBodyPart.IsNewlyAdded = UP.IsNewlyAdded;

                        SuperBillDiagnosisAndProgressListViewModel.BodyPartPainType.Add(DPBodyPart);

                        if (UP.BodyPartPainScales != null && UP.BodyPartPainScales.Count > 0)
                        {
                            foreach (var bp in UP.BodyPartPainScales)
                            {
                                var DPBodyPartPainScales = new SupBIllExistingDiagnosisAndProgress();

                                DPBodyPartPainScales.BodyPartId = bp.BodyPartId;
                                DPBodyPartPainScales.BodypartSideId = bp.BodypartSideId;
                                DPBodyPartPainScales.PainLevelId = bp.PainLevelId;
                                DPBodyPartPainScales.PainTypeId = bp.PainTypeId;

                                SuperBillDiagnosisAndProgressListViewModel.BodyPartPainScale.Add(DPBodyPartPainScales);
                            }
                        }

                        if (UP.BodyPartSurgeries != null && UP.BodyPartSurgeries.Count > 0)
                        {
                            foreach (var cpt in UP.BodyPartSurgeries)
                            {
                                var DPBodyPartSurgeries = new SupBIllExistingDiagnosisAndProgress();

                                DPBodyPartSurgeries.BodyPartId = UP.BodyPartId;
                                DPBodyPartSurgeries.BodypartSideId = UP.BodypartSideId;
                                DPBodyPartSurgeries.SurgeryId = cpt.Id;
                                DPBodyPartSurgeries.SurgeryCPTCode = cpt.CPT;

                                SuperBillDiagnosisAndProgressListViewModel.BodyPartCPT.Add(DPBodyPartSurgeries);
                            }
                        }
                    }

                    // The comment goes on the newly added body part 13 side 4 record, or on an
                    // extra record that has only body part 13 and the comment when there is none.
                    if (!string.IsNullOrEmpty(ExistingDPOthersComment))
                    {
                        var o = SuperBillDiagnosisAndProgressListViewModel.BodyPartPainType.Where(bp => bp.BodyPartId.Equals(13) && bp.BodypartSideId.Equals(4) && bp.IsNewlyAdded.Equals(true)).FirstOrDefault();

                        if (o != null)
                        {
                            o.Comments = ExistingDPOthersComment;
                        }
                        else
                        {
                            var b = new SupBIllExistingDiagnosisAndProgress();
                            b.BodyPartId = 13;
                            b.Comments = ExistingDPOthersComment;
                            SuperBillDiagnosisAndProgressListViewModel.BodyPartPainType.Add(b);
                        }
                    }

                    SuperBillDiagnosisAndProgressListViewModel.SupBillDetailsId = Parameter.SuperBillId;
                    SuperBillDiagnosisAndProgressListViewModel.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                    await _superbillService.PostSuperBillDiagnosisAndProgress(SuperBillDiagnosisAndProgressListViewModel);
                }

                await UpdateVisitActivityTreatmentSummaryFromPT();
            }
        }

        /// <summary>
        /// A body part counts as selected exactly when at least one of its sides is active, so
        /// deactivating the last side deselects it.
        /// </summary>
        public async Task UpdatedBodypartsBySide()
        {
            try
            {
                foreach (var cbp in ChiefComplaintBodyParts.ChiefComplaintBodyPartsList)
                {
                    if (cbp.ChiefComplaintBodyPartSidesList.Where(b => b.IsActive.Equals(true)).Count() > 0)
                    {
                        cbp.IsSelected = true;
                    }
                    else
                    {
                        cbp.IsSelected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Brings the diagnostic test groups in line with the diagnosis section, loading them first
        /// when none are passed. Each new, selected body part with an active side gets one
        /// unselected entry under each of the four headers, unless that header already has a new
        /// entry with the same id. Entries whose body part is no longer selected are then dropped.
        /// For example, selecting body part 5 with its left side active adds four entries;
        /// deselecting it later removes id 5 from every group.
        /// </summary>
        public async Task UpdateDaignosisToDiagnosticTest(List<GroupedChiefComplaintBodyPart> gccBP = null)
        {
            if(gccBP == null)
            {
                var GroupedCheifComplaintBodypartList = await LoadDiagnosisTestAPI();
                gccBP = GroupedCheifComplaintBodypartList; 
            }

            var NewSideBodyParts = ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(sbp => sbp.IsSelected.Equals(true) && sbp.IsNew.Equals(true)).ToList();

            if (NewSideBodyParts != null)
            {
                foreach(var headerName in DiagnosticTestHeader)
                {
                    NewSideBodyParts.ForEach(cccbp => {
                        var activeBodyParts = cccbp.ChiefComplaintBodyPartSidesList.Where(side => side.IsActive.Equals(true)).FirstOrDefault();

                        if (activeBodyParts != null)
                        {
                            var GroupedCheifComplaintBodypart = gccBP.Where(g => g.HeaderName.Equals(headerName.Name)).First();

                            if(GroupedCheifComplaintBodypart.ChiefComplaintBodyPartsList.Where(b => b.Id == cccbp.Id && b.IsNew.Equals(true)).FirstOrDefault() == null)
                            {
                                GroupedCheifComplaintBodypart.ChiefComplaintBodyPartsList.Add(new ChiefComplaintBodyPart
                                {
                                    DiagnosisCodes = cccbp.DiagnosisCodes,
                                    DiagnosticTestCategoryId = DiagnosticTestHeader.Where(d => d.Name.Equals(headerName.Name)).First().Id,
                                    DiagnosticTestStatusId = cccbp.DiagnosticTestStatusId,
                                    Id = cccbp.Id,
                                    IsNew = cccbp.IsNew,
                                    IsSelected = false,
                                    Name = cccbp.Name
                                });
                            }
                        }
                    });
                }
            }

            var bpToRemove = new List<int>();
            // Only new entries are checked, but removal is by id, so a previous-appointment entry
            // with the same body part id is removed as well.
            gccBP.SelectMany(s => s.ChiefComplaintBodyPartsList).Where(b => b.IsNew.Equals(true)).ToList().ForEach(item => {
                if (ChiefComplaintBodyParts.ChiefComplaintBodyPartsList.Where(cc => cc.Id.Equals(item.Id) && cc.IsSelected.Equals(true)).FirstOrDefault() == null)
                {
                    bpToRemove.Add(item.Id);
                }
            });

            gccBP.ForEach(g => {
                g.ChiefComplaintBodyPartsList.RemoveAll(b => bpToRemove.Contains(b.Id));
            });

            GroupedChiefComplaintBodyParts = gccBP;
        }

        /// <summary>
        /// Runs only for these appointment type ids: it links selected treatment summary surgeries
        /// to the diagnosis-and-progress body parts that list them. ForceUpdate loads the
        /// diagnosis-and-progress data first when it is missing. The result is published as
        /// GroupedSurgeryUpdatedLists, which is the same list object as the selection, so the
        /// change is raised by hand.
        /// </summary>
        public async Task UpdateVisitActivityTreatmentSummaryFromPT(bool ForceUpdate = false)
        {
            if (
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 9 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 12 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 40 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 11 ||
                    Parameter.DictationViewModel.Parameters.Schedule.AppointmentTypeId == 33
                    ) {

                if (ForceUpdate)
                {                    
                    if (SupBIllExistingDiagnosisAndProgress == null || SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList == null)
                    {
                        await GetSupBIllDiagnosisAndProgress();
                    }
                }

                if(SupBIllExistingDiagnosisAndProgress != null && SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList != null && SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Count > 0)
                {
                    if (SelectedGroupedSurgeryLists != null)
                    {
                     // Links from the last run are cleared first: every surgery with a body part
                     // is deselected and unlinked, while surgeries without a body part keep their
                     // Selected flag.
                     SelectedGroupedSurgeryLists.SelectMany(s => s.Surgeries).ToList().ForEach(sl => {
                            if (sl.BodyPartId != null)
                            {
                                sl.Selected = false;
                                sl.BodyPartId = null;
                                sl.BodypartSideId = null;
                            }
                        });
                    }
                    SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.ForEach(e => {
                      
                        if (e.BodyPartSurgeries != null && e.BodyPartSurgeries.Count > 0)
                        {
                            e.BodyPartSurgeries.ForEach(cpt => {

                                if (SelectedGroupedSurgeryLists != null)
                                {
                                    // Matching is by Id, and a surgery listed under several rows
                                    // ends up linked to the last row that lists it.
                                    SelectedGroupedSurgeryLists.SelectMany(s => s.Surgeries).ToList().ForEach(sl => {
                                        if (sl.Id == cpt.Id)
                                        {
                                            sl.Selected = true;
                                            sl.BodyPartId = e.BodyPartId;
                                            sl.BodypartSideId = e.BodypartSideId;
                                        }
                                    });
                                }
                            });
                        }
                           
                    });
                }
                GroupedSurgeryUpdatedLists = SelectedGroupedSurgeryLists;
                RaisePropertyChanged(() => GroupedSurgeryUpdatedLists);
            }
        }

        /// <summary>
        /// Removes the surgery, matched by Id, from every body part's surgery list, then publishes
        /// the same object under a second property with an explicit notification, because that
        /// property holds the same reference.
        /// </summary>
        public void UpdateDiagnosisAndProgressCptFromTreatmentSummary(Surgery surgery)
        {
            if (SupBIllExistingDiagnosisAndProgress != null && SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList != null)
            {
                SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.ForEach(e => {

                    if (e.BodyPartSurgeries != null && e.BodyPartSurgeries.Count > 0)
                    {
                        e.BodyPartSurgeries.RemoveAll(b => surgery.Id.Equals(b.Id));
                    }
                });
            }
            SupBIllUpdatedExistingDiagnosisAndProgress = SupBIllExistingDiagnosisAndProgress;
            RaisePropertyChanged(() => SupBIllUpdatedExistingDiagnosisAndProgress);
        }

        /// <summary>
        /// Adds the body part with its first active side to the diagnosis-and-progress list as a
        /// new row, but only once that list is loaded. The body part must have an active side,
        /// because the side's id and name are read without a null check.
        /// </summary>
        public void UpdateDiagnosisAndProgressFromDiagnosis(ChiefComplaintBodyPart ccbp)
        {
            var side = ccbp.ChiefComplaintBodyPartSidesList.Where(side => side.IsActive.Equals(true)).FirstOrDefault();

            if (SupBIllExistingDiagnosisAndProgress != null)
            {
                SupBIllExistingDiagnosisAndProgress.DiagnosisAndProgressList.Add(new SupBIllExistingDiagnosisAndProgress
                {
                    BodyPartId = ccbp.Id,
                    BodyPartName = ccbp.Name,
                    BodypartSideId = side.Id,
                    BodypartSideName = side.Name,
                    IsNewlyAdded = true
                });
            }
        }
    }
}
