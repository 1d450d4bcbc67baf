/*
 * Backs the video chat screen for one appointment. It copies appointment and patient details from
 * the navigation parameters into bindable properties, fetches the video session, and sends status,
 * reschedule, visit-detail and quick-appointment requests through the video chat service. Prepare
 * runs first and fills the fields from either ScheduleParams or TelMedScheduleParams, then
 * Initialize loads time slots; both skip staff-only work when Constants.IsPatientLogin is set.
 * Each of the list properties for appointment types, providers and practice locations rebuilds a
 * matching list of display names with a placeholder at index 0, and the matching name setter maps
 * the chosen name back to an id. The posting and navigation methods after GetAppointmentVideoChat
 * read VideoChatModel, which this class sets only in that method.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using Dratador.Mobile.Core.Contracts.Services;
using System.Linq;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using MvvmCross.Navigation;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// The generic argument is the parameter type that MvvmCross hands to Prepare when this screen
    /// is opened.
    /// </summary>
    public class VideoChatViewModel : BaseViewModelT<Model.App.VideoChatViewModelParams>
    {



        #region private variables

        /// <summary>
        /// Starts as an empty list so AddUpdateChatmembers can call Contains and Add without a null
        /// check. It holds one entry per distinct member name.
        /// </summary>
        private List<string> _videoChatMembers = new List<string>();
        /// <summary>
        /// Filled by Prepare and also exposed through Parameters. Its SessionId is read by
        /// GetAppointmentVideoChat and PostVirtualDetails, and its ScheduleParams decides how
        /// PostQuickAppointment gets the patient's first and last names.
        /// </summary>
        private Model.App.VideoChatViewModelParams _viewModelParams;
        #endregion

        #region constructor
        /// <summary>
        /// VideoChatViewModel Constructor
        /// </summary>
        /// <param name="messenger">messenger</param>
        /// <param name="connectionService">connectionService</param>
        /// <param name="mvxNavigationService">mvxNavigationService</param>
        /// <param name="dialogService">dialogService</param>
        /// <param name="videoChatService"> videoChatService</param>
        public VideoChatViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IVideoChatService videoChatService, IMasterDataService masterDataService)
            : base(messenger)
        {
            // Only the messenger goes to the base class. The services are kept in the fields at
            // the end of the class for the methods below.
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _videoChatService = videoChatService;
            _masterDataService = masterDataService;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Prepare- This method gets called before the initilaize method
        /// </summary>
        /// <param name="parameter">parameter</param>
        public override void Prepare(Model.App.VideoChatViewModelParams parameter)
        {
            // Any exception is passed to PostException instead of being thrown, so a failure
            // part-way leaves the properties set before the failing line filled and the rest at
            // their defaults.
            try
            {
                base.Prepare(parameter);
                // Stored before anything else so the reads below and later methods use the same
                // parameter object.
                _viewModelParams = parameter;

                // DisplayName is the only value copied for a patient login; everything else in
                // this method is for staff logins.
                DisplayName = _viewModelParams.DisplayName;
                if (!Constants.IsPatientLogin)
                {
                    // Two source shapes are handled. ScheduleParams carries string dates that must
                    // be parsed and nested Patient and Location objects, while
                    // TelMedScheduleParams carries nullable DateTime values and flat fields.
                    if (_viewModelParams.ScheduleParams != null)
                    {
                        DOB = _viewModelParams.ScheduleParams.Patient.DOB;
                        Gender = _viewModelParams.ScheduleParams.Patient.Sex;
                        AppointmentType = _viewModelParams.ScheduleParams.AppointmentType;
                        // Convert.ToDateTime parses the string using the current culture, and the
                        // result is formatted invariantly as two-digit month, two-digit day and
                        // four-digit year separated by slashes. An empty or null source gives an
                        // empty string instead of a parse error.
                        AppointmentDate = !string.IsNullOrEmpty(_viewModelParams.ScheduleParams.AppointmentStartDate) ? Convert.ToDateTime(_viewModelParams.ScheduleParams.AppointmentStartDate).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) : string.Empty;
                        // "hh:mm tt" is a 12-hour clock with an AM/PM designator, so 14:30 becomes
                        // "02:30 PM". No culture is passed, so the current culture supplies the
                        // designator text.
                        AppointmentStartTime = !string.IsNullOrEmpty(_viewModelParams.ScheduleParams.AppointmentStartDate) ? Convert.ToDateTime(_viewModelParams.ScheduleParams.AppointmentStartDate).ToString("hh:mm tt") : string.Empty;
                        AppointmentEndTime = !string.IsNullOrEmpty(_viewModelParams.ScheduleParams.AppointmentEndDate) ? Convert.ToDateTime(_viewModelParams.ScheduleParams.AppointmentEndDate).ToString("hh:mm tt") : string.Empty;
                        CasetypeNumber = _viewModelParams.ScheduleParams.LynxId;
                        ProviderName = _viewModelParams.ScheduleParams.ProviderName;
                        // The conditional keeps PatientId null when the patient has no ID, and
                        // otherwise stores the value as a long?.
                        PatientId = _viewModelParams.ScheduleParams.Patient.ID != null ? (long?)_viewModelParams.ScheduleParams.Patient.ID : null;
                        PatientFirstName = _viewModelParams.ScheduleParams.Patient.FirstName;
                        PatientLastName = _viewModelParams.ScheduleParams.Patient.LastName;
                        EpisodeId = _viewModelParams.ScheduleParams.EpisodeId != null ? (long?)_viewModelParams.ScheduleParams.EpisodeId : null;
                        // Both branches set the same fixed type id. It passes the non-zero check
                        // in ValidateForRequestAppointment unless a later pick in
                        // AppointmentTypeName replaces it.
                        AppointmentTypeId = 47;
                        PracticeLocationId = (int)_viewModelParams.ScheduleParams.Location.LocationId;
                        // ProviderId is assigned after ProviderName on purpose. The ProviderName
                        // setter can overwrite ProviderId with a lookup result (0 when Providers
                        // holds no match), and this later assignment makes the parameter's own id
                        // win.
                        ProviderId = (int)_viewModelParams.ScheduleParams.ProviderId;
                        CaseName = _viewModelParams.ScheduleParams.CaseType;
                        Accountnumber = _viewModelParams.ScheduleParams.Patient.AccountNumber;
                    }
                    else
                    {
                        // Each .Value here throws InvalidOperationException when the date is
                        // missing. The outer catch then reports it, and every field after the
                        // failing line stays unset.
                        DOB = _viewModelParams.TelMedScheduleParams.DOB.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                        Gender = _viewModelParams.TelMedScheduleParams.Gender;
                        AppointmentType = _viewModelParams.TelMedScheduleParams.AppointmentType;
                        AppointmentDate = _viewModelParams.TelMedScheduleParams.AppointmentStartDate.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                        AppointmentStartTime = _viewModelParams.TelMedScheduleParams.AppointmentStartDate.Value.ToString("hh:mm tt");
                        AppointmentEndTime = _viewModelParams.TelMedScheduleParams.AppointmentEndDate.Value.ToString("hh:mm tt");
                        CasetypeNumber = _viewModelParams.TelMedScheduleParams.LynxId;
                        ProviderName = _viewModelParams.TelMedScheduleParams.ProviderName;
                        PatientId = _viewModelParams.TelMedScheduleParams.PatientId;
                        EpisodeId = _viewModelParams.TelMedScheduleParams.EpisodeId;
                        // As in the other branch, this comes after ProviderName so the
                        // ProviderName setter's lookup cannot replace the id taken from the
                        // parameters.
                        ProviderId = (int)_viewModelParams.TelMedScheduleParams.ProviderId;
                        // Only this branch sets PatientName. PostQuickAppointment later splits it
                        // into first and last names because this branch leaves PatientFirstName
                        // and PatientLastName unset.
                        PatientName = _viewModelParams.TelMedScheduleParams.PatientName;
                        PracticeLocationId = (int)_viewModelParams.TelMedScheduleParams.PracticeLocationId;
                        AppointmentTypeId = 47;
                        CaseName = _viewModelParams.TelMedScheduleParams.CaseTypeName;
                        Accountnumber = _viewModelParams.TelMedScheduleParams.AccountNumber;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are routed to the base class's PostException so opening the screen is
                // not aborted.
                PostException(exception);
            }
        }
        /// <summary>
        /// When true, a successful PostQuickAppointment returns without navigating, leaving
        /// navigation to the caller.
        /// </summary>
        public bool IsNavigatedToBack { get; set; }
        /// <summary>
        /// Chooses the telemedicine list over the schedule list in NavigateBacktoSchedules.
        /// </summary>
        public bool IsNavigatedFromTelemedicine { get; set; }

        /// <summary>
        /// Initialize(): This method is triggered when the view is loaded
        /// as its an override method of Init(), which is implemented in 
        /// BaseViewModel class.
        /// </summary>
        public override async Task Initialize()
        {
            //Execute the base initialize
            await base.Initialize();
            // Time slots are only needed for staff logins, matching the condition in Prepare.
            if (!Constants.IsPatientLogin)
            {
                await GetAppointmentTimeSlots();
            }
        }
        #endregion
        #region dailog
        /// <summary>
        /// Fetches the slot list once: a later call does nothing while AppointmentTimeSlots is
        /// non-null. A null response leaves the property null, so the next call tries again. Errors
        /// go to PostException.
        /// </summary>
        public async Task GetAppointmentTimeSlots()
        {
            try
            {
                if (AppointmentTimeSlots == null)
                {
                    var response = await _videoChatService.GetAppointmentTimeSlots();
                    if (response != null)
                    {
                        // Assigning through the property rather than the field also rebuilds
                        // FromAppointmentTimeSlotsNames.
                        AppointmentTimeSlots = response?.AppointmentTimeSlots;
                    }
                }
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
        }

        #endregion

        #region Properties
        private List<Model.AppointmentTimeSolt> _appointmentTimeSlots;
        /// <summary>
        /// Setting the slots also derives the picker names from each slot's StandardTime and puts
        /// "Start Time" at index 0. Name index i + 1 therefore matches slot i; for example, three
        /// slots give four names with the placeholder first.
        /// </summary>
        public List<Model.AppointmentTimeSolt> AppointmentTimeSlots
        {
            get { return _appointmentTimeSlots; }
            set
            {
                SetProperty(ref _appointmentTimeSlots, value);
                FromAppointmentTimeSlotsNames = _appointmentTimeSlots.Select(p => p.StandardTime).ToList();
                if (FromAppointmentTimeSlotsNames != null)
                {
                    FromAppointmentTimeSlotsNames.Insert(0, "Start Time");
                }
            }
        }
        /// <summary>
        /// Built only by the AppointmentTimeSlots setter. Index 0 is always the placeholder, so the
        /// first real slot is at index 1.
        /// </summary>
        private List<string> _fromAppointmentTimeSlotsNames;
        public List<string> FromAppointmentTimeSlotsNames
        {
            get { return _fromAppointmentTimeSlotsNames; }
            set { SetProperty(ref _fromAppointmentTimeSlotsNames, value); }
        }

        /// <summary>
        /// The chosen start and end slot names and their ids are plain bindable values. Unlike the
        /// type, provider and location names, no setter in this class maps these names to ids, so
        /// the view must set both.
        /// </summary>
        private string _fromAppointmentTimeSlotName;
        public string FromAppointmentTimeSlotName
        {
            get { return _fromAppointmentTimeSlotName; }
            set { SetProperty(ref _fromAppointmentTimeSlotName, value); }
        }
        private string _toAppointmentTimeSlotName;
        public string ToAppointmentTimeSlotName
        {
            get { return _toAppointmentTimeSlotName; }
            set { SetProperty(ref _toAppointmentTimeSlotName, value); }
        }
        private int? _fromappointmentTimeTypeId;
        public int? FromAppointmentTimeTypeId
        {
            get { return _fromappointmentTimeTypeId; }
            set { SetProperty(ref _fromappointmentTimeTypeId, value); }
        }
        private int? _toappointmentTimeTypeId;
        public int? ToAppointmentTimeTypeId
        {
            get { return _toappointmentTimeTypeId; }
            set { SetProperty(ref _toappointmentTimeTypeId, value); }
        }
        /// <summary>
        /// Reads and writes the same field that Prepare fills. The setter bypasses SetProperty, so
        /// replacing the parameters raises no change notification, but later reads of SessionId and
        /// ScheduleParams see the new object.
        /// </summary>
        public Model.App.VideoChatViewModelParams Parameters
        {
            get { return _viewModelParams; }
            set { _viewModelParams = value; }
        }

        /// <summary>
        /// The setter notifies bindings, but AddUpdateChatmembers changes the list in place and
        /// raises the change itself.
        /// </summary>
        public List<string> VideoChatMembers
        {
            get { return _videoChatMembers; }
            set { SetProperty(ref _videoChatMembers, value); }
        }
        /// <summary>
        /// Set only by a successful GetAppointmentVideoChat in this class. Its AppointmentId is
        /// read by every post method after it, and both it and SessionId are read by the navigation
        /// methods, so those fail with an exception sent to PostException while it is null.
        /// </summary>
        private VideoChatModel _videoChatModel;
        public VideoChatModel VideoChatModel
        {
            get { return _videoChatModel; }
            set { SetProperty(ref _videoChatModel, value); }
        }
        /// <summary>
        ///  validates for Video Chat Session
        /// </summary>
        /// <returns>validation status</returns>
        public async Task<bool> GetAppointmentVideoChat()
        {
            try
            {
                // A patient login sends no member id; a staff login sends its own member id from
                // UserAccount, converted to long.
                long? memberId;
                if (Constants.IsPatientLogin)
                {
                    memberId = null;
                }
                else
                {
                    memberId = Convert.ToInt64(UserAccount.MemberId);
                }
                // The session is identified by the SessionId from the parameters given to Prepare.
                var response = await _videoChatService.GetAppointmentVideoChat(_viewModelParams.SessionId, memberId);
                if (response != null && response.header != null)
                {
                    // Only a 200 status in the header can succeed. A null response, a missing
                    // header or any other status falls through to return false without changing
                    // any property.
                    if (response.header.StatusCode.Equals(200))
                    {
                        // Even a 200 response counts as a failure when it carries a
                        // ConnectionMessage. That message is stored for the view and
                        // VideoChatModel keeps its previous value.
                        if (string.IsNullOrEmpty(response.ConnectionMessage))
                        {
                            VideoChatModel = response;
                            return true;
                        }
                        else
                        {
                            VideoChatConnectionErrorMessage = response.ConnectionMessage;
                            return false;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
            // Reached for a null response, a missing header, a non-200 status or an exception.
            return false;
        }
        private string _videoChatConnectionErrorMessage;
        public string VideoChatConnectionErrorMessage
        {
            get { return _videoChatConnectionErrorMessage; }
            set { SetProperty(ref _videoChatConnectionErrorMessage, value); }
        }
        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }
        private string _dob;
        public string DOB
        {
            get { return _dob; }
            set { SetProperty(ref _dob, value); }
        }
        private string _gender;
        public string Gender
        {
            get { return _gender; }
            set { SetProperty(ref _gender, value); }
        }
        private string _AppointmentType;
        public string AppointmentType
        {
            get { return _AppointmentType; }
            set { SetProperty(ref _AppointmentType, value); }
        }

        private string _AppointmentStartTime;
        public string AppointmentStartTime
        {
            get { return _AppointmentStartTime; }
            set { SetProperty(ref _AppointmentStartTime, value); }
        }
        private string _AppointmentEndTime;
        public string AppointmentEndTime
        {
            get { return _AppointmentEndTime; }
            set { SetProperty(ref _AppointmentEndTime, value); }
        }
        private string _AppointmentDate;
        public string AppointmentDate
        {
            get { return _AppointmentDate; }
            set { SetProperty(ref _AppointmentDate, value); }
        }

        /// <summary>
        /// These four VirtualDetails values, together with the parameters' SessionId, make up the
        /// payload of PostVirtualDetails, so the caller must set them before posting.
        /// </summary>
        private string _VirtualDetailsSessionId;
        public string VirtualDetailsSessionId
        {
            get { return _VirtualDetailsSessionId; }
            set { SetProperty(ref _VirtualDetailsSessionId, value); }
        }
        private string _VirtualDetailsEventName;
        public string VirtualDetailsEventName
        {
            get { return _VirtualDetailsEventName; }
            set { SetProperty(ref _VirtualDetailsEventName, value); }
        }
        private string _VirtualDetailsConnectedMembers;
        public string VirtualDetailsConnectedMembers
        {
            get { return _VirtualDetailsConnectedMembers; }
            set { SetProperty(ref _VirtualDetailsConnectedMembers, value); }
        }
        private int? _VirtualDetailsStatusId;
        public int? VirtualDetailsStatusId
        {
            get { return _VirtualDetailsStatusId; }
            set { SetProperty(ref _VirtualDetailsStatusId, value); }
        }
        private List<Model.AppointmentType> _appointmentTypes;
        /// <summary>
        /// The name list is built in a local variable and assigned once, so bindings receive a
        /// single change notification with the "Select" placeholder already at index 0, one slot
        /// ahead of the matching type.
        /// </summary>
        public List<Model.AppointmentType> AppointmentTypes
        {
            get { return _appointmentTypes; }
            set
            {
                SetProperty(ref _appointmentTypes, value);
                var appointmentTypeNames = _appointmentTypes.Select(p => p.Name).ToList();
                if (appointmentTypeNames != null)
                {
                    appointmentTypeNames.Insert(0, "Select");
                }
                AppointmentTypeNames = appointmentTypeNames;
            }
        }
        private List<string> _appointmentTypeNames;
        public List<string> AppointmentTypeNames
        {
            get { return _appointmentTypeNames; }
            set { SetProperty(ref _appointmentTypeNames, value); }
        }
        private string _appointmentTypeName;
        /// <summary>
        /// Matching is by exact, case-sensitive name. Picking the "Select" placeholder or an
        /// unknown name yields 0, not null, because FirstOrDefault over ints returns 0;
        /// ValidateForRequestAppointment treats 0 as no selection. While AppointmentTypes is null
        /// the id is left unchanged, for example keeping the value set in Prepare.
        /// </summary>
        public string AppointmentTypeName
        {
            get { return _appointmentTypeName; }
            set
            {
                SetProperty(ref _appointmentTypeName, value);
                if (AppointmentTypes != null)
                {
                    AppointmentTypeId = AppointmentTypes.Where(p => p.Name.Equals(_appointmentTypeName)).Select(s => (int)s.Id).FirstOrDefault();
                }
            }
        }
        private int? _appointmentTypeId;
        public int? AppointmentTypeId
        {
            get { return _appointmentTypeId; }
            set { SetProperty(ref _appointmentTypeId, value); }
        }

        private List<Model.Provider> _providers;
        /// <summary>
        /// Same pattern as AppointmentTypes: display names with "Select" at index 0, assigned in
        /// one step.
        /// </summary>
        public List<Model.Provider> Providers
        {
            get { return _providers; }
            set
            {
                SetProperty(ref _providers, value);
                var providerNames = _providers.Select(p => p.Displayname).ToList();
                if (providerNames != null)
                {
                    providerNames.Insert(0, "Select");
                }
                ProviderNames = providerNames;
            }
        }
        private List<string> _providerNames;
        public List<string> ProviderNames
        {
            get { return _providerNames; }
            set { SetProperty(ref _providerNames, value); }
        }
        private string _providerName;
        public string ProviderName
        {
            get { return _providerName; }
            set
            {
                SetProperty(ref _providerName, value);
                if (Providers != null)
                {
                    // Looks up the provider by display name and stores its MemberId as an int. No
                    // match gives 0, which the validation rejects, and a null Providers list
                    // leaves the id untouched.
                    ProviderId = Providers.Where(p => p.Displayname.Equals(_providerName)).Select(s => (int)s.MemberId).FirstOrDefault();
                }
            }
        }
        private int? _providerId;
        public int? ProviderId
        {
            get { return _providerId; }
            set { SetProperty(ref _providerId, value); }
        }
        private List<Model.Location> _practiceLocations;
        /// <summary>
        /// Same pattern as AppointmentTypes, built from each location's Name.
        /// </summary>
        public List<Model.Location> PracticeLocations
        {
            get { return _practiceLocations; }
            set
            {
                SetProperty(ref _practiceLocations, value);
                var practiceLocationNames = _practiceLocations.Select(p => p.Name).ToList();
                if (practiceLocationNames != null)
                {
                    practiceLocationNames.Insert(0, "Select");
                }
                PracticeLocationNames = practiceLocationNames;
            }
        }
        private List<string> _practiceLocationNames;
        public List<string> PracticeLocationNames
        {
            get { return _practiceLocationNames; }
            set { SetProperty(ref _practiceLocationNames, value); }
        }
        private string _practiceLocationName;
        public string PracticeLocationName
        {
            get { return _practiceLocationName; }
            set
            {
                SetProperty(ref _practiceLocationName, value);
                // While the location list is null, neither the id nor the providers change.
                if (PracticeLocations != null)
                {
                    // FirstOrDefault yields the default value when nothing matches, for example
                    // when the "Select" placeholder is picked. The provider reload below is
                    // not awaited, so this setter returns before
                    // Providers is replaced. Any exception from that reload goes to PostException.
                    PracticeLocationId = PracticeLocations.Where(p => p.Name.Equals(_practiceLocationName)).Select(s => s.PracticeLocationId).FirstOrDefault();

                    ReloadPracticeLocationAssociatedProvider();
                }
            }
        }
        private int? _practiceLocationId;
        public int? PracticeLocationId
        {
            get { return _practiceLocationId; }
            set { SetProperty(ref _practiceLocationId, value); }
        }
        private long? _patientId;
        public long? PatientId
        {
            get { return _patientId; }
            set { SetProperty(ref _patientId, value); }
        }
        private long? _episodeId;
        public long? EpisodeId
        {
            get { return _episodeId; }
            set { SetProperty(ref _episodeId, value); }
        }

        private string _casetypeNumber;
        public string CasetypeNumber
        {
            get { return _casetypeNumber; }
            set { SetProperty(ref _casetypeNumber, value); }
        }

        private string _patientName;
        public string PatientName
        {
            get { return _patientName; }
            set { SetProperty(ref _patientName, value); }
        }
        private string _patientFirstName;
        public string PatientFirstName
        {
            get { return _patientFirstName; }
            set { SetProperty(ref _patientFirstName, value); }
        }
        private string _patientLastName;
        public string PatientLastName
        {
            get { return _patientLastName; }
            set { SetProperty(ref _patientLastName, value); }
        }
        private string _caseName;
        public string CaseName
        {
            get { return _caseName; }
            set { SetProperty(ref _caseName, value); }
        }
        private string _accountnumber;
        public string Accountnumber
        {
            get { return _accountnumber; }
            set { SetProperty(ref _accountnumber, value); }
        }
        /// <summary>
        /// Set only from outside this class. It is required by ValidateForRequestAppointment and
        /// sent as the appointment date of a quick appointment.
        /// </summary>
        private string _dateOfService;
        public string DateOfService
        {
            get { return _dateOfService; }
            set { SetProperty(ref _dateOfService, value); }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Loads the quick-appointment pick lists, skipping any list that is already loaded, so
        /// repeated calls avoid refetching. Exceptions go to PostException.
        /// </summary>
        public async Task LoadAppointmentData()
        {
            try
            {
                // Types are fetched only while the property is null. A response without a list
                // leaves it null, so a later call retries.
                if (AppointmentTypes == null)
                {
                    var response = await _videoChatService.GetQuickAppointmentAppointmentTypes();
                    if (response?.AppointmentTypeList != null)
                    {
                        AppointmentTypes = response?.AppointmentTypeList;
                    }
                }

                // Locations are refetched when the list is null or empty, unlike types, which are
                // refetched only when null.
                if (PracticeLocations == null || PracticeLocations.Count == 0)
                {
                    // The location list is requested for the logged-in member's id.
                    var practiceLocation = await _videoChatService.GetQuickAppointmentPracticeLocations(Convert.ToInt64(UserAccount.MemberId));
                    if (practiceLocation != null)
                    {
                        PracticeLocations = practiceLocation?.LocationList;
                    }
                }
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
        }

        /// <summary>
        /// Does nothing until a location id is chosen. Exceptions are not caught here, so callers
        /// must handle them; ReloadPracticeLocationAssociatedProvider does.
        /// </summary>
        public async Task GetPracticeLocationAssociatedProvider()
        {
            if (PracticeLocationId != null)
            {
                var providers = await _masterDataService.GetPracticeLocationAssociatedProvider(Convert.ToInt64(UserAccount.MemberId), PracticeLocationId.Value);
                // A null response or provider list clears Providers to an empty list.
                Providers = providers?.ProviderList ?? new List<Model.Provider>();
            }
        }

        /// <summary>
        /// An async void wrapper lets the synchronous PracticeLocationName setter start the
        /// provider load. Exceptions in an async void method cannot reach the caller, so this catch
        /// is what reports them.
        /// </summary>
        private async void ReloadPracticeLocationAssociatedProvider()
        {
            try
            {
                await GetPracticeLocationAssociatedProvider();
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
        }

        /// <summary>
        /// Attempts to post QuickAppointment info
        /// </summary>
        /// <returns>true or false</returns>
        public async Task<bool> PostQuickAppointment()
        {
            try
            {
                // Validation runs first and shows its own alert. On failure nothing is posted and
                // the method returns false at the end.
                if (await ValidateForRequestAppointment())
                {
                    // With no ScheduleParams the telemedicine path was used, where Prepare sets
                    // only PatientName. The ScheduleParams path already filled the first and last
                    // names.
                    if (_viewModelParams.ScheduleParams == null)
                    {
                        // A name with no space leaves the first and last names as they were, which
                        // on this path means unset.
                        if (!string.IsNullOrEmpty(PatientName) && PatientName.Contains(" "))
                        {
                            // Runs of whitespace collapse to single spaces, and the split at the
                            // first space keeps the rest together. For example, "A  B C" becomes
                            // "A B C", giving first name "A" and last name "B C". DisplayName is
                            // overwritten with the normalized name.
                            DisplayName = Regex.Replace(PatientName, @"\s+", " ");
                            var splitPatienName = DisplayName.Split(new[] { ' ' }, 2);
                            PatientFirstName = splitPatienName[0];
                            PatientLastName = splitPatienName[1];
                        }
                    }

                    // create video chat model:
                    Model.PostQuickAppointment postQuickAppointment = new Model.PostQuickAppointment()
                    {
                        IsNewPatient = false,
                        IsNewCase = false,
                        FirstName = PatientFirstName,
                        LastName = PatientLastName,
                        DOB = DOB,
                        Gender = Gender,
                        AppointmentTypeId = AppointmentTypeId,
                        PracticeLocationId = PracticeLocationId != null ? (long?)PracticeLocationId : null,
                        ProviderId = ProviderId != null ? (long?)ProviderId : null,
                        AppointmentDate = DateOfService,
                        PatientId = PatientId,
                        EpisodeId = EpisodeId,
                        CreatedBy = Convert.ToInt32(UserAccount.MemberId)

                    };
                    //verify model exists
                    if (postQuickAppointment != null)
                    {
                        // call service function
                        var response = await _videoChatService.PostQuickAppointment(postQuickAppointment);
                        //verify response
                        if (response != null)
                        {
                            // Only a 200 status in the header is success. A null response, a
                            // missing header or any other status falls through to the retry alert
                            // and returns false.
                            if (response.Header != null)
                            {
                                //check status code success
                                if (response.Header.StatusCode.Equals(200))
                                {
                                    //return success to view
                                    await _dialogService.ShowAlertAsync("Appointment is Created successfully.", "Alert", "OK");
                                    // The success alert is awaited first, so navigation happens
                                    // only after the user dismisses it. The navigation call is not
                                    // awaited, so true is returned while it may still be running.
                                    if (!IsNavigatedToBack)
                                    {
                                        NavigateBacktoSchedules();
                                    }
                                    return true;
                                }
                            }
                        }
                        //return fail to view
                        await _dialogService.ShowAlertAsync("Appointment is not created, Please try again", "Alert", "OK");
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
            // Reached after a failed validation, which already showed its alert, or after an
            // exception handled by PostException, which shows no alert here.
            return false;
        }

        /// <summary>
        /// Navigates without parameters and does not await the returned task.
        /// IsNavigatedFromTelemedicine picks the target list.
        /// </summary>
        public void NavigateBacktoSchedules()
        {
            if (IsNavigatedFromTelemedicine)
                _mvxNavigationService.Navigate<TeleMedicineViewModel>();
            else
                _mvxNavigationService.Navigate<ScheduleViewModel>();
        }
        /// <summary>
        /// validates for QuickAppointment entries
        /// </summary>
        /// <returns>validation status</returns>
        public async Task<bool> ValidateForRequestAppointment()
        {
            // Checks stop at the first failure, so each attempt shows at most one alert, in the
            // order type, location, provider, date. Zero counts as unselected because the name
            // setters yield 0 when the placeholder is picked.
            if (AppointmentTypeId == null || AppointmentTypeId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the AppointmentType", "Alert", "OK");
                return false;
            }
            else if (PracticeLocationId == null || PracticeLocationId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the Practice Location", "Alert", "OK");
                return false;
            }
            else if (ProviderId == null || ProviderId == 0)
            {
                await _dialogService.ShowAlertAsync("Please Enter the Provider", "Alert", "OK");
                return false;
            }
            else if (string.IsNullOrEmpty(DateOfService))
            {
                await _dialogService.ShowAlertAsync("Please Enter the DateOfService", "Alert", "OK");
                return false;
            }
            return true;
        }

        /// <summary>
        /// ViewDisappeared(): This method is triggered when the view will be disappeared
        /// as it overrides the ViewDisappeared method from Base class.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        /// <summary>
        /// Takes the second '~'-separated field as the member's name; for example, "7~Name~x" adds
        /// "Name". Input with fewer than two fields, or a name already in the list, changes
        /// nothing. Entries are only ever added here.
        /// </summary>
        public void AddUpdateChatmembers(string MemberInfo)
        {
            if (!string.IsNullOrEmpty(MemberInfo))
            {
                string[] chatMemberInfo = MemberInfo.Split('~');
                if (chatMemberInfo != null && chatMemberInfo.Length > 1 && !VideoChatMembers.Contains(chatMemberInfo[1]))
                {
                    VideoChatMembers.Add(chatMemberInfo[1]);
                    // The list was changed in place, so SetProperty would not fire; this call
                    // makes bindings refresh.
                    RaisePropertyChanged(() => VideoChatMembers);
                }
            }
        }
        /// <summary>
        /// This function will post the current status of the current appointment.
        /// </summary>
        /// <param name="ReasonForCancelAppointment"></param>
        /// <param name="statusId"></param>
        public async Task<bool> PostUpdateAppointmentStatus(string ReasonForCancelAppointment, int statusId)
        {
            try
            {
                // statusId and the reason are sent as given. A null VideoChatModel throws here,
                // which ends in PostException and false without the alert.
                VideoSessionEndPostData data = new VideoSessionEndPostData()
                {
                    AppointmentId = Convert.ToInt32(VideoChatModel.AppointmentId),
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    CancelReason = ReasonForCancelAppointment,
                    StatusId = statusId
                };
                var response = await _videoChatService.PostUpdateCancelAppStatus(data);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        return true;
                    }
                }
                // This alert appears only for a response that is null, has no header or is not
                // 200. Exceptions skip it.
                await _dialogService.ShowAlertAsync("Video Call has not ended properly", "Alert", "Ok");
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
            return false;
        }


        /// <summary>
        /// This function will post the rescheduled appointment.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="ReasonForRescheduleAppointment"></param>
        /// <returns></returns>
        public async Task<bool> PostRescheduleAppointment(string startTime, string endTime, string ReasonForRescheduleAppointment)
        {
            try
            {
                // Both times must exactly match month-day-year with dashes, a 12-hour hh:mm and an
                // AM or PM designator. A 24-hour value such as "14:30" fails because hh accepts
                // only 01 to 12. The resulting FormatException is caught and returns false without
                // the alert.
                RescheduleAppointmentPostData data = new RescheduleAppointmentPostData()
                {
                    StartDateTime = DateTime.ParseExact(startTime, "MM-dd-yyyy hh:mm tt", CultureInfo.InvariantCulture),
                    EndDateTime = DateTime.ParseExact(endTime, "MM-dd-yyyy hh:mm tt", CultureInfo.InvariantCulture),
                    AppointmentId = Convert.ToInt32(VideoChatModel.AppointmentId),
                    Reason = ReasonForRescheduleAppointment,
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId)
                };
                var response = await _videoChatService.PostRescheduleTeleMedicineAppointment(data);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        return true;
                    }
                }
                await _dialogService.ShowAlertAsync("Unable to post the appointment", "Alert", "Ok");
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
            return false;
        }

        /// <summary>
        /// This function will post the appointment to be rescheduled later.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> PostRescheduleAppointmentLater()
        {
            try
            {
                // Sends only the appointment id and the current member id. Unlike the other posts,
                // no alert is shown on failure, so the caller must react to false.
                RescheduleAppointmentLaterPostData data = new RescheduleAppointmentLaterPostData()
                {
                    AppointmentId = Convert.ToInt32(VideoChatModel.AppointmentId),
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId)
                };
                var response = await _videoChatService.PostRescheduleTeleMedicineAppointmentLater(data);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
            return false;
        }
        /// <summary>
        /// This function will post the change in virtual visit details.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> PostVirtualDetails()
        {
            try
            {
                // The SessionId comes from the Prepare parameters, not from VideoChatModel. The
                // service reports success as a bool, with no header to check.
                VirtualVisitDetailsModel data = new VirtualVisitDetailsModel()
                {
                    AppointmentId = Convert.ToInt32(VideoChatModel.AppointmentId),
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                    StatusId = VirtualDetailsStatusId,
                    ConnectedMembers = VirtualDetailsConnectedMembers,
                    eventName = VirtualDetailsEventName,
                    SessionId = _viewModelParams.SessionId
                };
                if (await _videoChatService.PostVirtualVisitDetails(data))
                {
                    return true;
                }
                await _dialogService.ShowAlertAsync("please try again", "Alert", "Ok");
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
            return false;
        }
        /// <summary>
        /// Checks connectivity before navigating and passes the appointment and session ids from
        /// VideoChatModel in a new parameter object. Because the method is async void, the catch
        /// here is the only place its exceptions are handled.
        /// </summary>
        public async void NavigateToClinicalPatientDemographicsViewModel()
        {
            try
            {
                //check for online
                if (!await _connectionService.CheckOnline())
                {
                    //show message
                    await _dialogService.ShowAlertAsync("No internet connection.", "Alert!", "OK");
                    return;
                }
                //navigate to clinical patient demographics screen
                await _mvxNavigationService.Navigate<ClinicalPatientDemographicsViewModel, Model.App.VideoChatViewModelParams>(new Model.App.VideoChatViewModelParams() { AppointmentId = VideoChatModel.AppointmentId, SessionId = VideoChatModel.SessionId });
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
        }


        /// <summary>
        /// Same flow as NavigateToClinicalPatientDemographicsViewModel, but opens the document
        /// upload screen.
        /// </summary>
        public async void NavigateToDocumentUploadViewModel()
        {
            try
            {
                //check for online
                if (!await _connectionService.CheckOnline())
                {
                    //show message
                    await _dialogService.ShowAlertAsync("No internet connection.", "Alert!", "OK");
                    return;
                }

                //navigate to Document Upload screen
                await _mvxNavigationService.Navigate<VideoCallDocumentUploadViewModel, Model.App.VideoChatViewModelParams>(new Model.App.VideoChatViewModelParams() { AppointmentId = VideoChatModel.AppointmentId, SessionId = VideoChatModel.SessionId });
            }
            catch (Exception exception)
            {
                //process exception when the call fails
                PostException(exception);
            }
        }

        #endregion

        #region DI
        /// <summary>
        /// Assigned once in the constructor. _masterDataService is used only to load the providers
        /// for a practice location.
        /// </summary>
        public readonly IMvxNavigationService _mvxNavigationService;
        public readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        protected readonly IVideoChatService _videoChatService;
        private IMasterDataService _masterDataService;

        #endregion

    }
}
