/*
 * Backs a quick-appointment form: it loads lookup lists from the quick-appointment service, turns
 * each list into picker names, maps the chosen name back to an id, and posts the collected fields
 * as one appointment request. Initialize loads the lists. Each list setter then rebuilds its names
 * list, which resets the choice to "Select", which in turn recomputes the id by a name lookup.
 * Choosing a practice location starts a background fetch of that location's providers, which
 * replaces the provider list and clears the provider choice. Patient search and posting each run a
 * validator first, which alerts on the first missing field and stops. After a successful post the
 * user is sent to the telemedicine or schedule view unless IsNavigatedToBack is set.
 */
using AppointmentType = Dratador.Mobile.Core.Model.AppointmentType;
using CaseType = Dratador.Mobile.Core.Model.CaseType;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using static Dratador.Mobile.Core.Utility.Constants;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Every selectable field is held as a source list, a names list, a chosen name and an id. The
    /// id is what validation and the request use.
    /// </summary>
    public class QuickAppointmentViewModel : BaseViewModel, IQuickAppointmentViewModel
    {
        /// <summary>
        /// Sent with the request. When true, both validators also require a date of birth.
        /// </summary>
        public bool IsNewPatient { get; set; }
        public bool IsNewCase { get; set; }
        /// <summary>
        /// When true, a successful post returns without navigating anywhere.
        /// </summary>
        public bool IsNavigatedToBack { get; set; }
        /// <summary>
        /// Picks the telemedicine view rather than the schedule view as the target after a
        /// successful post.
        /// </summary>
        public bool IsNavigatedFromTelemedicine { get; set; }

        #region Private
        public IQuickAppointmentService _quickAppointmentService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IMasterDataService _masterDataService;

        /// <summary>
        /// The names list holds the item names with "Select" at index 0. The id is whatever the
        /// name lookup found, or the lookup's default when nothing matched.
        /// </summary>
        private List<CaseType> _caseTypes;
        private List<string> _caseTypeNames;
        private string _caseTypeName;
        private int? _caseTypeId;

        private List<State> _caseTypeStates;
        private List<string> _caseTypeStateNames;
        private string _caseTypeStateName;
        private int? _caseTypeStateId;

        private List<AppointmentType> _appointmentTypes;
        private List<string> _appointmentTypeNames;
        private string _appointmentTypeName;
        private int? _appointmentTypeId;

        private List<Provider> _providers;
        private List<string> _providerNames;
        private string _providerName;
        private int? _providerId;

        private List<Location> _practiceLocations;
        private List<string> _practiceLocationNames;
        private string _practiceLocationName;
        private int? _practiceLocationId;

        /// <summary>
        /// Time slots have no name-building cascade: this class never fills the slot names or the
        /// slot id itself, so they must be set through their properties.
        /// </summary>
        private List<AppointmentTimeSolt> _appointmentTimeSlots;
        private List<string> _appointmentTimeSlotNames;
        private string _appointmentTimeSlotName;
        private int? _appointmentTimeSlotId;

        private List<QuickAppointmentPatient> _searchedExistingPatients;

        private string _firstName;
        private string _lastName;
        private string _dateOfBirth;
        private string _gender;
        private string _dateOfAccident;

        /// <summary>
        /// Joined with the chosen slot name to form the posted appointment date string.
        /// </summary>
        private string _dateOfService;
        /// <summary>
        /// Episode and patient ids are sent as they stand; this class never assigns them.
        /// </summary>
        private long? _episodeId;
        private long? _patientId;
        private string _reasonForNewPatient;
        #endregion // Private

        #region Constructor
        public QuickAppointmentViewModel(IMvxMessenger messenger, IQuickAppointmentService quickAppointmentService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IConnectionService connectionService, IMasterDataService masterDataService) : base(messenger)
        {
            _quickAppointmentService = quickAppointmentService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _connectionService = connectionService;
            _masterDataService = masterDataService;
        }
        #endregion // Constructor

        public override async Task Initialize()
        {
            await base.Initialize();
            // Assigning each loaded list runs its setter cascade, so the pickers start on "Select"
            // once this completes.
            await LoadQuickAppointmentData();
        }

        #region Data Load
        /// <summary>
        /// Lists load one after another. An exception stops the sequence at that point and goes to
        /// PostException, leaving the later lists null. Because each list is fetched only while its
        /// property is still null, a later call requests only what is missing.
        /// </summary>
        public async Task LoadQuickAppointmentData()
        {
            try
            {
                if (CaseTypes == null)
                {
                    CaseTypeList caseTypeList = await _quickAppointmentService.GetQuickAppointmentCaseTypes();
                    // Only a non-null list is assigned, because the setter projects names from the
                    // list and would throw on null.
                    if (caseTypeList?.CaseTypes != null)
                        CaseTypes = caseTypeList?.CaseTypes;
                }

                if (CaseTypeStates == null)
                {
                    States states = await _quickAppointmentService.GetQuickAppointmentCaseTypeStates();
                    if (states != null)
                        CaseTypeStates = states?.StatesList;
                }

                if (AppointmentTypes == null)
                {
                    AppointmentTypeModel appointmentTypeList = await _quickAppointmentService.GetQuickAppointmentAppointmentTypes();
                    if (appointmentTypeList != null)
                        AppointmentTypes = appointmentTypeList?.AppointmentTypeList;
                }

                // Locations are also fetched again when the stored list is empty. They are
                // requested for the member id held in UserAccount.
                if (PracticeLocations == null || PracticeLocations.Count == 0)
                {
                    Locations locations = await _quickAppointmentService.GetQuickAppointmentPracticeLocations(Convert.ToInt64(UserAccount.MemberId));
                    if (locations != null)
                        PracticeLocations = locations?.LocationList;
                }

                // The slot setter builds no names, so this only stores the slot objects.
                if (AppointmentTimeSlots == null)
                {
                    AppointmentTimeSoltList appointmentTimeSlotList = await _quickAppointmentService.GetAppointmentTimeSlots();
                    if (appointmentTimeSlotList != null)
                        AppointmentTimeSlots = appointmentTimeSlotList?.AppointmentTimeSlots;
                }

            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Returns false when validation fails (the validator has already shown its alert) or when
        /// the call throws. Otherwise it returns true, even if the service returned nothing; in
        /// that case SearchedExistingPatients keeps its previous value.
        /// </summary>
        public async Task<bool> GetSearchForExistingPatient()
        {
            try
            {
                if (await ValidateGetSearchAppointment())
                {
                    // Always asks for the first page. Gender, and date of birth for an existing
                    // patient, may be empty here because the validator does not check them.
                    var patientSearch = new PatientSearch() { FirstName = this.FirstName, LastName = this.LastName, DOB = this.DateOfBirth, Sex = this.Gender, Page = 1 };
                    // The service receives the search criteria as a JSON string, not as the
                    // object.
                    var validateSerialize = JsonConvert.SerializeObject(patientSearch);
                    QuickAppointmentPatientList quickAppoinmentPatients = await _quickAppointmentService.GetSearchForExistingPatient(validateSerialize);
                    if (quickAppoinmentPatients != null)
                        SearchedExistingPatients = quickAppoinmentPatients?.PatientList;

                    return true;
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            return false;
        }

        /// <summary>
        /// Runs on a thread-pool task started by the PracticeLocationName setter, so fetches for
        /// two quick selections can overlap. The id is captured before the await so that it can be
        /// compared after it.
        /// </summary>
        public async Task GetPracticeLocationAssociatedProvider()
        {
            // With no location id, nothing is fetched and the current provider list stays as it
            // is.
            if (PracticeLocationId != null)
            {
                int? locationId = PracticeLocationId;
                var providersList = await _masterDataService.GetPracticeLocationAssociatedProvider(Convert.ToInt64(UserAccount.MemberId), (int)locationId);
                // A result for a location that is no longer selected is dropped.
                if (locationId != PracticeLocationId)
                    return;
                // A missing provider list is replaced by an empty one so the Providers setter can
                // build names.
                this.Providers = providersList?.ProviderList ?? new List<Provider>();
                // Assigning Providers has already reset the provider name to "Select" and the id
                // to the lookup default. These lines then clear both to null; the name is written
                // through its field, so its setter does not run another lookup.
                _providerName = null;
                ProviderId = null;
            }
        }

        /// <summary>
        /// Returns true only when the reply has a header whose status code equals
        /// StatusCode.Success. A validation failure returns false after the validator's alert. An
        /// exception goes to PostException and returns false with no alert. Any other reply shows
        /// the failure alert.
        /// </summary>
        public async Task<bool> PostQuickAppointment()
        {
            try
            {
                if (await ValidateForRequestAppointment())
                {
                    // Built from the current property values. An empty gender is sent as the
                    // decimal text of GenderTypes.Other's numeric value. AppointmentDate joins
                    // DateOfService and the slot name with one space. CreatedBy converts MemberId
                    // to a 32-bit int.
                    PostQuickAppointment quickAppointment = new PostQuickAppointment
                    {
                        IsNewPatient = IsNewPatient,
                        IsNewCase = IsNewCase,
                        FirstName = FirstName,
                        LastName = LastName,
                        DOB = DateOfBirth,
                        Gender = String.IsNullOrEmpty(Gender) ? ((int)GenderTypes.Other).ToString("d") : Gender,
                        CaseTypeId = CaseTypeId,
                        CaseTypeStateId = CaseTypeStateId,
                        DateOfAccident = DateOfAccident,
                        AppointmentTypeId = AppointmentTypeId,
                        PracticeLocationId = PracticeLocationId,
                        ProviderId = ProviderId,
                        AppointmentDate = DateOfService + " " + AppointmentTimeSlotName,
                        PatientId = PatientId,
                        EpisodeId = EpisodeId,
                        ReasonForNewPatient = ReasonForNewPatient,
                        CreatedBy = Convert.ToInt32(UserAccount.MemberId)
                    };

                    if (quickAppointment != null)
                    {
                        PostQuickAppointment quickAppoinment = await _quickAppointmentService.PostQuickAppointment(quickAppointment);
                        if (quickAppoinment != null && quickAppoinment.Header != null)
                        {
                            if (quickAppoinment.Header.StatusCode.Equals((int)StatusCode.Success))
                            {
                                await _dialogService.ShowAlertAsync("Appointment is Created successfully.", "Alert", "OK");
                                if (!IsNavigatedToBack)
                                {
                                    // Navigation is started but not awaited, so true is returned
                                    // right away.
                                    NavigateBacktoSchedules();
                                }
                                return true;
                            }
                        }

                        // Reached for a null reply, a reply without a header, or any status code
                        // other than success.
                        await _dialogService.ShowAlertAsync("Appointment is not created, Please try again", "Alert", "OK");
                        return false;

                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            return false;
        }

        #endregion // Data Load

        #region Validation

        /// <summary>
        /// Checks the fields in a fixed order and alerts only on the first missing one, so the user
        /// sees one message at a time.
        /// </summary>
        public async Task<bool> ValidateGetSearchAppointment()
        {
            if (String.IsNullOrEmpty(FirstName))
            {
                await _dialogService.ShowAlertAsync("Please Enter the FirstName", "Alert", "OK");
                return false;
            }
            if (String.IsNullOrEmpty(LastName))
            {
                await _dialogService.ShowAlertAsync("Please Enter the LastName", "Alert", "OK");
                return false;
            }
            if (IsNewPatient == true && String.IsNullOrEmpty(DateOfBirth))
            {
                await _dialogService.ShowAlertAsync("Please Enter the DateOfBirth", "Alert", "OK");
                return false;
            }
            return true;

        }
        /// <summary>
        /// Follows the same first-failure-only pattern, extended to the selections. An id of null
        /// or 0 counts as unselected. This also catches a picker left on "Select", since that name
        /// matches no item.
        /// </summary>
        public async Task<bool> ValidateForRequestAppointment()
        {
            if (String.IsNullOrEmpty(FirstName))
            {
                await _dialogService.ShowAlertAsync("Please Enter the FirstName", "Alert", "OK");
                return false;
            }
            if (String.IsNullOrEmpty(LastName))
            {
                await _dialogService.ShowAlertAsync("Please Enter the LastName", "Alert", "OK");
                return false;
            }
            if (String.IsNullOrEmpty(DateOfBirth) && IsNewPatient == true)
            {
                await _dialogService.ShowAlertAsync("Please Enter the DateOfBirth", "Alert", "OK");
                return false;
            }
            if (CaseTypeId == null || CaseTypeId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the Case Type", "Alert", "OK");
                return false;
            }
            // A state is demanded only when CaseTypeId is 1, and only a state id of exactly 0 is
            // rejected here.
            if (CaseTypeId == 1 && CaseTypeStateId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the Case Type State", "Alert", "OK");
                return false;
            }
            if (AppointmentTypeId == null || AppointmentTypeId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the AppointmentType", "Alert", "OK");
                return false;
            }
            if (PracticeLocationId == null || PracticeLocationId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the Practice Location", "Alert", "OK");
                return false;
            }
            if (ProviderId == null || ProviderId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the Provider", "Alert", "OK");
                return false;
            }
            if (String.IsNullOrEmpty(DateOfService))
            {
                await _dialogService.ShowAlertAsync("Please Enter the DateOfService", "Alert", "OK");
                return false;
            }
            // The slot is checked by its id, while the posted date uses the slot name, so the view
            // must set both.
            if (AppointmentTimeSlotId == null || AppointmentTimeSlotId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the AppointmentTime", "Alert", "OK");
                return false;
            }
            return true;

        }
        /// <summary>
        /// The navigation task is not awaited; the method returns as soon as navigation has
        /// started.
        /// </summary>
        public void NavigateBacktoSchedules()
        {
            if (IsNavigatedFromTelemedicine)
            {
                _mvxNavigationService.Navigate<TeleMedicineViewModel>();
            }
            else
            {
                _mvxNavigationService.Navigate<ScheduleViewModel>();
            }
        }
        #endregion //Validation

        #region public

        /// <summary>
        /// Setting the list rebuilds CaseTypeNames as the item names with "Select" first; for
        /// example, [A, B] gives [Select, A, B]. That setter then selects "Select", and its lookup
        /// updates CaseTypeId. Assigning null throws in the projection.
        /// </summary>
        public List<CaseType> CaseTypes
        {
            get { return this._caseTypes; }
            set
            {
                this.SetProperty(ref this._caseTypes, value);

                var caseTypeNamesList = new List<string>(_caseTypes.Select(p => p.Name).ToList());
                if (caseTypeNamesList != null)
                    caseTypeNamesList.Insert(0, "Select");

                CaseTypeNames = caseTypeNamesList;
            }
        }
        public List<string> CaseTypeNames
        {
            get { return this._caseTypeNames; }
            set
            {
                this.SetProperty(ref this._caseTypeNames, value);
                // Every new names list resets the choice to "Select", discarding any earlier
                // selection.
                CaseTypeName = "Select";
            }
        }
        /// <summary>
        /// Maps the name to the first case type whose Name equals it exactly, so a duplicate name
        /// resolves to its first item. With no match, such as "Select", the id becomes the default
        /// of Id's type. Until CaseTypes is set, the id is left unchanged.
        /// </summary>
        public string CaseTypeName
        {
            get { return this._caseTypeName; }
            set
            {
                this.SetProperty(ref this._caseTypeName, value);
                if (CaseTypes != null)
                {
                    CaseTypeId = CaseTypes
                                 .Where(p => p.Name.Equals(_caseTypeName))
                                 .Select(s => s.Id)
                                 .FirstOrDefault();
                }

            }
        }
        public int? CaseTypeId
        {
            get { return this._caseTypeId; }
            set
            { this.SetProperty(ref this._caseTypeId, value); }
        }

        /// <summary>
        /// Uses the same cascade as CaseTypes: names with "Select" first, then a reset of the state
        /// choice.
        /// </summary>
        public List<State> CaseTypeStates
        {
            get { return this._caseTypeStates; }
            set
            {
                this.SetProperty(ref this._caseTypeStates, value);

                var caseTypeStateNamesList = new List<string>(_caseTypeStates.Select(p => p.Name).ToList());
                if (caseTypeStateNamesList != null)
                    caseTypeStateNamesList.Insert(0, "Select");

                CaseTypeStateNames = caseTypeStateNamesList;
            }
        }
        public List<string> CaseTypeStateNames
        {
            get { return this._caseTypeStateNames; }
            set
            {
                this.SetProperty(ref this._caseTypeStateNames, value);
                CaseTypeStateName = "Select";
            }
        }
        /// <summary>
        /// Finds the first state whose name matches exactly; an unmatched name gives the default of
        /// Id's type.
        /// </summary>
        public string CaseTypeStateName
        {
            get { return this._caseTypeStateName; }
            set
            {
                this.SetProperty(ref this._caseTypeStateName, value);
                if (CaseTypeStates != null)
                {
                    CaseTypeStateId = CaseTypeStates
                                 .Where(p => p.Name.Equals(_caseTypeStateName))
                                 .Select(s => s.Id)
                                 .FirstOrDefault();
                }
            }
        }
        public int? CaseTypeStateId
        {
            get { return this._caseTypeStateId; }
            set
            { this.SetProperty(ref this._caseTypeStateId, value); }
        }

        public List<AppointmentType> AppointmentTypes
        {
            get { return this._appointmentTypes; }
            set
            {
                this.SetProperty(ref this._appointmentTypes, value);

                var appointmentTypeNamesList = new List<string>(_appointmentTypes.Select(p => p.Name).ToList());
                if (appointmentTypeNamesList != null)
                    appointmentTypeNamesList.Insert(0, "Select");

                AppointmentTypeNames = appointmentTypeNamesList;
            }
        }
        public List<string> AppointmentTypeNames
        {
            get { return this._appointmentTypeNames; }
            set
            {
                this.SetProperty(ref this._appointmentTypeNames, value);
                AppointmentTypeName = "Select";
            }
        }
        /// <summary>
        /// Ids are cast to int, so an unmatched name such as "Select" gives 0 rather than null.
        /// </summary>
        public string AppointmentTypeName
        {
            get { return this._appointmentTypeName; }
            set
            {
                this.SetProperty(ref this._appointmentTypeName, value);
                if (AppointmentTypes != null)
                {
                    AppointmentTypeId = AppointmentTypes
                                  .Where(p => p.Name.Equals(_appointmentTypeName))
                                  .Select(s => (int)s.Id)
                                  .FirstOrDefault();
                }
            }
        }
        public int? AppointmentTypeId
        {
            get { return this._appointmentTypeId; }
            set
            { this.SetProperty(ref this._appointmentTypeId, value); }
        }

        /// <summary>
        /// Provider names come from Displayname. GetPracticeLocationAssociatedProvider replaces
        /// this list on each location change.
        /// </summary>
        public List<Provider> Providers
        {
            get { return this._providers; }
            set
            {
                this.SetProperty(ref this._providers, value);

                var providerNamesList = new List<string>(_providers.Select(p => p.Displayname).ToList());
                if (providerNamesList != null)
                    providerNamesList.Insert(0, "Select");

                ProviderNames = providerNamesList;
            }
        }
        public List<string> ProviderNames
        {
            get { return this._providerNames; }
            set
            {
                this.SetProperty(ref this._providerNames, value);
                ProviderName = "Select";
            }
        }
        /// <summary>
        /// The provider id is the matching provider's MemberId cast to int; an unmatched name gives
        /// 0.
        /// </summary>
        public string ProviderName
        {
            get { return this._providerName; }
            set
            {
                this.SetProperty(ref this._providerName, value);
                if (Providers != null)
                {
                    ProviderId = Providers
                             .Where(p => p.Displayname.Equals(_providerName))
                             .Select(s => (int)s.MemberId)
                             .FirstOrDefault();
                }
            }
        }
        public int? ProviderId
        {
            get { return this._providerId; }
            set
            { this.SetProperty(ref this._providerId, value); }
        }

        /// <summary>
        /// Setting locations resets the location name to "Select", and through PracticeLocationName
        /// this also starts a provider fetch.
        /// </summary>
        public List<Location> PracticeLocations
        {
            get { return this._practiceLocations; }
            set
            {
                this.SetProperty(ref this._practiceLocations, value);

                var practiceLocationNamesList = new List<string>(_practiceLocations.Select(p => p.Name).ToList());
                if (practiceLocationNamesList != null)
                    practiceLocationNamesList.Insert(0, "Select");

                PracticeLocationNames = practiceLocationNamesList;
            }
        }
        public List<string> PracticeLocationNames
        {
            get { return this._practiceLocationNames; }
            set
            {
                this.SetProperty(ref this._practiceLocationNames, value);
                PracticeLocationName = "Select";
            }
        }
        /// <summary>
        /// Each assignment, including the reset to "Select", first recomputes PracticeLocationId
        /// from the first exact name match.
        /// </summary>
        public string PracticeLocationName
        {
            get { return this._practiceLocationName; }
            set
            {
                this.SetProperty(ref this._practiceLocationName, value);
                if (PracticeLocations != null)
                {
                    PracticeLocationId = PracticeLocations
                             .Where(p => p.Name.Equals(_practiceLocationName))
                             .Select(s => s.PracticeLocationId)
                             .FirstOrDefault();

                    // Started on the thread pool and not awaited, so the setter returns before
                    // providers arrive, and Providers is later assigned from that background task.
                    _ = Task.Run(async () =>
                      {
                          await GetPracticeLocationAssociatedProvider();
                      });

                }
            }
        }
        public int? PracticeLocationId
        {
            get { return this._practiceLocationId; }
            set
            { this.SetProperty(ref this._practiceLocationId, value); }
        }

        /// <summary>
        /// Unlike the other lists, storing slots builds no names and resets no selection.
        /// </summary>
        public List<AppointmentTimeSolt> AppointmentTimeSlots
        {
            get { return this._appointmentTimeSlots; }
            set
            {
                this.SetProperty(ref this._appointmentTimeSlots, value);
            }
        }
        public List<string> AppointmentTimeSlotNames
        {
            get { return this._appointmentTimeSlotNames; }
            set
            {
                this.SetProperty(ref this._appointmentTimeSlotNames, value);
            }
        }
        public string AppointmentTimeSlotName
        {
            get { return this._appointmentTimeSlotName; }
            set
            {
                this.SetProperty(ref this._appointmentTimeSlotName, value);
            }
        }
        public int? AppointmentTimeSlotId
        {
            get { return this._appointmentTimeSlotId; }
            set
            { this.SetProperty(ref this._appointmentTimeSlotId, value); }
        }

        /// <summary>
        /// Filled by GetSearchForExistingPatient from the service's patient list.
        /// </summary>
        public List<QuickAppointmentPatient> SearchedExistingPatients
        {
            get { return this._searchedExistingPatients; }
            set
            {
                this.SetProperty(ref this._searchedExistingPatients, value);
            }
        }
        public string FirstName
        {
            get { return this._firstName; }
            set
            { this.SetProperty(ref this._firstName, value); }
        }
        public string LastName
        {
            get { return this._lastName; }
            set
            { this.SetProperty(ref this._lastName, value); }
        }

        /// <summary>
        /// Required by both validators, but only when IsNewPatient is true.
        /// </summary>
        public string DateOfBirth
        {
            get { return this._dateOfBirth; }
            set
            { this.SetProperty(ref this._dateOfBirth, value); }
        }
        /// <summary>
        /// When left empty, it is posted as GenderTypes.Other.
        /// </summary>
        public string Gender
        {
            get { return this._gender; }
            set
            { this.SetProperty(ref this._gender, value); }
        }

        public string DateOfAccident
        {
            get { return this._dateOfAccident; }
            set
            { this.SetProperty(ref this._dateOfAccident, value); }
        }
        /// <summary>
        /// Required before posting; it is joined with the slot name into AppointmentDate.
        /// </summary>
        public string DateOfService
        {
            get { return this._dateOfService; }
            set
            { this.SetProperty(ref this._dateOfService, value); }
        }

        public long? EpisodeId
        {
            get { return this._episodeId; }
            set
            { this.SetProperty(ref this._episodeId, value); }
        }

        public long? PatientId
        {
            get { return this._patientId; }
            set
            { this.SetProperty(ref this._patientId, value); }
        }

        /// <summary>
        /// Sent as given; neither validator checks it.
        /// </summary>
        public string ReasonForNewPatient
        {
            get { return this._reasonForNewPatient; }
            set
            { this.SetProperty(ref this._reasonForNewPatient, value); }
        }
        #endregion
    }
}
