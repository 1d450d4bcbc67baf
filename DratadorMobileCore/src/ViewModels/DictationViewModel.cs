/*
 * Runs the dictation screen for one scheduled appointment. Prepare must run first: it stores the
 * navigation parameter and fills the header text, patient fields and role flags, and many methods
 * then read its Schedule. Start calls ReloadDataAsync. Three dictation lists (this appointment,
 * earlier ones, and the member's own earlier ones) are cached separately, and whichever one is on
 * screen is exposed through DictationListToBind. SaveDictation stores a local row, posts the
 * recording, marks the row uploaded on a 200 reply, syncs pending rows and reloads. Status changes
 * update DisplayLine4 and the matching row of the parent schedule list on the main thread.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;
using DB = Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.ViewModels
{
    public class DictationViewModel : BaseViewModelT<DictationViewModelParams>, IDictationViewModel
    {
        #region global variables

        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IDictationService _dictationService;
        private readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        private readonly IDictationRepository _dictationRepository;
        /// <summary>
        /// Set only in Prepare and exposed read-only as Parameters. Many methods dereference its
        /// Schedule, so calling them before Prepare throws NullReferenceException.
        /// </summary>
        private DictationViewModelParams _viewModelParams;
        protected readonly IScheduleService _scheduleService;
        protected readonly ISuperbillService _superbillService;
        /// <summary>
        /// Status texts that UpdateDictationStatusName writes into DisplayLine4 when the status id
        /// is SaveAndContinue or Completed.
        /// </summary>
        private const string _dictationStatusInProgress = "In Progress";
        private const string _dictationStatusCompleted = "Dictation Completed";
        /// <summary>
        /// Overwritten on every read of GetRecordingFileName, so it always holds the last generated
        /// name.
        /// </summary>
        string dictationfileName;
        protected readonly IErxService _erxService;

        ChatHubClient _chatHub = ChatHubClient.Instance;
        private Dictation _dictation;

        /// <summary>
        /// Per-tab caches. Null means not loaded yet, so each matching Get method fetches only when
        /// its cache is null or ForceUpdate is true.
        /// </summary>
        private List<DB.Dictation> _appointmentDictations;
        private List<DB.Dictation> _previousAppointmentDictations;
        private DictationCountModel _dictationsCount;
        private List<DB.Dictation> _mypreviousAppointmentDictations;

        /// <summary>
        /// The cache now on screen. Its setter also raises a change for IsEnableStatFile.
        /// </summary>
        private List<DB.Dictation> _dictationListToBind;

        private string _displayline1, _displayline2, _displayline3, _displayline4;
        private int? _dictationTypeId;
        private SuperbillPDF _superbill;
        /// <summary>
        /// Role flags. Prepare sets the first one, and IsOperativeOrNerveBlock sets the other two.
        /// Each is exposed through a lowercase property further down.
        /// </summary>
        private bool _isansthelogistforsurgery,_isNerverBlock,_isOperative;
        private bool? _isStatFile, isEnableStatFile;
        private string _appointmentStartDate, _appointmentType, _patientName, _patientGender, _patientDOB, _patientCaseNumber, _patientAppointmentStatus;
        private long? _patientid;
        private string _iFrameUrl, _errormessage;
        private string _patientProfilePhotoName, _patientProfilePhotoContent;
        /// <summary>
        /// Media toggles that NavigateToOnlineVirtualVisit copies into the virtual visit
        /// parameters.
        /// </summary>
        private bool _isEnableScreenShare, _isEnableAudioReceive, _isEnableAudioSend, _isEnableVideoReceive, _isEnableVideoSend;
        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the injected services. No data is read here; that waits for Prepare and
        /// Start.
        /// </summary>
        public DictationViewModel(IMvxMessenger messenger, IDictationService dictationService,
                                  IConnectionService connectionService,
                                  IMvxNavigationService mvxNavigationService, IDialogService dialogService, IDictationRepository dictationRepository, IScheduleService scheduleService, ISuperbillService superbillService, IErxService erxService) : base(messenger)
        {
            _dictationService = dictationService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _dictationRepository = dictationRepository;
            _scheduleService = scheduleService;
            _superbillService = superbillService;
            _erxService = erxService;
        }

        #endregion


        #region Load default Dictations

        /// <summary>
        /// Declared async void to fit the override, so the caller does not wait for
        /// ReloadDataAsync. base.Start runs before the reload begins.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        /// <summary>
        /// Builds the list for the current appointment. It fetches remote files, appends local rows
        /// not yet uploaded, and converts every CreatedDate from UTC to client time.
        /// DictationListToBind is cleared first, so the view is notified even when the same cached
        /// list is assigned back at the end.
        /// </summary>
        public async Task GetAppointmentDictations(bool ForceUpdate = false)
        {
            DictationListToBind = null;

            // The single | evaluates both bool operands and gives the same result as ||. Example:
            // a loaded cache with ForceUpdate false skips the fetch and just rebinds the cached
            // list.
            if (AppointmentDictations == null | ForceUpdate)
            {
                var dictationFiles = new List<DB.Dictation>();
                // Users holding role id 1 pass null as the dictation id and fetch by appointment
                // alone. All others also pass the schedule's DictationId.
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(1)).Count() > 0)
                {
                    dictationFiles = await _dictationService.GetDictaionAudioFiles(null, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
                }
                else
                {
                    dictationFiles = await _dictationService.GetDictaionAudioFiles(_viewModelParams.Schedule.DictationId, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
                }

                // .Value throws InvalidOperationException when the schedule has no appointment
                // request id. Only local rows still marked as not uploaded are merged in.
                var localDictationFiles = (await _dictationRepository.GetAppointmentDictationsAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId.Value))
                                          .Where(f => f.UploadedToServer.Equals(false)).ToList();
                // A null service reply becomes an empty list so AddRange has a target. Local
                // pending rows are then still shown.
                if (dictationFiles == null) dictationFiles = new List<DB.Dictation>();
                dictationFiles.AddRange(localDictationFiles);

                // The conversion changes the row objects in place, local rows included. A null
                // CreatedDate stays null.
                dictationFiles.ForEach(f =>
                {
                    f.CreatedDate = f.CreatedDate == null
                   ? f.CreatedDate
                   : f.CreatedDate.Value.UtcToClientTime();
                });
                AppointmentDictations = dictationFiles;
            }

            DictationListToBind = AppointmentDictations;
        }

        /// <summary>
        /// Loads earlier dictations of the episode, passing null as the third argument where
        /// GetMyPreviousAppointmentDictations passes the member id. A null reply is cached as an
        /// empty list, so later calls without ForceUpdate do not fetch again.
        /// </summary>
        public async Task GetPreviousAppointmentDictations(bool ForceUpdate = false)
        {
            DictationListToBind = null;

            if (PreviousAppointmentDictations == null | ForceUpdate)
            {
                // Both .Value reads throw InvalidOperationException when EpisodeId or
                // EpisodeAppointmentRequestId is null.
                PreviousAppointmentDictations = await _dictationService.GetPreviousDictaionAudioFiles(_viewModelParams.Schedule.EpisodeId.Value,
                                                _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value, null);
                PreviousAppointmentDictations = PreviousAppointmentDictations == null ? new List<DB.Dictation>() : PreviousAppointmentDictations;
            }

            DictationListToBind = PreviousAppointmentDictations;
        }

        /// <summary>
        /// Same flow as GetPreviousAppointmentDictations, but filtered by the signed-in member.
        /// Convert.ToInt32 returns 0 for a null MemberId and throws FormatException for non-numeric
        /// text.
        /// </summary>
        public async Task GetMyPreviousAppointmentDictations(bool ForceUpdate = false)
        {
            DictationListToBind = null;

            if (MyPreviousAppointmentDictations == null | ForceUpdate)
            {
                var allfiles = await _dictationService.GetPreviousDictaionAudioFiles(_viewModelParams.Schedule.EpisodeId.Value, _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value, Convert.ToInt32(UserAccount.MemberId));

                MyPreviousAppointmentDictations = allfiles;
                MyPreviousAppointmentDictations = MyPreviousAppointmentDictations == null ? new List<DB.Dictation>() : MyPreviousAppointmentDictations;
            }

            DictationListToBind = MyPreviousAppointmentDictations;
        }

        /// <summary>
        /// Merges one dictation into the cached appointment list without calling the server. A row
        /// with the same appointment id and FileName only gets its UploadedToServer value copied;
        /// otherwise the new row is appended. CreatedDate.Value throws when the incoming date is
        /// null.
        /// </summary>
        protected void UpdateAppointmentDication(DB.Dictation dictationFile)
        {
            dictationFile.CreatedDate = dictationFile.CreatedDate.Value.UtcToClientTime();
            // Works on a copy so the cached list instance is not changed in place. A null cache
            // gives an empty copy, and the new row becomes the only entry.
            var appointmentDictationsCopy = new DB.Dictation[AppointmentDictations == null ? 0 : AppointmentDictations.Count];
            AppointmentDictations?.CopyTo(appointmentDictationsCopy);
            var allAppointmentDictations = appointmentDictationsCopy.ToList();

            // The first row matching on both the appointment id and FileName is taken.
            var existingDictation = allAppointmentDictations.Where(d => d.EpisodeAppointmentRequestId.Equals(dictationFile.EpisodeAppointmentRequestId)
                                                                        && d.FileName.Equals(dictationFile.FileName)).FirstOrDefault();
            if (existingDictation == null)
            {
                allAppointmentDictations.Add(dictationFile);
            }
            else
            {
                existingDictation.UploadedToServer = dictationFile.UploadedToServer;
            }

            // Setting null before the merged list forces a change notification on the bound list.
            AppointmentDictations = null;
            AppointmentDictations = allAppointmentDictations;

            DictationListToBind = AppointmentDictations;
        }


        #endregion

        /// <summary>
        /// Copies the navigation parameter into header lines, patient fields and role flags. Any
        /// exception, such as a start date or DOB that Convert.ToDateTime cannot parse, goes to
        /// PostException. Fields after the failing step then keep their previous values.
        /// </summary>
        public override void Prepare(DictationViewModelParams parameter)
        {
            base.Prepare(parameter);
            try
            {
                _viewModelParams = parameter;
                // Example: display name "X", sex "F" and DOB "D" give "X (F - D)". The DOB is
                // shown raw here and reformatted only in PatientDOB below.
                DisplayLine1 = string.Format("{0} ({1} - {2})", Parameters.Schedule.Patient.DisplayName, Parameters.Schedule.Patient.Sex, Parameters.Schedule.Patient.DOB);
                // The start date is parsed with the current culture and shown as MM/dd/yyyy. An
                // empty date leaves the case id followed by " - ". parameter and Parameters are
                // the same object after the assignment above.
                DisplayLine2 = string.Format("{0} - {1}", Parameters.Schedule.LynxId,
                                             !string.IsNullOrEmpty(Parameters.Schedule.AppointmentStartDate)
                                             ? Convert.ToDateTime(parameter.Schedule.AppointmentStartDate).ToString("MM/dd/yyyy")
                                             : string.Empty);
                DisplayLine3 = string.Format("{0} - {1}", Parameters.Schedule.AppointmentType, Parameters.Schedule.AppointmentStatus);
                DisplayLine4 = string.Format("{0}", Parameters.Schedule.DictationStatus);
                // IsStatFile is the value UpdateTranscriptionStatFile later posts.
                // IsEnableStatFile is also switched on after a successful SaveDictation.
                IsStatFile = Parameters.Schedule.IsStatFile;
                IsEnableStatFile = Parameters.Schedule.IsEnableStatFile;

                AppointmentStartDate = !string.IsNullOrEmpty(Parameters.Schedule.AppointmentStartDate)
                                       ? Convert.ToDateTime(parameter.Schedule.AppointmentStartDate).ToString("MM/dd/yyyy")
                                       : string.Empty;
                AppointmentType = string.IsNullOrEmpty(Parameters.Schedule.AppointmentType) ? string.Empty : Parameters.Schedule.AppointmentType;
                PatientName = string.IsNullOrEmpty(Parameters.Schedule.Patient.DisplayName) ? string.Empty : Parameters.Schedule.Patient.DisplayName;
                PatientID = _viewModelParams.Schedule.Patient.ID;

                // The flag is set only when a role is present, and is true only for
                // NerveBlockProceedure. With no role, it keeps its previous value.
                if (Parameters.Schedule.SurgeryAssociatedRoles != null)
                {
                    isAnsthelogistforsurgery = Parameters.Schedule.SurgeryAssociatedRoles == (int)Enumeration.AssocitedRoles.NerveBlockProceedure;
                }
                // Must follow the assignment of _viewModelParams, because IsOperativeOrNerveBlock
                // reads ProviderId from it.
                IsOperativeOrNerveBlock();

                // A missing case number or appointment status is shown as N/A.
                PatientCaseNumber = string.IsNullOrEmpty(Parameters.Schedule.LynxId) ? "N/A" : Parameters.Schedule.LynxId;
                PatientAppointmentStatus = string.IsNullOrEmpty(Parameters.Schedule.AppointmentStatus) ? "N/A" : Parameters.Schedule.AppointmentStatus;

                string gender;
                // Maps the one-letter sex code by comparing it with enum names. Any other value,
                // null included, leaves the gender empty.
                if (Enumeration.PatientGenderTypes.M.ToString() == Parameters.Schedule.Patient.Sex)
                {
                    gender = Enumeration.GenderTypes.Male.ToString();
                }
                else if (Enumeration.PatientGenderTypes.F.ToString() == Parameters.Schedule.Patient.Sex)
                {
                    gender = Enumeration.GenderTypes.Female.ToString();
                }
                else if (Enumeration.PatientGenderTypes.U.ToString() == Parameters.Schedule.Patient.Sex)
                {
                    gender = "Unknown";
                }
                else
                {
                    gender = string.Empty;
                }

                // An age of 0 is treated as unknown and left out.
                var age = Parameters.Schedule.Patient.Age == 0 ? string.Empty : Parameters.Schedule.Patient.Age.ToString();

                // Builds "(gender, age)", "(gender)" or "(age)", and stays empty when both are
                // missing. Example: sex M with age 42 gives "(Male, 42)"; sex code Z with age 0
                // gives an empty string.
                if (!string.IsNullOrEmpty(gender) || !string.IsNullOrEmpty(age))
                {
                    PatientGender = "(";
                    if (!string.IsNullOrEmpty(gender))
                    {
                        PatientGender += gender;
                    }
                    if (!string.IsNullOrEmpty(gender) && !string.IsNullOrEmpty(age))
                    {
                        PatientGender += ", ";
                    }
                    if (!string.IsNullOrEmpty(age))
                    {
                        PatientGender += age;
                    }
                    PatientGender += ")";
                }
                else
                {
                    PatientGender = string.Empty;
                }

                // A null, empty or "NA" DOB (after trimming) shows as N/A. Otherwise the DOB is
                // parsed with US culture, so the month comes before the day, and shown as
                // MM/dd/yyyy.
                if (string.IsNullOrEmpty(Parameters.Schedule.Patient.DOB) || Parameters.Schedule.Patient.DOB.Trim() == "NA")
                {
                    PatientDOB = "N/A";
                }
                else
                {
                    var culture = new CultureInfo("en-US");
                    PatientDOB = Convert.ToDateTime(Parameters.Schedule.Patient.DOB, culture).ToString("MM/dd/yyyy");
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Sets role flags from the user account. The schedule's provider or a holder of role id 34
        /// gets isOperative, role id 56 gets isNerverBlock, and role id 1 gets both. This method
        /// only ever sets flags to true and never clears them. Errors go to PostException.
        /// </summary>
        public void IsOperativeOrNerveBlock()
        {
            try
            {
                if (UserAccount.MemberId == _viewModelParams.Schedule.ProviderId.ToString() || UserAccount.User.Roles.Where(s => s.RoleId.Equals(34)).Count() > 0)
                {
                    isOperative = true;
                }
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(56)).Count() > 0)
                {
                    isNerverBlock = true;
                }
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(1)).Count() > 0)
                {
                    isOperative = true;
                    isNerverBlock = true;
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Forwards to the schedule service with no error handling, so exceptions reach the caller.
        /// </summary>
        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId, int TranscriptionId, int DictationTypeId)
        {
            return await _scheduleService.GetTranscriptionFile(AppointmentId, TranscriptionId, DictationTypeId);
        }

        #region Properties

        public Dictation Dictation
        {
            get { return _dictation; }
            set { SetProperty(ref _dictation, value); }
        }

        public List<DB.Dictation> AppointmentDictations
        {
            get { return _appointmentDictations; }
            set { SetProperty(ref _appointmentDictations, value); }
        }

        public List<DB.Dictation> PreviousAppointmentDictations
        {
            get { return _previousAppointmentDictations; }
            set { SetProperty(ref _previousAppointmentDictations, value); }
        }

        public DictationCountModel DictationsCount
        {
            get { return _dictationsCount; }
            set { SetProperty(ref _dictationsCount, value); }
        }

        public List<DB.Dictation> MyPreviousAppointmentDictations
        {
            get { return _mypreviousAppointmentDictations; }
            set { SetProperty(ref _mypreviousAppointmentDictations, value); }
        }

        /// <summary>
        /// Re-raising IsEnableStatFile here makes the stat toggle refresh each time the visible
        /// list changes.
        /// </summary>
        public List<DB.Dictation> DictationListToBind
        {
            get { return _dictationListToBind; }
            set
            {
                SetProperty(ref _dictationListToBind, value);
                RaisePropertyChanged(() => IsEnableStatFile);
            }
        }

        public string DisplayLine1
        {
            get
            {
                return _displayline1;
            }
            set
            {
                SetProperty(ref _displayline1, value);
            }
        }

        public string DisplayLine2
        {
            get
            {
                return _displayline2;
            }
            set
            {
                SetProperty(ref _displayline2, value);
            }
        }

        public string DisplayLine3
        {
            get
            {
                return _displayline3;
            }
            set
            {
                SetProperty(ref _displayline3, value);
            }
        }

        public string DisplayLine4
        {
            get
            {
                return _displayline4;
            }
            set
            {
                SetProperty(ref _displayline4, value);
            }
        }

        /// <summary>
        /// Builds a fresh recording name on every read: prefix, patient first name, LynxId, start
        /// date as yyyyMMdd and the current tick count, ending in .mp4. Surgery uses OPR when the
        /// user has IsSurgeonDictatedOPR and NBR otherwise; every other appointment type uses MR.
        /// The tick count makes two reads differ. An empty start date makes Convert.ToDateTime
        /// throw FormatException.
        /// </summary>
        public string GetRecordingFileName
        {
            get
            {
                if (Parameters.Schedule.AppointmentTypeId == (int)Enumeration.ExamType.Surgery)
                {
                    if (UserAccount.User.IsSurgeonDictatedOPR)
                    {
                        dictationfileName = $"{"OPR"}_{Parameters.Schedule.Patient.FirstName}_{Parameters.Schedule.LynxId}_{Convert.ToDateTime(Parameters.Schedule.AppointmentStartDate).ToString("yyyyMMdd")}_{DateTime.Now.Ticks.ToString()}.mp4";
                    }
                    else
                    {
                        dictationfileName = $"{"NBR"}_{Parameters.Schedule.Patient.FirstName}_{Parameters.Schedule.LynxId}_{Convert.ToDateTime(Parameters.Schedule.AppointmentStartDate).ToString("yyyyMMdd")}_{DateTime.Now.Ticks.ToString()}.mp4";
                    }
                }
                else
                {
                    dictationfileName = $"{"MR"}_{Parameters.Schedule.Patient.FirstName}_{Parameters.Schedule.LynxId}_{Convert.ToDateTime(Parameters.Schedule.AppointmentStartDate).ToString("yyyyMMdd")}_{DateTime.Now.Ticks.ToString()}.mp4";
                }
                return dictationfileName;
            }
        }

        public int? DictationTypeId
        {
            get { return _dictationTypeId; }
            set { SetProperty(ref _dictationTypeId, value); }
        }

        /// <summary>
        /// Returns the object stored by Prepare, or null before Prepare has run.
        /// </summary>
        public DictationViewModelParams Parameters
        {
            get { return _viewModelParams; }
        }

        /// <summary>
        /// Saves a recording or photo set. It first derives the dictation type if none is set and
        /// stores a local row as not uploaded, then posts the base64 content. On a 200 reply, the
        /// schedule takes the returned DictationId, the status text changes, stat-file is enabled
        /// and the local row is marked uploaded. Pending rows are then synced and the list reloaded
        /// whatever the reply was. Exceptions go to PostException and the method returns null.
        /// </summary>
        public async Task<Dictation> SaveDictation(string FileBase64String, int? DictationStatusId, string PhysicalFilePath, string FileName, List<Attachment> dictationPicList)
        {
            try
            {
                var dictationResponse = default(Dictation);
                string fileName = FileName;

                // The derived type is kept on the view model and reused by later saves and by
                // UpdateDictationStatus. Surgery with NerveBlockProceedure gives NBR, any other
                // surgery gives OPR, and non-surgery gives MR.
                if (DictationTypeId == null)
                {
                    if (Parameters.Schedule.AppointmentTypeId == (int)Enumeration.ExamType.Surgery)
                    {
                        if (Parameters.Schedule.SurgeryAssociatedRoles != null)
                        {
                            if (Parameters.Schedule.SurgeryAssociatedRoles == (int)Enumeration.AssocitedRoles.NerveBlockProceedure)
                            {
                                DictationTypeId = (int)Enumeration.DictationDetails.NBR;
                            }
                            else
                            {
                                DictationTypeId = (int)Enumeration.DictationDetails.OPR;
                            }
                        }
                        else
                        {
                            DictationTypeId = (int)Enumeration.DictationDetails.OPR;
                        }
                    }
                    else
                    {
                        DictationTypeId = (int)Enumeration.DictationDetails.MR;
                    }
                }

                // Starts false so the local row exists as pending before the network call. If the
                // post fails or throws, that row stays marked not uploaded.
                var isUploaded = false;

                // The local row stores the file path instead of the content. PhotoNameList is the
                // comma-joined photo names that SaveUpdateDictationToLocal uses to find photo-only
                // rows. A null dictationPicList throws in Select.
                var dictationFile = new DB.Dictation()
                {
                    EpisodeId = _viewModelParams.Schedule.EpisodeId.Value,
                    StatusId = DictationStatusId,
                    PhysicalFileName = PhysicalFilePath,
                    AttachmentName = PhysicalFilePath,
                    FileName = fileName,
                    DisplayFileName = fileName,
                    EpisodeAppointmentRequestId = _viewModelParams.Schedule.EpisodeAppointmentRequestId,
                    AttachmentType = "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    CreatedDate = DateTime.UtcNow,
                    UploadedToServer = isUploaded,
                    PhotoNameList = string.Join(",", dictationPicList.Select(s => s.Name)),
                    DictationTypeId = DictationTypeId
                };

                await SaveUpdateDictationToLocal(PhysicalFilePath, dictationPicList, fileName, isUploaded, dictationFile);

                // The server copy carries the base64 content, the photo attachments and the
                // schedule's current DictationId.
                var dictationInfo = new Dictation()
                {
                    EpisodeId = _viewModelParams.Schedule.EpisodeId.Value,
                    StatusId = DictationStatusId,
                    AttachmentContent = FileBase64String,
                    AttachmentName = fileName,
                    DictationId = _viewModelParams.Schedule.DictationId,
                    EpisodeAppointmentRequestId = _viewModelParams.Schedule.EpisodeAppointmentRequestId,
                    AttachmentType = "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    memberPhotos = dictationPicList,
                    DictationTypeId = DictationTypeId
                };

                dictationResponse = await _dictationService.PostDictation(dictationInfo);

                // Header is read only when the response itself is non-null. Any status other than
                // 200 leaves the local row pending.
                if (dictationResponse != null && dictationResponse.Header.StatusCode.Equals(200))
                {
                    isUploaded = true;

                    // Later posts, status updates and photo lookups use this id through the
                    // schedule.
                    _viewModelParams.Schedule.DictationId = dictationResponse.DictationId;
                    UpdateDictationStatusName(DictationStatusId);

                    dictationFile.DictationId = dictationResponse?.DictationId;
                    dictationFile.UploadedToServer = isUploaded;

                    IsEnableStatFile = true;
                    _viewModelParams.Schedule.IsEnableStatFile = true;

                    // This second call finds the row written above by file name or photo names,
                    // and updates its UploadedToServer and DictationId.
                    await SaveUpdateDictationToLocal(PhysicalFilePath, dictationPicList, fileName, isUploaded, dictationFile);
                }
                // Runs whether or not the post succeeded. The forced reload then merges server
                // rows with the local rows that are still pending.
                await _dictationRepository.SyncPendingDictationAsync(false, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
                await GetAppointmentDictations(true);

                return dictationResponse;
            }
            catch (Exception ex)
            {
                PostException(ex);
            }

            return null;
        }

        /// <summary>
        /// Looks up an existing row by file name when there is an audio path, or by the
        /// comma-joined photo names for photo-only dictations. An existing row gets its
        /// UploadedToServer flag and any known DictationId updated; a new row is inserted whole.
        /// </summary>
        private async Task SaveUpdateDictationToLocal(string PhysicalFilePath, List<Attachment> dictationPicList, string fileName, bool isUploaded, DB.Dictation dictationFile)
        {
            DB.Dictation existingDictationFile = null;
            if (!string.IsNullOrEmpty(PhysicalFilePath))
            {
                existingDictationFile = await _dictationRepository.GetDictationAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId, fileName: fileName);
            }
            else
            {
                existingDictationFile = await _dictationRepository
                                              .GetDictationAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId, photoName: string.Join(",", dictationPicList.Select(s => s.Name)));
            }

            if (existingDictationFile == null)
            {
                // A new row is stored with whatever UploadedToServer and DictationId dictationFile
                // holds at this point.
                await _dictationRepository.SaveDictationAsync(dictationFile);
            }
            else
            {
                existingDictationFile.UploadedToServer = isUploaded;
                // A null id in the new data never erases an id the stored row already has.
                existingDictationFile.DictationId = dictationFile.DictationId ?? existingDictationFile.DictationId;
                await _dictationRepository.UpdateDictationAsync(existingDictationFile);
            }
        }

        public async Task<string> GetDictationAudioFile(string fileName)
        {
            return await _dictationService.GetDictationAudioFile(fileName);
        }

        /// <summary>
        /// Marks the appointment's dictation Completed. Pending local rows are synced first, and a
        /// 200 sync reply updates the schedule's DictationId so the status update uses the current
        /// id. The list is reloaded before the update reply is checked, and DisplayLine4 changes
        /// only on a 200 reply.
        /// </summary>
        public async Task UpdateDictationStatus(DB.Dictation DictationInfo)
        {
            var resp = await _dictationRepository.SyncPendingDictationAsync(false, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
            if (resp != null)
            {
                if (resp.Header.StatusCode.Equals(200))
                {
                    _viewModelParams.Schedule.DictationId = resp.DictationId;
                }
            }

            var dictationInfo = new Dictation()
            {
                EpisodeId = _viewModelParams.Schedule.EpisodeId.Value,
                StatusId = Convert.ToInt32(Enumeration.DictationRecordStatus.Completed),
                DictationId = _viewModelParams.Schedule.DictationId,
                EpisodeAppointmentRequestId = _viewModelParams.Schedule.EpisodeAppointmentRequestId,
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                DictationTypeId = DictationTypeId
            };

            var response = await _dictationService.UpdateDictationStatus(dictationInfo);
            await GetAppointmentDictations(true);

            if (response != null)
            {
                if (response.Header.StatusCode.Equals(200))
                {
                    UpdateDictationStatusName(dictationInfo.StatusId);
                }
            }
        }

        public async Task DeleteDictationLocally(DB.Dictation DictationInfo)
        {
            await _dictationRepository.DeleteDictationAsync(DictationInfo);
        }

        /// <summary>
        /// Runs on the main thread. SaveAndContinue maps to "In Progress" and Completed maps to
        /// "Dictation Completed"; any other id keeps the current text. For surgery, the text
        /// changes only for a nerve-block role or a user with IsSurgeonDictatedOPR. A null status
        /// id changes neither the text nor the parent row.
        /// </summary>
        public void UpdateDictationStatusName(int? DictationStatusId)
        {

            InvokeOnMainThread(() =>
            {

                if (DictationStatusId != null)
                {
                    if (Parameters.Schedule.AppointmentTypeId == (int)Enumeration.ExamType.Surgery)
                    {
                        if (Parameters.Schedule.SurgeryAssociatedRoles != null)
                        {
                            if (Parameters.Schedule.SurgeryAssociatedRoles.Equals((int)Enumeration.AssocitedRoles.NerveBlockProceedure))
                            {
                                DisplayLine4 = DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.SaveAndContinue) ? _dictationStatusInProgress : DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.Completed) ? _dictationStatusCompleted : DisplayLine4;
                            }
                            else if (UserAccount.User.IsSurgeonDictatedOPR)
                            {
                                DisplayLine4 = DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.SaveAndContinue) ? _dictationStatusInProgress : DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.Completed) ? _dictationStatusCompleted : DisplayLine4;
                            }
                        }
                        else if (UserAccount.User.IsSurgeonDictatedOPR)
                        {
                            DisplayLine4 = DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.SaveAndContinue) ? _dictationStatusInProgress : DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.Completed) ? _dictationStatusCompleted : DisplayLine4;
                        }
                    }
                    else
                    {
                        DisplayLine4 = DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.SaveAndContinue) ? _dictationStatusInProgress : DictationStatusId == Convert.ToInt32(Enumeration.DictationRecordStatus.Completed) ? _dictationStatusCompleted : DisplayLine4;
                    }


                    // Mirrors the new dictation id and status into the matching row of the parent
                    // schedule list, so that screen shows the change without reloading (no schedule
                    // screen when opened from the assessments screen).
                    var updatedAppointment = _viewModelParams.ScheduleViewModel?.Schedules.Where(s => s.Item.EpisodeAppointmentRequestId.Equals(_viewModelParams.Schedule.EpisodeAppointmentRequestId))
                                            .Select(s => s)
                                            .FirstOrDefault();


                    // Copies the schedule's DictationId, the given status id and the text just set
                    // into that row.
                    if (updatedAppointment != null)
                    {
                        updatedAppointment.Item.DictationId = _viewModelParams.Schedule.DictationId;
                        updatedAppointment.Item.DictationStatusId = DictationStatusId;
                        updatedAppointment.Item.DictationStatus = DisplayLine4;
                    }
                }
            }, true);
        }
        #endregion

        public void AssesmentsClick()
        {
            _mvxNavigationService.Navigate<AssesmentsViewModel>();
        }

        /// <summary>
        /// If the appointment already has a superbill PDF file, a validation message carrying it is
        /// published and nothing else happens. Otherwise the sections are fetched: one section or
        /// fewer publishes a message with no document, and more opens the superbill editor with
        /// this view model and any existing superbill id.
        /// </summary>
        public async Task SuperBillingClick()
        {
            var superbillDoc = await GetAppointmentSuperBillPDF();
            if (superbillDoc != null && !string.IsNullOrEmpty(superbillDoc.PhysicalFileName))
            {
                new PublishMessage().PublishSuperbillValidationMessage(superbillDoc, true);
                return;
            }

            var superbillDetails = await GetSuperBillSections();
            if (superbillDetails.SuperBillSectionsList.Count <= 1)
            {
                new PublishMessage().PublishSuperbillValidationMessage(null, false);
            }
            else
            {
                await _mvxNavigationService.Navigate<SuperBillViewModel, SuperbillViewModelParams>(new SuperbillViewModelParams()
                {
                    AppointmentId = _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value,
                    DictationViewModel = this,
                    SuperBillId = superbillDoc != null ? superbillDoc.SuperbillDetailsid : default,
                    SuperbillSections = superbillDetails
                });
            }
        }

        public SuperbillPDF SuperBill
        {
            get { return _superbill; }
            set { SetProperty(ref _superbill, value); }
        }

        /// <summary>
        /// .Value throws InvalidOperationException when the schedule has no appointment request id.
        /// GetSuperBillSections below has the same rule.
        /// </summary>
        public async Task<SuperbillPDF> GetAppointmentSuperBillPDF()
        {
            return await _superbillService.GetAppointmentSuperBillPDF(Parameters.Schedule.EpisodeAppointmentRequestId.Value);
        }

        public async Task<SuperBillSectionList> GetSuperBillSections()
        {
            return await _superbillService.GetSuperBillSections(Parameters.Schedule.EpisodeAppointmentRequestId.Value);
        }

        #region Dictation Photos

        public async Task<AttachmentList> GetManualDictationPhotos(int dictationID)
        {
            return await _dictationService.GetManualDictationPhotos(dictationID);
        }

        /// <summary>
        /// DictationId.Value throws while the schedule's DictationId is null.
        /// </summary>
        public async Task<DictationAttachmentNames> GetDictationPhotoList()
        {
            return await _dictationService.GetDictationPhotoNameList(_viewModelParams.Schedule.DictationId.Value);
        }

        public async Task<Attachment> GetDicatationAttachment(string FileName)
        {
            return await _dictationService.GetDicatationAttachment(FileName);
        }

        /// <summary>
        /// Reads local rows only, with no server call.
        /// </summary>
        public async Task<List<DB.Dictation>> GetAllDictationFiles()
        {
            return await _dictationRepository.GetAppointmentDictationAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId, null, null);
        }
        #endregion
        /// <summary>
        /// Checks connectivity first and shows an alert instead of navigating when offline. The
        /// whole schedule is passed to the video chat screen. Errors go to PostException.
        /// </summary>
        public async Task NavigateToVideoChat()
        {
            try
            {                
                if (!await _connectionService.CheckOnline())
                {
                    await _dialogService.ShowAlertAsync("No internet connection.", "Alert!", "OK");
                    return;
                }
                await _mvxNavigationService.Navigate<VideoChatViewModel, VideoChatViewModelParams>(new VideoChatViewModelParams()
                {
                    SessionId = _viewModelParams.Schedule.VideoSessionId,
                    DisplayName = _viewModelParams.Schedule.Patient.DisplayName,
                    ScheduleParams = _viewModelParams.Schedule
                });
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
        /// <summary>
        /// Forwards the five media toggle flags to the virtual visit screen. The navigation task is
        /// not awaited.
        /// </summary>
        public void NavigateToOnlineVirtualVisit()
        {            
            _mvxNavigationService.Navigate<VirtualVisitViewModel, VirtualVisitViewModelParams>(new VirtualVisitViewModelParams()
            {
                SessionId = "",
                AppId = "",
                TokenId = "",
                UserId = "",
                UserName = "",
                IsEnableAudioSend = isEnableAudioSend,
                IsEnableVideoSend = isEnableVideoSend,
                IsEnableScreenShare = isEnableScreenShare,
                IsEnableAudioReceive = isEnableAudioReceive,
                IsEnableVideoReceive = isEnableVideoReceive
            });
        }
        /// <summary>
        /// Posts the current IsStatFile for the schedule's dictation id, with the member id as
        /// ModifiedBy. A null DictationId is sent as null.
        /// </summary>
        public async Task UpdateTranscriptionStatFile()
        {
            var transIsStatFile = new TranscriptionIsStatFile()
            {
                EpisodeAudioTrascriptionId = _viewModelParams.Schedule.DictationId ?? null,
                IsStatFile = IsStatFile,
                ModifiedBy = Convert.ToInt32(UserAccount.MemberId)
            };
            await _dictationService.PostTranscriptionStatFile(transIsStatFile);
        }

       
        public bool isAnsthelogistforsurgery
        {
            get { return _isansthelogistforsurgery; }
            set { SetProperty(ref _isansthelogistforsurgery, value); }
        }

        public bool isNerverBlock
        {
            get { return _isNerverBlock; }
            set { SetProperty(ref _isNerverBlock, value); }
        }

        public bool isOperative
        {
            get { return _isOperative; }
            set { SetProperty(ref _isOperative, value); }
        }
        public bool? IsStatFile
        {
            get { return _isStatFile; }
            set
            {
               
                SetProperty(ref _isStatFile, value);
            }
        }

        /// <summary>
        /// Re-raised whenever DictationListToBind changes, and set to true after SaveDictation gets
        /// a 200 reply.
        /// </summary>
        public bool? IsEnableStatFile
        {
            get { return isEnableStatFile; }
            set
            {

                SetProperty(ref isEnableStatFile, value);
            }
        }

        public string AppointmentStartDate
        {
            get { return _appointmentStartDate; }
            set { SetProperty(ref _appointmentStartDate, value); }
        }
        public string AppointmentType
        {
            get { return _appointmentType; }
            set { SetProperty(ref _appointmentType, value); }
        }
        public string PatientName
        {
            get { return _patientName; }
            set { SetProperty(ref _patientName, value); }
        }
        public string PatientGender
        {
            get { return _patientGender; }
            set { SetProperty(ref _patientGender, value); }
        }
        public string PatientDOB
        {
            get { return _patientDOB; }
            set { SetProperty(ref _patientDOB, value); }
        }
        public string PatientCaseNumber
        {
            get { return _patientCaseNumber; }
            set { SetProperty(ref _patientCaseNumber, value); }
        }
        public string PatientAppointmentStatus
        {
            get { return _patientAppointmentStatus; }
            set { SetProperty(ref _patientAppointmentStatus, value); }
        }
        public long? PatientID
        {
            get { return _patientid; }
            set { SetProperty(ref _patientid, value); }
        }


        /// <summary>
        /// Fetches the eRx page address for the patient and member. It returns true only on a 200
        /// reply with a non-empty IFrameURL. A 200 reply without one stores ErrorMessage and
        /// returns false with no alert. A null reply, a missing header or any other status shows a
        /// retry alert. Exceptions go to PostException and give false. A null PatientID converts to
        /// 0.
        /// </summary>
        public async Task<bool> LoadErxUrl()
        {
            try
            {
                var erx = await _erxService.GetPatientAddEazyMedication(Convert.ToInt32(PatientID), Convert.ToInt32(UserAccount.MemberId));

                if (erx != null && erx.Header != null)
                {
                    if (erx.Header.StatusCode.Equals(200))
                    {
                        IFrameUrl = erx.IFrameURL;
                        if (!string.IsNullOrEmpty(IFrameUrl))
                        {
                            return true;
                        }
                        else
                        {
                            Errormessage = erx.ErrorMessage;
                            return false;
                        }
                    }
                }
                await _dialogService.ShowAlertAsync("Please try again.", "Alert!", "OK");
                return false;
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            return false;
        }

        public string IFrameUrl
        {
            get { return _iFrameUrl; }
            set { SetProperty(ref _iFrameUrl, value); }
        }
        public string Errormessage
        {
            get { return _errormessage; }
            set { SetProperty(ref _errormessage, value); }
        }

        /// <summary>
        /// Runs on a background task that this method does not await. It reads local rows, keeps
        /// those not uploaded, refreshes the counts, then opens the menu with the three cached
        /// lists, the counts and this view model. Lists not yet loaded are passed as null.
        /// </summary>
        public void NavigateToDictationMenu()
        {
            Task.Run(async () =>
            {
                var fileList = await _dictationRepository.GetAppointmentDictationsAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId.Value);

                var unsyncedFiles = fileList.Where(f => f.UploadedToServer.Equals(false)).ToList();
                await GetDictationsCount();

                await _mvxNavigationService.Navigate<DictationMenuViewModel, DictationViewModelParams>(new Model.App.DictationViewModelParams
                {
                    AppointmentDictations = AppointmentDictations,
                    PreviousAppointmentDictations = PreviousAppointmentDictations,
                    MyPreviousAppointmentDictations = MyPreviousAppointmentDictations,
                    DictationCountModel = DictationsCount,
                    Schedule = Parameters.Schedule,
                    ScheduleViewModel = _viewModelParams.ScheduleViewModel,
                    UnSynchedFiles = unsyncedFiles,
                    DictationViewModel = this
                });
            });
        }

        /// <summary>
        /// Passes the address stored by LoadErxUrl, so LoadErxUrl has to succeed first; otherwise
        /// IFrameUrl is null or stale.
        /// </summary>
        public async void NavigateToErxViewmodel()
        {

            await _mvxNavigationService.Navigate<ERXViewModel, ErxViewModelParams>(new ErxViewModelParams()
            {
                IFrameUrl = IFrameUrl
            });

        }

        /// <summary>
        /// On error, the exception goes to PostException and DictationsCount keeps its previous
        /// value.
        /// </summary>
        public async Task GetDictationsCount()
        {
            try
            {
                var resp = await _dictationService.GetDictaionCount(_viewModelParams.Schedule.EpisodeId.Value, _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value, Convert.ToInt32(UserAccount.MemberId));
                DictationsCount = resp;
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Updates the photo name and content only on a 200 reply; otherwise both keep their
        /// previous values.
        /// </summary>
        public async Task GetPatientProfileImage()
        {
            try
            {
                var resp = await _dictationService.GetPatientProfileImage(Parameters.Schedule.Patient.ProfilePhotoName);
                if (resp != null)
                {
                    if (resp.Header.StatusCode.Equals(200))
                    {
                        PatientProfilePhotoName = resp.Name;
                        PatientProfilePhotoContent = resp.Content;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        public string PatientProfilePhotoName
        {
            get { return _patientProfilePhotoName; }
            set { SetProperty(ref _patientProfilePhotoName, value); }
        }
        public string PatientProfilePhotoContent
        {
            get { return _patientProfilePhotoContent; }
            set { SetProperty(ref _patientProfilePhotoContent, value); }
        }
        /// <summary>
        /// This class never assigns these five toggles; NavigateToOnlineVirtualVisit only reads
        /// them.
        /// </summary>
        public bool isEnableScreenShare
        {
            get { return _isEnableScreenShare; }
            set { SetProperty(ref _isEnableScreenShare, value); }
        }
        public bool isEnableAudioReceive
        {
            get { return _isEnableAudioReceive; }
            set { SetProperty(ref _isEnableAudioReceive, value); }
        }
        public bool isEnableAudioSend
        {
            get { return _isEnableAudioSend; }
            set { SetProperty(ref _isEnableAudioSend, value); }
        }
        public bool isEnableVideoReceive
        {
            get { return _isEnableVideoReceive; }
            set { SetProperty(ref _isEnableVideoReceive, value); }
        }
        public bool isEnableVideoSend
        {
            get { return _isEnableVideoSend; }
            set { SetProperty(ref _isEnableVideoSend, value); }
        }
    }
}
