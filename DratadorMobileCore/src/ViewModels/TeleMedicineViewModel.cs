/*
 * Loads the signed-in member's telemedicine appointments as two paged lists, upcoming and past,
 * groups each by day for display, and handles dictation recordings for one selected appointment.
 * Each Get method builds a JSON search request, calls the telemedicine service and passes the
 * answer to its Bind method, which replaces or extends the list and rebuilds the day groups.
 * Paging state lives in static fields, and the incremental flag is raised by a Get call and
 * cleared by the Bind call that follows it, so the two must run in that order. The dictation
 * methods read TelMedSelectedPatientDetial, so it must be set before they are called.
 * SaveDictation stores a local row first, then posts it, then marks the row uploaded once the
 * server accepts it.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Every bindable property below is set through SetProperty from the base class rather than by
    /// writing its field directly.
    /// </summary>
    public class TeleMedicineViewModel : BaseViewModel, ITeleMedicineViewModel
    {
        /// <summary>
        /// Page counters and the incremental flag are static, so every instance of this view model
        /// shares them. The upcoming and past lists keep separate page counters but share the flag.
        /// </summary>
        private static int _previousPageNumber = 1;
        /// <summary>
        /// _currentPageNumber is the page last requested and _previousPageNumber is the page last
        /// bound; when they are equal, the next page may be asked for.
        /// </summary>
        private static int _currentPageNumber = 1;
        private static int _previousPastPageNumber = 1;
        private static int _currentPastPageNumber = 1;
        /// <summary>
        /// Raised by a Get call only when it advances to a new page, and cleared at the end of
        /// every Bind call.
        /// </summary>
        private static bool _isIncrementalLoad = false;
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        /// <summary>
        /// Overwritten with a freshly built name on each read of GetRecordingFileName.
        /// </summary>
        string dictationfileName;
        public readonly IConnectionService _connectionService;
        protected readonly IDictationService _dictationService;
        private readonly IDictationRepository _dictationRepository;
        ITelemedicineService _telemedicineService;
        private List<Model.DB.Dictation> _telemedicineDictationsAudioFiles;
        private TelMedScheduleSearchModel _telemedicineUpcomingAppointmentList;
        private TelMedScheduleSearchModel _telemedicinePastAppointmentList;
        private List<GroupedTelemedicineScheduleList> _groupedTelemedicineUpcoming;
        private List<GroupedTelemedicineScheduleList> _groupedTelemedicinePast;
        private Statuses _virtualVisitStatuses;
        private List<Status> _virtualVisitStatusesList;
        /// <summary>
        /// Sent as VirtualVisitStatusIds in both the upcoming and the past search, so it filters
        /// both lists.
        /// </summary>
        private string _virtualVisitStatusId;
        private TelMedScheduleDetails _telMedSelectedPatientDetial;
        /// <summary>
        /// Stays null until set; SaveDictation fills in the telemedicine type when it is still
        /// null.
        /// </summary>
        private int? _dictationTypeId;
        /// <summary>
        /// The constructor only stores the services; no data is loaded until Initialize runs.
        /// </summary>
        public TeleMedicineViewModel(IMvxMessenger messenger,
           IDialogService dialogService,
             IMvxNavigationService mvxNavigationService,
             IConnectionService connectionService,
             IDictationService dictationService,
             IDictationRepository dictationRepository,
             ITelemedicineService telemedicineService)
             : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _connectionService = connectionService;
            _dictationService = dictationService;
            _dictationRepository = dictationRepository;
            _telemedicineService = telemedicineService;
        }
        public override void Prepare()
        {
            base.Prepare();
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            // The three loads run one after another with no filters and from page 1, so both page
            // counters start at 1.
            await GetTelemedicineUpcomingAppointmentList();
            await GetTelemedicinePastAppointmentList();
            await GetTelemedicineAppointmentStatusList();
        }
        /// <summary>
        /// Get Upcoming Telemedicine Appointments List
        /// </summary>
        /// <param name="IsIncrementalLoad"></param>
        /// <param name="SerachString"></param>
        /// <param name="appointmentStartDate"></param>
        /// <param name="appointmentEndDate"></param>
        /// <returns></returns>
        public async Task GetTelemedicineUpcomingAppointmentList(bool IsIncrementalLoad = false, string SerachString = null, DateTime? appointmentStartDate = null, DateTime? appointmentEndDate = null)
        {
            if (IsIncrementalLoad)
            {
                // Equal counters mean the last requested page has been bound. For example, after
                // the first load both are 1, so a scroll sets current to 2 and asks for page 2.
                // While they differ, the counter is not advanced again.
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber++;
                }
            }
            else
            {
                _previousPageNumber = _currentPageNumber = 1; //always reset page number to 1 if details loaded from start
                _isIncrementalLoad = false;
            }
            // The counters above are already changed when the device is offline; in that case only
            // the alert is shown and the lists are left as they were.
            if (await _connectionService.CheckOnline())
            {
                // A request goes out for a full reload, or for an incremental load while the flag
                // is raised; otherwise nothing is sent.
                if (!IsIncrementalLoad || _isIncrementalLoad)
                {
                    // A missing start or end date is sent as an empty string rather than null, and
                    // a present date is sent as year-month-day only. MemberId is converted to an
                    // int from UserAccount.MemberId.
                    string param = JsonConvert.SerializeObject(new TelMedScheduleSearchDataModel
                    {
                        MemberId = Convert.ToInt32(UserAccount.MemberId),
                        DisplayMode=(int)TelemedicineDisplayMode.Upcoming,
                        PatientSearchString = SerachString,
                        Page = _currentPageNumber,
                        AppointmentStartDate = !appointmentStartDate.HasValue ? "" : appointmentStartDate.Value.ToString("yyyy-MM-dd"),
                        AppointmentEndDate = !appointmentEndDate.HasValue ? "" : appointmentEndDate.Value.ToString("yyyy-MM-dd"),
                        VirtualVisitStatusIds = VirtualVisitStatusId
                    });
                    // Bind runs synchronously on the awaited answer, so the lists are up to date
                    // when this method returns.
                    BindTelemedicineUpcomingAppointmentList(await _telemedicineService.GetTelemedicineAppointmentList(param));
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }
        /// <summary>
        ///  Bind Upcoming Telemedicine Appointments List
        /// </summary>
        /// <param name="AppointmentList"></param>
        public void BindTelemedicineUpcomingAppointmentList(TelMedScheduleSearchModel AppointmentList)
        {
            try
            {
                // Only a non-null page with at least one entry changes the stored list; a null or
                // empty answer goes to the else branch.
                if (AppointmentList != null && AppointmentList.ScheduleList != null && AppointmentList.ScheduleList.Count > 0)
                {
                    List<GroupedTelemedicineScheduleList> appointment = new List<GroupedTelemedicineScheduleList>();
                    string title = string.Empty;
                    if (_isIncrementalLoad)
                    {
                        // The current entries are copied into a new list and the new page is
                        // appended, so 10 entries already shown plus a page of 10 give 20. The
                        // combined list replaces ScheduleList on the new answer object, so the
                        // other fields of the stored model come from the latest page.
                        TelMedScheduleDetails[] arr = new TelMedScheduleDetails[TelemedicineUpcomingAppointmentList.ScheduleList.Count];
                        TelemedicineUpcomingAppointmentList.ScheduleList.CopyTo(arr);
                        List<TelMedScheduleDetails> schedule = arr.ToList();
                        schedule.AddRange(AppointmentList.ScheduleList);

                        AppointmentList.ScheduleList = schedule;
                        // Assigning a different object through the property setter is what updates
                        // the view.
                        TelemedicineUpcomingAppointmentList = AppointmentList;
                    }
                    else
                    {
                        TelemedicineUpcomingAppointmentList = AppointmentList;
                    }
                    // Marks the requested page as bound, so the counters are equal again and the
                    // next scroll can advance.
                    _previousPageNumber = _currentPageNumber;

                    // Groups are rebuilt from the whole list each time, so a day whose visits span
                    // two pages still ends up as one group. Visits within a day are sorted by
                    // start time, and the days are sorted in ascending order.
                    foreach (var schedulelist in TelemedicineUpcomingAppointmentList.ScheduleList.GroupBy(g => g.AppointmentStartDate.Value.Date).Select(s => new
                    {
                        AppointmentStartDate = s.Key,
                        TelMedScheduleDetails = s.OrderBy(o => o.AppointmentStartDate).ToList()
                    }).OrderBy(o => o.AppointmentStartDate).ToList())
                    {
                        // The header is the month and day followed by three spaces and the visit
                        // count; a day with 3 visits shows its date, three spaces, then "3
                        // Visits".
                        title = schedulelist.AppointmentStartDate.ToString("MMM dd") + "   ";
                        if (schedulelist.TelMedScheduleDetails != null && schedulelist.TelMedScheduleDetails.Count > 0)
                        {
                            title += schedulelist.TelMedScheduleDetails.Count.ToString() + "  Visits";
                        }
                        GroupedTelemedicineScheduleList model = new GroupedTelemedicineScheduleList
                        {
                            HeaderTitle = title,
                            telMedScheduleList = schedulelist.TelMedScheduleDetails
                        };
                        appointment.Add(model);
                    }
                    // The grouped list is replaced as a whole, so the view is updated once per
                    // page.
                    GroupedTelemedicineUpcoming = appointment;
                }
                else
                {
                    // A null answer (a failed request) lets the next scroll ask the same page again;
                    // after an empty page, scrolling stays stopped until a load from the start.
                    if (AppointmentList == null)
                        _currentPageNumber = _previousPageNumber;
                    // A load from the start that finds nothing clears both lists so the view shows
                    // empty. After a failed or empty next page, the entries already shown are
                    // kept.
                    if (!_isIncrementalLoad)
                    {
                        TelemedicineUpcomingAppointmentList = null;
                        GroupedTelemedicineUpcoming = null;
                    }
                }
                // Cleared after every bind, success or not, so each incremental load needs a new
                // Get call to raise it again.
                _isIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                // Errors are posted rather than thrown, so the awaiting Get method still completes
                // normally.
                PostException(ex);
            }
        }
        /// <summary>
        /// Get Past Telemedicine Appointments List
        /// </summary>
        /// <param name="IsIncrementalLoad"></param>
        /// <param name="SerachString"></param>
        /// <param name="appointmentStartDate"></param>
        /// <param name="appointmentEndDate"></param>
        /// <returns></returns>
        public async Task GetTelemedicinePastAppointmentList(bool IsIncrementalLoad = false, string SerachString = null, DateTime? appointmentStartDate = null, DateTime? appointmentEndDate = null)
        {
            // Same paging rules as the upcoming list, with its own page counters. The incremental flag is shared.
            if (IsIncrementalLoad)
            {
                // The same equal-counters check as for the upcoming list, here on the past
                // counters; for example, past counters of 1 and 1 lead to a request for past page
                // 2.
                if (_currentPastPageNumber.Equals(_previousPastPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPastPageNumber++;
                }
            }
            else
            {
                _previousPastPageNumber = _currentPastPageNumber = 1; //always reset page number to 1 if details loaded from start
                _isIncrementalLoad = false;
            }
            if (await _connectionService.CheckOnline())
            {
                if (!IsIncrementalLoad || _isIncrementalLoad)
                {
                    // The request is the same as for the upcoming list except for the past display
                    // mode and the past page counter.
                    string param = JsonConvert.SerializeObject(new TelMedScheduleSearchDataModel
                    {
                        MemberId = Convert.ToInt32(UserAccount.MemberId),
                        DisplayMode = (int)TelemedicineDisplayMode.Past,
                        PatientSearchString = SerachString,
                        Page = _currentPastPageNumber,
                        AppointmentStartDate = !appointmentStartDate.HasValue ? "" : appointmentStartDate.Value.ToString("yyyy-MM-dd"),
                        AppointmentEndDate = !appointmentEndDate.HasValue ? "" : appointmentEndDate.Value.ToString("yyyy-MM-dd"),
                        VirtualVisitStatusIds = VirtualVisitStatusId
                    });
                    // The answer goes to the past binder, which reads and clears the same shared
                    // incremental flag.
                    BindTelemedicinePastAppointmentList(await _telemedicineService.GetTelemedicineAppointmentList(param));
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }
        /// <summary>
        ///  Bind Past Telemedicine Appointments List
        /// </summary>
        /// <param name="AppointmentList"></param>
        public void BindTelemedicinePastAppointmentList(TelMedScheduleSearchModel AppointmentList)
        {
            try
            {
                if (AppointmentList != null && AppointmentList.ScheduleList != null && AppointmentList.ScheduleList.Count > 0)
                {
                    List<GroupedTelemedicineScheduleList> appointment = new List<GroupedTelemedicineScheduleList>();
                    string title = string.Empty;
                    // Appends the new page to the past entries already held, in the same way as
                    // for the upcoming list.
                    if (_isIncrementalLoad)
                    {
                        TelMedScheduleDetails[] arr = new TelMedScheduleDetails[TelemedicinePastAppointmentList.ScheduleList.Count];
                        TelemedicinePastAppointmentList.ScheduleList.CopyTo(arr);
                        List<TelMedScheduleDetails> schedule = arr.ToList();
                        schedule.AddRange(AppointmentList.ScheduleList);

                        AppointmentList.ScheduleList = schedule;
                        TelemedicinePastAppointmentList = AppointmentList;
                    }
                    else
                    {
                        TelemedicinePastAppointmentList = AppointmentList;
                    }
                    #region List Group by AppointmentStartDate
                    // Records the past page as bound, so a later incremental call may move to the
                    // next past page.
                    _previousPastPageNumber = _currentPastPageNumber;
                    foreach (var schedulelist in TelemedicinePastAppointmentList.ScheduleList.GroupBy(g => g.AppointmentStartDate.Value.Date).Select(s => new
                    {
                        AppointmentStartDate = s.Key,
                        TelMedScheduleDetails = s.OrderBy(o => o.AppointmentStartDate).ToList()
                    }).OrderBy(o => o.AppointmentStartDate).ToList())
                    {
                        // The header is the same as for upcoming days except that four spaces
                        // separate the date and the count.
                        title = schedulelist.AppointmentStartDate.ToString("MMM dd") + "    ";
                        if (schedulelist.TelMedScheduleDetails != null && schedulelist.TelMedScheduleDetails.Count > 0)
                        {
                            title += schedulelist.TelMedScheduleDetails.Count.ToString() + "  Visits";
                        }
                        GroupedTelemedicineScheduleList model = new GroupedTelemedicineScheduleList
                        {
                            HeaderTitle = title,
                            telMedScheduleList = schedulelist.TelMedScheduleDetails
                        };
                        appointment.Add(model);
                    }
                    GroupedTelemedicinePast = appointment;
                    #endregion
                }
                else
                {
                    // A null answer rolls the past counter back so the same page can be requested
                    // again.
                    if (AppointmentList == null)
                        _currentPastPageNumber = _previousPastPageNumber;
                    // Only a load from the start clears the past lists; a failed incremental page
                    // keeps what is shown.
                    if (!_isIncrementalLoad)
                    {
                        TelemedicinePastAppointmentList = null;
                        GroupedTelemedicinePast = null;
                    }
                }
                // Cleared here too, which also affects the upcoming list because the flag is
                // shared.
                _isIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Merges the dictations held on the server for an appointment request with local
        /// recordings not yet uploaded, then converts their creation times to client time.
        /// </summary>
        public async Task GetDictationAudioFiles(int? dictationId = null, int? episodeAppointmentRequestId = null)
        {
            List<Model.DB.Dictation> dictationFiles = null;
            // A user holding the doctor role asks the server without a dictationId, so the query
            // is filtered only by appointment request; other users pass both ids.
            if (UserAccount.User.Roles.Where(s=>s.RoleId.Equals((int)Enumeration.UserRole.Doctor))
                .Count() > 0)
            {
                dictationFiles = await _dictationService.GetDictaionAudioFiles(null, episodeAppointmentRequestId);
            }
            else
            {
                dictationFiles = await _dictationService.GetDictaionAudioFiles(dictationId, episodeAppointmentRequestId);
            }
            var data = await _dictationRepository.GetAppointmentDictationsAsync(episodeAppointmentRequestId);
            // Only local rows whose UploadedToServer is false are added, so a row that was already
            // posted is not listed twice.
            var LocalDictationaudio = data.Where(f => f.UploadedToServer.Equals(false)).ToList();

            if (dictationFiles == null)
            {
                // A null answer from the service becomes an empty list, so local recordings are
                // still shown.
                dictationFiles = new List<Model.DB.Dictation>();
            }
            dictationFiles.AddRange(LocalDictationaudio);

            dictationFiles.ForEach(f =>
            {
                // Entries without a creation date are left as they are. Local rows are stored with
                // a UTC time, so they are converted like the server entries.
                f.CreatedDate = !f.CreatedDate.HasValue ? f.CreatedDate : f.CreatedDate.Value.UtcToClientTime();
            });

            // The merged list is assigned once, so the view is updated with the full result.
            TelemedicineDictationsAudioFiles = dictationFiles;
        }

        /// <summary>
        /// Returns true when the repository holds any dictation row for the appointment request,
        /// whether uploaded or not; an empty result or an error gives false.
        /// </summary>
        public async Task<bool> GetLocalDictationAudioFiles(int? episodeAppointmentRequestId = null)
        {
            try
            {
                var data = await _dictationRepository.GetAppointmentDictationsAsync(episodeAppointmentRequestId);
                if (data.Count > 0)
                {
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
        ///  Get Appointment Status List
        /// </summary>
        async Task GetTelemedicineAppointmentStatusList()
        {
            // When the service returns null, VirtualVisitStatusesList keeps its previous value.
            VirtualVisitStatuses = await _telemedicineService.GetVirtualVisitStatusesList();
            if (VirtualVisitStatuses != null)
            {
                VirtualVisitStatusesList = VirtualVisitStatuses.StatusesList;
            }
        }
        public async Task<string> GetDictationAudioFile(string fileName)
        {
            return await _dictationService.GetDictationAudioFile(fileName);
        }
        /// <summary>
        /// Telemedicine Dictations List
        /// </summary>
        public List<Model.DB.Dictation> TelemedicineDictationsAudioFiles
        {
            get
            {
                return _telemedicineDictationsAudioFiles;
            }
            set
            {
                SetProperty(ref _telemedicineDictationsAudioFiles, value);
            }
        }
        /// <summary>
        /// Telemedicine Upcoming Appointment List
        /// </summary>
        public TelMedScheduleSearchModel TelemedicineUpcomingAppointmentList
        {
            get
            {
                return _telemedicineUpcomingAppointmentList;
            }
            set
            {
                SetProperty(ref _telemedicineUpcomingAppointmentList, value);
            }
        }
        /// <summary>
        /// Telemedicine Past Appointment List
        /// </summary>
        public TelMedScheduleSearchModel TelemedicinePastAppointmentList
        {
            get
            {
                return _telemedicinePastAppointmentList;
            }
            set
            {
                SetProperty(ref _telemedicinePastAppointmentList, value);
            }
        }
        /// <summary>
        ///  Grouped Telemedicine UpcomingSchedule list
        /// </summary>
        public List<GroupedTelemedicineScheduleList> GroupedTelemedicineUpcoming
        {
            get
            {
                return _groupedTelemedicineUpcoming;
            }
            set
            {
                SetProperty(ref _groupedTelemedicineUpcoming, value);
            }
        }
        /// <summary>
        ///  Grouped Telemedicine PastSchedule list
        /// </summary>
        public List<GroupedTelemedicineScheduleList> GroupedTelemedicinePast
        {
            get
            {
                return _groupedTelemedicinePast;
            }
            set
            {
                SetProperty(ref _groupedTelemedicinePast, value);
            }
        }
        /// <summary>
        ///  Virtual Visit Statuses
        /// </summary>
        public Statuses VirtualVisitStatuses
        {
            get
            {
                return _virtualVisitStatuses;
            }
            set
            {
                SetProperty(ref _virtualVisitStatuses, value);
            }
        }
        /// <summary>
        ///  Virtual Visit Status List
        /// </summary>
        public List<Status> VirtualVisitStatusesList
        {
            get
            {
                return _virtualVisitStatusesList;
            }
            set
            {
                SetProperty(ref _virtualVisitStatusesList, value);
            }
        }
        /// <summary>
        ///  Virtual Visit StatusId
        /// </summary>
        public string VirtualVisitStatusId
        {
            get
            {
                return _virtualVisitStatusId;
            }
            set
            {
                SetProperty(ref _virtualVisitStatusId, value);
            }
        }

        /// <summary>
        /// Each read builds a new name from "MR", the patient name, LynxId, the appointment date as
        /// yyyyMMdd and the current tick count, with an mp4 extension, so two reads give two
        /// different names. A null appointment date converts to DateTime.MinValue and shows as
        /// 00010101.
        /// </summary>
        public string GetRecordingFileName
        {
            get
            {
                dictationfileName = $"{"MR"}_{TelMedSelectedPatientDetial.PatientName}_{TelMedSelectedPatientDetial.LynxId}_{(Convert.ToDateTime(TelMedSelectedPatientDetial.AppointmentStartDate)).ToString("yyyyMMdd")}_{DateTime.Now.Ticks.ToString()}.mp4";
                return dictationfileName;
            }
        }

        /// <summary>
        /// Marks the selected appointment's dictation as completed on the server and sends the
        /// current DictationTypeId with it.
        /// </summary>
        public async Task UpdateDictationStatus(Model.DB.Dictation DictationInfo)
        {
            try
            {
                //First checking user have any draft dictation
                Dratador.Mobile.Core.Model.Dictation response = await _dictationRepository.SyncPendingDictationAsync(false, Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId));
                if (response != null)
                {
                    // Only a successful sync answer replaces the DictationId used in the status
                    // update below.
                    if (response.Header.StatusCode.Equals((int)Enumeration.HttpStatusCodes.Success))
                    {

                        TelMedSelectedPatientDetial.DictationId = response.DictationId;
                    }
                }
                // Whatever DictationId the selected appointment holds after the sync is the one
                // sent with the completed status.
                Dratador.Mobile.Core.Model.Dictation _dictationInfo = new Model.Dictation()
                {
                    EpisodeId = Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeId),
                    StatusId = Convert.ToInt32((int)Enumeration.DictationRecordStatus.Completed),
                    DictationId = TelMedSelectedPatientDetial.DictationId,
                    EpisodeAppointmentRequestId = Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId),
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    DictationTypeId= DictationTypeId
                };
                await _dictationService.UpdateDictationStatus(_dictationInfo);
            }
            catch (Exception ex)
            {
                PostException(ex);
            }

        }

        /// <summary>
        /// Saves a dictation for the selected appointment locally, posts it with its base64 content
        /// and photos, and returns the server answer. It returns null when any step throws.
        /// </summary>
        public async Task<Model.Dictation> SaveDictation(string FileBase64String, int? DictationStatusId, string PhysicalFilePath, string FileName, List<Model.Attachment> dictationPicList)
        {
            try
            {
                string _fileName = FileName;
                bool isUploaded = false;
                if (!DictationTypeId.HasValue)
                {
                    // Sets the property itself, so the default type stays in place for later calls
                    // such as UpdateDictationStatus.
                    DictationTypeId = (int)Enumeration.DictationType.Telemedicine;
                }
                // The local row starts as not uploaded; the same path fills both PhysicalFileName
                // and AttachmentName.
                Model.DB.Dictation dictationFile = new Model.DB.Dictation()
                {
                    EpisodeId = Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeId),
                    StatusId = DictationStatusId,
                    PhysicalFileName = PhysicalFilePath,
                    AttachmentName = PhysicalFilePath,
                    FileName = _fileName,
                    DisplayFileName = _fileName,
                    EpisodeAppointmentRequestId = Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId),
                    AttachmentType = "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    CreatedDate = DateTime.UtcNow,
                    UploadedToServer = isUploaded,
                    PhotoNameList = string.Join(",", dictationPicList.Select(s => s.Name)),
                    DictationTypeId= DictationTypeId
                };
                // The row is stored before the network call, so the recording is kept locally even
                // if the post fails.
                await SaveUpdateDictationToLocal(PhysicalFilePath, dictationPicList, _fileName, isUploaded, dictationFile);

                Model.Dictation _dictationInfo = new Model.Dictation()
                {
                    EpisodeId = Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeId),
                    StatusId = DictationStatusId,
                    AttachmentContent = FileBase64String,
                    AttachmentName = _fileName,
                    DictationId = Convert.ToInt32(TelMedSelectedPatientDetial.DictationId),
                    EpisodeAppointmentRequestId = Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId),
                    AttachmentType= "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    memberPhotos = dictationPicList,
                    DictationTypeId= DictationTypeId
                };
                // A null answer or a failed status leaves the local row marked as not uploaded.
                Model.Dictation dictationResponse = await _dictationService.PostDictation(_dictationInfo);
                if (dictationResponse != null)
                {
                    if (dictationResponse.Header.StatusCode.Equals((int)Enumeration.HttpStatusCodes.Success))
                    {
                       isUploaded = true;
                        // The server's DictationId is stored on the selected appointment, so later
                        // posts and status updates for it use that id.
                        TelMedSelectedPatientDetial.DictationId = dictationResponse.DictationId;
                        dictationFile.DictationId = dictationResponse?.DictationId;
                        dictationFile.UploadedToServer = isUploaded;
                        // The second save finds the row stored above by file name or photo names,
                        // so it updates that row instead of inserting a new one.
                        await SaveUpdateDictationToLocal(PhysicalFilePath, dictationPicList, _fileName, isUploaded, dictationFile);
                    }
                }
                // Runs whether or not the post succeeded, so the repository can push rows that are
                // still marked as not uploaded.
                await _dictationRepository.SyncPendingDictationAsync(false, Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId));
                return dictationResponse;
            }
            catch (Exception ex)
            {
                PostException(ex);
                return null;
            }
        }

        /// <summary>
        /// With a file path, the local row is looked up by appointment request and file name;
        /// without one, it is looked up by the comma-joined photo names. If no row is found, the
        /// full new row is inserted.
        /// </summary>
        private async Task SaveUpdateDictationToLocal(string PhysicalFilePath, List<Model.Attachment> dictationPicList, string fileName, bool isUploaded, Model.DB.Dictation dictationFile)
        {
            Model.DB.Dictation dictation = null;
            if (!string.IsNullOrEmpty(PhysicalFilePath))
            {
                dictation = await _dictationRepository.GetDictationAsync(Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId), fileName);
            }
            else
            {
                dictation = await _dictationRepository.GetDictationAsync(Convert.ToInt32(TelMedSelectedPatientDetial.EpisodeAppointmentRequestId), null, String.Join(",", dictationPicList.Select(s => s.Name)));
            }
            if (dictation == null)
            {
                await _dictationRepository.SaveDictationAsync(dictationFile);
            }
            else
            {
                // On an existing row, the upload flag changes and any new DictationId on
                // dictationFile is copied onto it.
                dictation.UploadedToServer = isUploaded;
                dictation.DictationId = dictationFile.DictationId ?? dictation.DictationId;
                await _dictationRepository.UpdateDictationAsync(dictation);
            }
        }
            /// <summary>
            ///  Selected Patient Detial
            /// </summary>
            public TelMedScheduleDetails TelMedSelectedPatientDetial
        {
            get
            {
                return _telMedSelectedPatientDetial;
            }
            set
            {
                SetProperty(ref _telMedSelectedPatientDetial, value);
            }
        }

        /// <summary>
        /// Read by SaveDictation and UpdateDictationStatus and sent with every dictation post.
        /// </summary>
        public int? DictationTypeId
        {
            get
            {
                return _dictationTypeId;
            }
            set
            {
                SetProperty(ref _dictationTypeId, value);
            }
        }

        public async Task NavigateToVideoChat(TelMedScheduleDetails TelMedschedule)
        {
            try
            {
                // When offline, an alert is shown and no navigation takes place.
                if (!await _connectionService.CheckOnline())
                {
                    await _dialogService.ShowAlertAsync("No internet connection.", "Alert!", "OK");
                    return;
                }
                // The video session id and patient name come from the chosen schedule, which is
                // also passed whole; ScheduleParams is left null.
                await _mvxNavigationService.Navigate<VideoChatViewModel, VideoChatViewModelParams>(new VideoChatViewModelParams
                {
                    SessionId = TelMedschedule.VideoSessionId,
                    DisplayName = TelMedschedule.PatientName,
                    ScheduleParams = null,
                    TelMedScheduleParams = TelMedschedule
                });
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Asks the server to send the appointment to the patient by mail or SMS. It returns true
        /// only on a success status; any other answer shows an alert and returns false, and an
        /// error returns false without an alert.
        /// </summary>
        public async Task<bool> PostSendPatientMailORSMS(long? EpisodeAppointmentRequestId, string PatientPhoneNumber, string PatientEmailAddress)
        {
            try
            {
                SendPatientMailSMSPostData Model = new SendPatientMailSMSPostData();
                // A null appointment id converts to 0 through Convert.ToInt32.
                Model.AppointmentId = Convert.ToInt32(EpisodeAppointmentRequestId);
                Model.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                Model.EmailId = PatientEmailAddress;
                Model.MobileNumber = PatientPhoneNumber;

                var result = await _telemedicineService.PostSendPatientMailORSMS(Model);
                if (result != null && result.Header != null)
                {
                    if (result.Header.StatusCode.Equals((int)HttpStatusCodes.Success))
                    {
                        return true;
                    }
                }
                await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
                return false;
            }
            catch (Exception ex)
            {
                PostException(ex);
                return false;
            }
        }

        public void NavigateToQuickAppointment()
        {
            // The navigation task is not awaited, so this method returns before navigation
            // finishes.
            _mvxNavigationService.Navigate<QuickAppointmentViewModel>();
        }
    }
}
