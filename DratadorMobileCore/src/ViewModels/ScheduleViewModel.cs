/*
 * Loads a user's appointment schedule from the schedule service for a chosen date range and
 * filters, and groups it by practice and location for display. Filter changes arrive as messenger
 * messages, whose handlers set the filter properties; while HasFilter is true, each setter (apart
 * from FromDate's) starts a fresh load. LoadData builds a JSON search request for either page 1 or
 * the next page, and BindResponse either replaces or appends to Schedules, then rebuilds
 * GroupedSchedules and the total count shown in the title. Other members record and upload
 * dictations, update appointment status in place, and pass requests for transcription files and
 * super bill documents through to the services.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Shared by the messenger handlers, the filter setters and the dictation and status methods.
    /// Schedules and GroupedSchedules hold the same wrapper objects, so changes to one item show in
    /// both lists.
    /// </summary>
    public class ScheduleViewModel : BaseViewModelT<ScheduleViewModelParams>, IScheduleViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IScheduleService _scheduleService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        protected readonly IMasterDataService _masterDataService;
        protected readonly IDictationRepository _dictationRepository;
        protected readonly IMainService _mainService;
        public IDictationService _dictationService;

        #region Fields
        MvxSubscriptionToken _scheduleDateChangeMessageToken;
        MvxSubscriptionToken _scheduleLocationChangeMessageToken;
        MvxSubscriptionToken _scheduleClearFilterMessageToken;
        MvxSubscriptionToken _schedulePatientFilterMessageToken;
        MvxSubscriptionToken _scheduleDictationStatusFilterMessageToken;
        MvxSubscriptionToken _scheduleProviderFilterMessageToken;
        /// <summary>
        /// Set by Prepare and read once by Initialize; when it is null, Initialize uses today's
        /// date and no dictation status filter.
        /// </summary>
        ScheduleViewModelParams _viewModelParameters;
        public bool isLoggedinUserIsProviderOrPA;
        /// <summary>
        /// Every page loaded since the last fresh load, in arrival order. BindResponse sets it to
        /// null when a fresh load returns nothing.
        /// </summary>
        private List<ScheduleResponseWrapper> _schedules = new List<ScheduleResponseWrapper>();
        private List<GroupedSchedules> _groupedSchedules = new List<GroupedSchedules>();
        private bool _hasFilters;
        private DateTime? _fromDate = DateTime.Now;
        private DateTime? _toDate = DateTime.Now;
        private string _locationId = "";
        private string _patientName = "";
        private string _dictationStatusId = "";
        /// <summary>
        /// Static, so every instance of this view model shares the same page numbers. The current
        /// page moves ahead only when it equals the previous page, and the previous page catches up
        /// only after a non-empty page has been bound.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        /// <summary>
        /// True from the moment an incremental load asks for the next page until BindResponse
        /// finishes. It tells BindResponse to append to the list rather than replace it.
        /// </summary>
        private static bool _isIncrementalLoad = false;
        /// <summary>
        /// When set before the view disappears, the message subscriptions stay in place so that
        /// filter messages are still received. ViewDisappeared clears the flag every time.
        /// </summary>
        public bool _isFilterEvent;
        private string _providerId;
        private int _totalScheduleCount;
        private string _scheduleTitle = "Schedules";
        private bool _isStatFile;
        /// <summary>
        /// Base title text without the count. UpdateScheduleTitle adds the count and writes the
        /// result to ScheduleTitle.
        /// </summary>
        private string scheduleTitle = "";
        /// <summary>
        /// Lets the first fresh load keep the title chosen in Initialize. Later fresh loads reset
        /// the title to "Schedules".
        /// </summary>
        private bool initialLoad = true;
        #endregion

        #region CTor
        public ScheduleViewModel(IMvxMessenger messenger,
            IScheduleService scheduleService,
            IConnectionService connectionService,
            IMvxNavigationService mvxNavigationService,
            IDialogService dialogService,
            IMasterDataService masterDataService,
            IDictationRepository dictationRepository,
            IMainService mainService, IDictationService dictationService
)
            : base(messenger)
        {
            _scheduleService = scheduleService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _masterDataService = masterDataService;
            _dictationRepository = dictationRepository;
            _mainService = mainService;
            _dictationService = dictationService;
            InitializeSchedule();
        }

        #endregion

        /// <summary>
        /// async void, so the base class cannot await this reload. Any exception it raises is not
        /// returned to the caller.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        public override void Prepare(ScheduleViewModelParams parameter)
        {
            base.Prepare(parameter);
            // Only stored here; Initialize reads it after this runs.
            _viewModelParameters = parameter;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // If _isFilterEvent is true, for example while a filter screen is open, the handlers
            // stay subscribed so that its messages still reach this view model.
            if (!_isFilterEvent)
            {
                ClearMessageSubcriptions();
            }
            _isFilterEvent = false;
        }

        public async Task SyncDictationFilesAsync()
        {
            await _dictationRepository.SyncPendingDictationAsync();
        }

        public async Task SyncAllDictationFilesAsync()
        {
            await _dictationRepository.SyncPendingDictationAsync(isFromSchedule: true);
            // A fresh load follows the sync, so paging goes back to page 1 and the list shows the
            // state after the sync.
            await LoadData();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Unsubscribing first keeps each handler from being registered twice when the view
            // appears again.
            ClearMessageSubcriptions();
            SubscribeToMessages();
        }

        public void ClearMessageSubcriptions()
        {
            if (_scheduleDateChangeMessageToken != null)
            {
                Messenger.Unsubscribe<ScheduleDateChangedMessage>(_scheduleDateChangeMessageToken);
            }
            if (_scheduleProviderFilterMessageToken != null)
            {
                Messenger.Unsubscribe<ProviderFilterChangedMessage>(_scheduleProviderFilterMessageToken);
            }
            if (_scheduleLocationChangeMessageToken != null)
            {
                Messenger.Unsubscribe<LocationFilterChangedMessage>(_scheduleLocationChangeMessageToken);
            }
            if (_scheduleClearFilterMessageToken != null)
            {
                Messenger.Unsubscribe<ClearFilterMessage>(_scheduleClearFilterMessageToken);
            }
            if (_schedulePatientFilterMessageToken != null)
            {
                Messenger.Unsubscribe<PatientNameFilterChangeMessage>(_schedulePatientFilterMessageToken);
            }
            if (_scheduleDictationStatusFilterMessageToken != null)
            {
                Messenger.Unsubscribe<DictationStausFilterChangedMessage>(_scheduleDictationStatusFilterMessageToken);
            }
        }

        protected void SubscribeToMessages()
        {
            _scheduleDateChangeMessageToken = Messenger.Subscribe<ScheduleDateChangedMessage>(OnScheduleDateChangeMessage);
            _scheduleProviderFilterMessageToken = Messenger.Subscribe<ProviderFilterChangedMessage>(OnScheduleProviderChangeMessage);
            _scheduleLocationChangeMessageToken = Messenger.Subscribe<LocationFilterChangedMessage>(OnScheduleLocationChangeMessage);
            _scheduleClearFilterMessageToken = Messenger.Subscribe<ClearFilterMessage>(OnClearFilterChangeMessage);
            _schedulePatientFilterMessageToken = Messenger.Subscribe<PatientNameFilterChangeMessage>(OnPatientNameFilterChangeMessage);
            _scheduleDictationStatusFilterMessageToken = Messenger.Subscribe<DictationStausFilterChangedMessage>(OnDictationStatusFilterChangeMessage);
        }

        public override async Task Initialize()
        {
            await base.InitializeAsync();
            // The role ids 2, 19 and 34 are the same check that LoadData uses to decide how a null
            // ProviderId is sent.
            if (UserAccount.User.Roles.Where(u => u.RoleId.Equals(2) ||
            u.RoleId.Equals(19) || u.RoleId.Equals(34)).Count() > 0)
            {
                isLoggedinUserIsProviderOrPA = true;
                if (_viewModelParameters != null)
                {
                    // Assigns the backing fields, not the properties, so no setter starts a load
                    // of its own here. The single LoadData call below does the work.
                    _fromDate = _viewModelParameters.FromDate;
                    _toDate = _viewModelParameters.ToDate;
                    // For these roles, a null status becomes "". A non-empty status switches the
                    // title to "Pending Dictations" and turns HasFilter on.
                    _dictationStatusId = _viewModelParameters.DictationStatusId == null ? "" : _viewModelParameters.DictationStatusId;
                }
                else
                {
                    _fromDate = DateTime.Now;
                    _toDate = DateTime.Now;
                    _dictationStatusId = "";
                }
                if (string.IsNullOrEmpty(_dictationStatusId))
                {
                    scheduleTitle = "Schedules";
                    HasFilter = false;
                }
                else
                {
                    scheduleTitle = "Pending Dictations";
                    HasFilter = true;
                }
            }
            else
            {
                if (_viewModelParameters != null)
                {
                    _fromDate = _viewModelParameters.FromDate;
                    _toDate = _viewModelParameters.ToDate;
                    // Here the status is copied as given and may be null. HasFilter is set only
                    // when the status is non-empty, and the title stays "Schedules".
                    _dictationStatusId = _viewModelParameters.DictationStatusId;
                    if (!string.IsNullOrEmpty(_viewModelParameters.DictationStatusId))
                    {
                        HasFilter = true;
                    }
                }
                scheduleTitle = "Schedules";
            }
            // This is the first fresh load, so LoadData keeps the title chosen above.
            await LoadData();
            UpdateScheduleTitle(scheduleTitle);
            if (HasFilter)
            {
                // A filtered load that returns nothing falls back to today's date range. This
                // second load is not the first, so LoadData resets the title to "Schedules".
                if (Schedules == null || Schedules.Count.Equals(0)) //Redirect to today's schedules
                {
                    _fromDate = DateTime.Now;
                    _toDate = DateTime.Now;
                    await LoadData();
                    UpdateScheduleTitle(scheduleTitle);
                }
            }

            // Locations and providers are cached in DataStore and fetched only when the cache is
            // null. A null provider response leaves the cache null, so the next Initialize tries
            // again.
            DataStore.Locations = DataStore.Locations ?? await _masterDataService.GetLocations(Convert.ToInt64(UserAccount.MemberId));
            if (DataStore.Providers == null)
            {
                Providers providers = await _masterDataService.GetProvidersForFilter(Convert.ToInt64(UserAccount.MemberId));
                DataStore.Providers = providers == null ? null : providers.ProviderList;
            }
        }

        public async Task LoadData(bool IsIncrementalLoad = false)
        {
            // Trace: after a fresh load, both page numbers are 1. An incremental call sees 1 == 1,
            // sets _isIncrementalLoad and requests page 2. A non-empty reply sets the previous
            // page to 2. An empty reply leaves it at 1, so later incremental calls request nothing
            // until a fresh load runs.
            if (IsIncrementalLoad)
            {
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = IsIncrementalLoad;
                    _currentPageNumber = _currentPageNumber + 1;
                }
            }
            else
            {
                // A fresh load always starts again from page 1, and BindResponse then replaces the
                // list.
                _previousPageNumber = _currentPageNumber = 1;
                if (!initialLoad)
                {
                    scheduleTitle = "Schedules";
                }
                else
                {
                    initialLoad = false;
                }
            }
            // A fresh load always queries. An incremental call queries only when the check above
            // has advanced the page.
            if (!IsIncrementalLoad || _isIncrementalLoad)
            {
                bool isProviderOrPA = UserAccount.User.Roles.Where(u => u.RoleId.Equals(2) ||
                u.RoleId.Equals(19) || u.RoleId.Equals(34)).Count() > 0;
                // Dates are sent as yyyy-MM-dd, or as empty strings when unset. For users with the
                // roles above, a null ProviderId is sent as null; for all other users it is sent
                // as "".
                var scheduleSearchModel = new ScheduleSearchModel()
                {
                    AppointmentStartDate = FromDate.HasValue ? FromDate.Value.ToString("yyyy-MM-dd") : string.Empty,
                    AppointmentEndDate = ToDate.HasValue ? ToDate.Value.ToString("yyyy-MM-dd") : string.Empty,
                    LocationId = LocationId,
                    PatientSearchString = PatientName,
                    DictationStatusId = DictationStatusId,
                    MemberId = UserAccount.User.UserId,
                    ProviderId = isProviderOrPA ? ProviderId : ProviderId ?? string.Empty,
                    Page = _currentPageNumber
                };
                // The service takes the search model as a JSON string, not as an object.
                string strSchedule = JsonConvert.SerializeObject(scheduleSearchModel);
                BindResponse(await _scheduleService.GetSchedules(strSchedule));
                UpdateScheduleTitle(scheduleTitle);
            }
        }

        public void BindResponse(ScheduleResponse schedules)
        {
            try
            {
                // A null response, a null list or an empty list is handled in the else branch.
                if (schedules != null && schedules.ScheduleList != null && schedules.ScheduleList.Count > 0)
                {
                    List<GroupedSchedules> groupedSchedules = null;
                    var currentLoadscheduleList = schedules.ScheduleList.Select(s => new ScheduleResponseWrapper(s, this)).ToList();
                    currentLoadscheduleList.ForEach(s =>
                    {
                        s.Item.DisplayLine1 = $"{s.Item.Patient.DisplayName} ({s.Item.Patient.Sex} - {s.Item.Patient.DOB})";
                        s.Item.DisplayLine2 = $"{s.Item.ProviderName}{(string.IsNullOrEmpty(s.Item.ProcedureName) ? "" : ", " + s.Item.ProcedureName)}";
                        s.Item.DisplayLine3 = $"{s.Item.CaseType}{(string.IsNullOrEmpty(s.Item.InjuryType) ? "" : ", " + s.Item.InjuryType)}{(!s.Item.AccidentDate.HasValue ? "" : ", " + s.Item.AccidentDate.Value.ToString("MM-dd-yyyy"))}";
                        s.Item.DisplayLine4 = $"{s.Item.AppointmentType}, {s.Item.AppointmentStatus}";
                    });
                    // Copies the current list into a new one before adding the new page. Assigning
                    // a new list lets SetProperty see a change and raise a notification.
                    if (_isIncrementalLoad)
                    {
                        var allSchedules = new List<ScheduleResponseWrapper>(Schedules);
                        allSchedules.AddRange(currentLoadscheduleList);
                        Schedules = allSchedules;
                    }
                    else
                    {
                        Schedules = currentLoadscheduleList;
                    }
                    // The groups are rebuilt from the full list, so header counts include every
                    // loaded page. A header reads "Practice - Location (n)".
                    groupedSchedules = Schedules.GroupBy(g => new { g.Item.Location.LocationName, g.Item.Practice }).Select(s =>
                    new GroupedSchedules
                    {
                        HeaderName = $"{s.Key.Practice} - {s.Key.LocationName} ({s.Count()})",
                        Schedules = s.ToList()
                    }).ToList();
                    GroupedSchedules = groupedSchedules;
                    // Marks this page as bound, which lets the next incremental call move on to
                    // the following page.
                    _previousPageNumber = _currentPageNumber;
                }
                else
                {
                    // An empty incremental page keeps what is already loaded. An empty fresh load
                    // clears both lists to null, so bindings must accept null.
                    if (!_isIncrementalLoad)
                    {
                        Schedules = null;
                        GroupedSchedules = null;
                    }
                }
                // Convert.ToInt32 of null gives 0, so a fresh load without paging info sets the
                // count to 0. An incremental load without paging info keeps the count it has.
                if (schedules?.PagingInfo != null || !_isIncrementalLoad)
                {
                    TotalScheduleCount = Convert.ToInt32(schedules?.PagingInfo?.TotalItems);
                }
                // Reset even when no data came back, which stops further incremental requests
                // after an empty page.
                _isIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                string exception = ex.Message;
            }
        }

        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId, int TranscriptionId, int DictationTypeId)
        {
            var transcriptionFileInfo = await _scheduleService.GetTranscriptionFile(AppointmentId, TranscriptionId, DictationTypeId);
            return transcriptionFileInfo;
        }

        private void OnScheduleDateChangeMessage(ScheduleDateChangedMessage message)
        {
            // HasFilter is set first so that the setters below start a load. FromDate's setter
            // does not load, so ToDate is assigned second, and the single load it starts uses both
            // new dates.
            HasFilter = true;
            FromDate = message.FromDate;
            ToDate = message.ToDate;
        }

        private void OnScheduleLocationChangeMessage(LocationFilterChangedMessage message)
        {
            HasFilter = true;
            // HasFilter is set first so that the LocationId setter below starts a load with the
            // new location.
            LocationId = message.LocationId;
        }

        private void OnScheduleProviderChangeMessage(ProviderFilterChangedMessage message)
        {
            HasFilter = true;
            ProviderId = message.ProviderId;
        }

        private void OnPatientNameFilterChangeMessage(PatientNameFilterChangeMessage message)
        {
            HasFilter = true;
            PatientName = message.PatientName;
        }

        private void OnDictationStatusFilterChangeMessage(DictationStausFilterChangedMessage message)
        {
            HasFilter = true;
            DictationStatusId = message.DictationStatusId;
        }

        private void OnClearFilterChangeMessage(ClearFilterMessage message)
        {
            // HasFilter is turned off first so that none of the setters below starts its own load.
            // One explicit load runs at the end.
            HasFilter = false;
            // FromDate is assigned first and ToDate second, both with the same current time.
            ToDate = FromDate = DateTime.Now;
            LocationId = string.Empty;
            PatientName = string.Empty;
            DictationStatusId = string.Empty;
            ProviderId = string.Empty;
            // Runs on a thread-pool task and is not awaited, so the handler returns before the
            // data arrives.
            Task.Run(async () =>
           {
               await LoadData();
           });
        }

        private void InitializeSchedule()
        {

        }
        public void NavigateToExternalDictation()
        {
            _mvxNavigationService.Navigate<ExternalDictationViewModel>();
        }

        #region Properties
        public List<ScheduleResponseWrapper> Schedules
        {
            get { return _schedules; }
            set
            {
                SetProperty(ref _schedules, value);
            }
        }

        public List<GroupedSchedules> GroupedSchedules
        {
            get { return _groupedSchedules; }
            set { SetProperty(ref _groupedSchedules, value); }
        }

        public void DictationRecordClick(Schedule item)
        {
            // Items that can be dictated go to the dictation screen, with this view model passed
            // along so that it can save and look up schedules.
            if (item.CanDictate)
            {
                _mvxNavigationService.Navigate<DictationViewModel, DictationViewModelParams>(new DictationViewModelParams { Schedule = item, ScheduleViewModel = this });
            }
            else if (!item.CanDictate && (item.AppointmentTypeId == 47) ||
                item.AppointmentTypeId == (int)Enumeration.AppointmentType.OptimumTelehealth ||
                item.AppointmentTypeId == (int)Enumeration.AppointmentType.GenericTelehealth ||
                item.AppointmentTypeId == (int)Enumeration.AppointmentType.MedCostTelehealth ||
                item.AppointmentTypeId == (int)Enumeration.AppointmentType.CallToCall ||
                item.AppointmentTypeId == (int)Enumeration.AppointmentType.MarketPlaceTelehealth)
            {
                // Reached only when CanDictate is false, for type id 47 or any of the listed
                // telehealth or call types.
                _mvxNavigationService.Navigate<PatientVirtualVisitViewModel, DictationViewModelParams>(new DictationViewModelParams { Schedule = item, ScheduleViewModel = this });
            }
            else
            {
                // The alert is not awaited.
                _dialogService.ShowAlertAsync("Appointment is not yet completed for dictation.", "Alert", "OK");
            }
        }

        public async Task<Dictation> ApproveRejectTranscription(Dictation TranscriptionInfo)
        {
            try
            {
                var transcriptionResponse = await _scheduleService.ApproveRejectTranscription(TranscriptionInfo);
                return transcriptionResponse;
            }
            catch (Exception ex)
            {
                // The exception is reported to the main service, and the caller gets null.
                await _mainService.PostExceptionInfo(ex);
            }
            return null;
        }

        private void UpdateScheduleTitle(string Title)
        {
            // For example, the base title "Pending Dictations" with a total of 12 shows "Pending
            // Dictations (12)". Callers must update TotalScheduleCount first, as BindResponse
            // does.
            ScheduleTitle = $"{Title} ({TotalScheduleCount})";
        }

        public async Task AddException(Exception ex)
        {
            await _mainService.PostExceptionInfo(ex);
        }

        public bool HasFilter
        {
            get { return _hasFilters; }
            set
            {
                SetProperty(ref _hasFilters, value);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Unlike the other filter setters, this one never starts a load. Callers set
                // ToDate afterwards to trigger a load.
                SetProperty(ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                SetProperty(ref _toDate, value);
                // While filters are on, each change starts an unawaited load on a thread-pool
                // task. ProviderId, LocationId, PatientName and DictationStatusId follow the same
                // pattern.
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadData();
                    });
                }
            }
        }

        public string ProviderId
        {
            get { return _providerId; }
            set
            {
                SetProperty(ref _providerId, value);
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadData();
                    });
                }
            }
        }

        public string LocationId
        {
            get { return _locationId; }
            set
            {
                SetProperty(ref _locationId, value);
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadData();
                    });
                }
            }
        }

        public string PatientName
        {
            get { return _patientName; }
            set
            {
                SetProperty(ref _patientName, value);
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadData();
                    });
                }
            }
        }

        public string DictationStatusId
        {
            get { return _dictationStatusId; }
            set { SetProperty(ref _dictationStatusId, value); if (_hasFilters) { Task.Run(async () => { await LoadData(); }); } }
        }

        public int TotalScheduleCount
        {
            get { return _totalScheduleCount; }
            set { SetProperty(ref _totalScheduleCount, value); }
        }

        public string ScheduleTitle
        {
            get { return _scheduleTitle; }
            set { SetProperty(ref _scheduleTitle, value); }
        }

        public bool IsDictated { get; set; }

        public string GetRecordingFileName(Schedule _schedule)
        {
            // Matches only loaded items whose EpisodeAppointmentRequestId has a value equal to
            // that of the given schedule. Returns null when no item matches.
            var selectedSchedule = Schedules.Where(sr => sr.Item.EpisodeAppointmentRequestId.HasValue && sr.Item.EpisodeAppointmentRequestId.Equals(_schedule.EpisodeAppointmentRequestId)).FirstOrDefault();
            if (selectedSchedule != null)
            {
                // The name is FirstName_LynxId_yyyyMMdd_ticks.mp4. The current tick count makes
                // each call return a different name for the same appointment.
                return string.Format("{0}_{1}_{2}_{3}.mp4", selectedSchedule.Item.Patient.FirstName, selectedSchedule.Item.LynxId, Convert.ToDateTime(selectedSchedule.Item.AppointmentStartDate).ToString("yyyyMMdd"), DateTime.Now.Ticks.ToString());
            }
            return null;
        }

        public async Task<Dictation> SaveDictation(string FileBase64String, int? DictationStatusId, string PhysicalFilePath, string FileName, Schedule _schedule)
        {
            // The schedule must be among the loaded Schedules, because its episode and dictation
            // ids are copied from there.
            var schedule = Schedules.Where(item => item.Item.EpisodeAppointmentRequestId.Equals(_schedule.EpisodeAppointmentRequestId)).FirstOrDefault();

            string fileName = FileName;
            var dictation = new Dictation
            {
                EpisodeId = schedule.Item.EpisodeId,
                StatusId = DictationStatusId,
                AttachmentContent = FileBase64String,
                AttachmentName = fileName,
                DictationId = schedule.Item.DictationId,
                EpisodeAppointmentRequestId = schedule.Item.EpisodeAppointmentRequestId,
                AttachmentType = "application/pdf",
                MemberId = Convert.ToInt64(UserAccount.MemberId)
            };

            bool isUploaded = false;
            var dictationResponse = await _dictationService.PostDictation(dictation);
            if (dictationResponse != null)
            {
                // Only a 200 status marks the dictation as uploaded and stores the DictationId
                // from the server. The local record below then carries that id.
                if (dictationResponse.Header.StatusCode.Equals(200))
                {
                    isUploaded = true;
                    schedule.Item.DictationId = dictationResponse.DictationId;
                }
            }
            // SaveAndContinue shows "In Progress". Any other status, including null, shows
            // "Dictation Completed".
            schedule.Item.DictationStatus = DictationStatusId.Equals(Convert.ToInt32(Enumeration.DictationRecordStatus.SaveAndContinue)) ? "In Progress" : "Dictation Completed";
            var dictationFile = new Dratador.Mobile.Core.Model.DB.Dictation
            {
                EpisodeId = schedule.Item.EpisodeId,
                StatusId = DictationStatusId,
                PhysicalFileName = PhysicalFilePath,
                AttachmentName = PhysicalFilePath,
                FileName = fileName,
                DisplayFileName = fileName,
                DictationId = schedule.Item.DictationId,
                EpisodeAppointmentRequestId = schedule.Item.EpisodeAppointmentRequestId,
                AttachmentType = "application/pdf",
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                CreatedDate = DateTime.UtcNow,
                UploadedToServer = isUploaded
            };

            // Local records are keyed by appointment request id and file path. A new pair is
            // inserted, while an existing record has only its UploadedToServer flag changed.
            var _dictation = await _dictationRepository.GetDictationAsync(schedule.Item.EpisodeAppointmentRequestId, PhysicalFilePath);
            if (_dictation is null)
            {
                await _dictationRepository.SaveDictationAsync(dictationFile);
            }
            else
            {
                _dictation.UploadedToServer = isUploaded;
                await _dictationRepository.UpdateDictationAsync(_dictation);
            }
            // Items are edited in place, so the notification is raised by hand to refresh the
            // grouped list.
            await RaisePropertyChanged(() => GroupedSchedules);
            return dictationResponse;
        }

        public bool IsStatFile
        {
            get
            {
                return _isStatFile;
            }
            set { SetProperty(ref _isStatFile, value); }
        }
        public async Task<UpdateAppointmentStatus> UpdateAppointmentStatus(int StatusId, int AppointmentId)
        {
            try
            {
                // ModifiedBy is the logged-in member id.
                var updateAppointmentStatus = new UpdateAppointmentStatus
                {
                    AppointmentId = AppointmentId,
                    StatusId = StatusId,
                    ModifiedBy = Convert.ToInt32(UserAccount.MemberId)
                };

                var response = await _scheduleService.PostUpdateAppointmentStatus(updateAppointmentStatus);
                if (response != null)
                {
                    // Local items are updated only after the server answers with status 200. Any
                    // exception is reported to the main service.
                    if (response.Header.StatusCode.Equals(200))
                    {
                        UpdateDictationStatusName(updateAppointmentStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                await _mainService.PostExceptionInfo(ex);
            }

            return null;
        }

        private void UpdateDictationStatusName(UpdateAppointmentStatus updateAppointmentStatus)
        {
            // Finds the changed appointment by comparing EpisodeAppointmentRequestId with the
            // AppointmentId that was sent. It then updates the flags, the status name and
            // DisplayLine4 to match the format used in BindResponse.
            _dialogService.ShowAlertAsync("Status is updated successfully.", "Alert", "OK");
            //Update Schedules List
            var itemToUpdate = Schedules.Where(sr => sr.Item.EpisodeAppointmentRequestId.Value.Equals(updateAppointmentStatus.AppointmentId)).FirstOrDefault();
            if (itemToUpdate != null)
            {
                if (Convert.ToInt32(Enumeration.AppointmentStatus.CheckedIn) == updateAppointmentStatus.StatusId)
                {
                    itemToUpdate.Item.IsCheckInEnabled = false;
                    itemToUpdate.Item.IsSuperBillEnabled = true;
                }
                if (Convert.ToInt32(Enumeration.AppointmentStatus.CheckedOut) == updateAppointmentStatus.StatusId)
                {
                    itemToUpdate.Item.IsCheckOutEnabled = false;
                    itemToUpdate.Item.IsSuperBillEnabled = true;
                }
                // The status text is the name of the enum member whose value is the new status id.
                itemToUpdate.Item.AppointmentStatus = Enum.GetName(typeof(Enumeration.AppointmentStatus), updateAppointmentStatus.StatusId);
                itemToUpdate.Item.DisplayLine4 = $"{itemToUpdate.Item.AppointmentType}, {itemToUpdate.Item.AppointmentStatus}";
                RaisePropertyChanged(() => Schedules);
            }

            //Update GroupedSchedules list
            var itemToUpdateInGroupedSchedules = GroupedSchedules.SelectMany(s => s.Schedules).ToList().Where(sr => sr.Item.EpisodeAppointmentRequestId.Value.Equals(updateAppointmentStatus.AppointmentId)).FirstOrDefault();
            // The groups hold the same wrapper objects as Schedules, so this usually finds the
            // item already changed above. Its CheckedOut branch also clears IsCheckInEnabled.
            if (itemToUpdateInGroupedSchedules != null)
            {
                if (Convert.ToInt32(Enumeration.AppointmentStatus.CheckedIn) == updateAppointmentStatus.StatusId)
                {
                    itemToUpdateInGroupedSchedules.Item.IsCheckInEnabled = false;
                    itemToUpdateInGroupedSchedules.Item.IsSuperBillEnabled = true;
                }
                if (Convert.ToInt32(Enumeration.AppointmentStatus.CheckedOut) == updateAppointmentStatus.StatusId)
                {
                    itemToUpdateInGroupedSchedules.Item.IsCheckOutEnabled = false;
                    itemToUpdateInGroupedSchedules.Item.IsCheckInEnabled = false;
                    itemToUpdateInGroupedSchedules.Item.IsSuperBillEnabled = true;
                }
                itemToUpdateInGroupedSchedules.Item.AppointmentStatus = Enum.GetName(typeof(Enumeration.AppointmentStatus), updateAppointmentStatus.StatusId);
                itemToUpdateInGroupedSchedules.Item.DisplayLine4 = $"{itemToUpdateInGroupedSchedules.Item.AppointmentType}, {itemToUpdateInGroupedSchedules.Item.AppointmentStatus}";
                RaisePropertyChanged(() => GroupedSchedules);
            }
        }

        public async Task<Model.Attachment> GetSuperBillDocument(int? PatientId, int? AppointmentId, int? Episodeid)
        {
            // Adds the logged-in member id to the request and returns the service result
            // unchanged.
            var superBillInfoResponse = await _scheduleService.GetSuperBillDocument(PatientId, AppointmentId, Episodeid, Convert.ToInt32(UserAccount.MemberId));
            return superBillInfoResponse;
        }

        public void NavigateToQuickAppointment()
        {
            _mvxNavigationService.Navigate<QuickAppointmentViewModel>();
        }
        #endregion
    }
}
