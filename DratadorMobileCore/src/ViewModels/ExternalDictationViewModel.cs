/*
 * Drives the screen for recording external dictations. It loads master data into cascading
 * pickers, saves each recording to the local dictation store and posts it to the server, and pages
 * through the member's external dictations. Picking a practice name resolves its id and starts a
 * location lookup. The new location list resets the location to "Select", which starts a provider
 * lookup, and picking an appointment type starts a CPT and surgery lookup. These lookups run
 * through Task.Run without being awaited, so the dependent lists arrive later. The paging fields
 * are static, so every instance of the class shares one page position.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ExternalDictationViewModel : BaseViewModel, IExternalDictationViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IDictationService _dictationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private readonly IDictationRepository _dictationRepository;
        private readonly IMasterDataService _masterDataService;

        /// <summary>
        /// Paging state is static and shared by every instance. LoadData advances
        /// _currentPageNumber, and BindResponse copies it into _previousPageNumber once a page is
        /// merged or rolls it back on failure. The two values therefore differ only while a page
        /// load is in progress.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        /// <summary>
        /// Tells BindResponse whether to append the fetched page to ExternalDictations or to
        /// rebuild the list from page one plus local records.
        /// </summary>
        private static bool _isIncrementalLoad = false;

        public ExternalDictationViewModel(
                IMvxMessenger messenger,
                IDictationService dictationService,
                IConnectionService connectionService,
                IMvxNavigationService mvxNavigationService,
                IDialogService dialogService,
                IDictationRepository dictationRepository,
                IMasterDataService masterDataService) : base(messenger)
        {
            _dictationService = dictationService;
            _connectionService = connectionService;

            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _dictationRepository = dictationRepository;
            _masterDataService = masterDataService;
        }

        /// <summary>
        /// Start is async void, so whoever calls it does not wait for ReloadDataAsync to complete.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // LoadDataPracticeLocation is async void and is not awaited, so InitializeAsync can
            // finish before the picker lists are filled.
            LoadDataPracticeLocation();
        }

        /// <summary>
        /// Load Data of Practice Location Appointment Type
        /// </summary>
        public async void LoadDataPracticeLocation()
        {
            // Each list is fetched only while it is not yet loaded. Practices starts as an empty
            // list rather than null, so it is the Count test that makes the first call fetch.
            if (Practices == null || Practices.Count == 0)
            {
                var result = await _masterDataService.GetMemberPractices(Convert.ToInt64(UserAccount.MemberId));

                if (result != null)
                {
                    // Assigning through the properties, here and below, also rebuilds the matching
                    // name lists that the pickers show.
                    Practices = result?.PracticeList;
                }
            }

            // AppointmentTypes and ExternalDocumentsType start null, so the first call fetches
            // them. Once they are set, later calls skip the request.
            if (AppointmentTypes == null)
            {
                var result = await _masterDataService.GetAppointmentTypes();

                if (result != null)
                {
                    AppointmentTypes = result?.AppointmentTypeList;
                }
            }

            if (ExternalDocumentsType == null)
            {
                var result = await _masterDataService.GetExternalDocumentTypes();
                if (result != null)
                {
                    ExternalDocumentsType = result?.ExternalDocumentTypes;
                }
            }
        }

        public async Task SyncDictationFilesAsync()
        {
            // Hands pending local dictations to the repository. No list in this view model is
            // refreshed afterwards.
            await _dictationRepository.SyncPendingDictationAsync();
        }

        public async Task GetMemberPracticeLocations()
        {
            if (PracticeId != null)
            {
                // Assigning Locations rebuilds LocationNames, whose setter sets LocationName to
                // "Select". That setter in turn derives a LocationId and starts a provider lookup.
                var result = await _masterDataService.GetLocations(Convert.ToInt64(UserAccount.MemberId), PracticeId.Value);

                Locations = result?.LocationList;
                // After that cascade, the backing field is cleared directly, which skips the
                // LocationName setter and raises no change notification. LocationId is then set to
                // null, so no location counts as chosen.
                _locationName = null;
                LocationId = null;
            }
        }

        /// <summary>
        /// Get CPT Codes of Selected appointment type
        /// </summary>
        public async Task GetAppointmentTypesCptCodes()
        {
            // CptCodes is cleared in place even when no appointment type is set, and no property
            // change is raised for it.
            CptCodes.Clear();
            if (AppointmentTypeId != null)
            {
                var result = await _masterDataService.GetCptCodesForAppointmentType(AppointmentTypeId.Value);
                SurgeryList = result;
                // A null result becomes an empty SurgeryList, so the null test on the next line is
                // always false and Surgery takes Surgeries from whichever list is held.
                SurgeryList = SurgeryList == null ? new SurgeryList() : SurgeryList;
                Surgery = SurgeryList == null ? new List<Surgery>() : SurgeryList?.Surgeries;
            }
        }

        public async Task GetPracticeLocationAssociatedProvider()
        {
            if (LocationId != null)
            {
                // Assigning TreatingProviders rebuilds TreatingProviderNames, whose setter resets
                // TreatingProviderName to "Select" and so derives a TreatingProviderId. The two
                // lines after this one then clear the name field without notification and set the
                // id to null.
                var result = await _masterDataService.GetPracticeLocationAssociatedProvider(Convert.ToInt64(UserAccount.MemberId), LocationId.Value);

                TreatingProviders = result?.ProviderList;
                _treatingProviderName = null;
                TreatingProviderId = null;
            }
        }

        /// <summary>
        /// These backing lists start empty rather than null, unlike the appointment type, provider
        /// and document type lists declared further down.
        /// </summary>
        private List<Practice> _practices = new List<Practice>();
        private List<Model.Location> _locations = new List<Model.Location>();
        private List<Surgery> _surgery = new List<Surgery>();


        private SurgeryList _surgeryList = new SurgeryList();
        private List<int> _cptCodes = new List<int>();

        #region Public Properties

        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { SetProperty(ref _lastName, value); }
        }

        public int? PracticeId
        {
            get { return _practiceId; }
            set { SetProperty(ref _practiceId, value); }
        }

        public int? LocationId
        {
            get { return _locationId; }
            set { SetProperty(ref _locationId, value); }
        }

        public int? AppointmentTypeId
        {
            get { return _appointmentTypeId; }
            set { SetProperty(ref _appointmentTypeId, value); }
        }

        public int? TreatingProviderId
        {
            get { return _treatingProviderId; }
            set { SetProperty(ref _treatingProviderId, value); }
        }

        public int? ExternalDocumentTypeId
        {
            get { return _externalDocumentTypeId; }
            set { SetProperty(ref _externalDocumentTypeId, value); }
        }

        public string PracticeName
        {
            get { return _practiceName; }
            set
            {
                // The name is matched by exact string equality. When no practice has that name, as
                // with the "Select" placeholder, FirstOrDefault yields the default value of Id.
                SetProperty(ref _practiceName, value);
                if (Practices != null)
                {
                    PracticeId = Practices
                        .Where(p => p.Name.Equals(_practiceName))
                        .Select(s => s.Id)
                        .FirstOrDefault();
                    // The location lookup starts on the thread pool and is not awaited. Locations,
                    // and everything chained from it, are therefore set later and off the calling
                    // thread.
                    Task.Run(async () => await GetMemberPracticeLocations());
                }
            }
        }

        public string LocationName
        {
            get { return _locationName; }
            set
            {
                SetProperty(ref _locationName, value);
                if (Locations != null)
                {
                    // This uses the same exact-name match as PracticeName, and "Select" matches no
                    // location.
                    LocationId = Locations
                        .Where(p => p.LocationName.Equals(_locationName))
                        .Select(s => s.LocationId)
                        .FirstOrDefault();
                    // The lookup is fire-and-forget, so a quick second selection can start a
                    // second lookup before the first one has finished.
                    Task.Run(async () => await GetPracticeLocationAssociatedProvider());
                }
            }
        }

        public string AppointmentTypeName
        {
            get { return _appointmentTypeName; }
            set
            {
                SetProperty(ref _appointmentTypeName, value);
                if (AppointmentTypes != null)
                {
                    // Convert.ToInt32 turns a missing match into 0, whether FirstOrDefault returns
                    // 0 or null. AppointmentTypeId is therefore 0 rather than null for "Select".
                    AppointmentTypeId = Convert.ToInt32(AppointmentTypes
                        .Where(p => p.Name.Equals(value))
                        .Select(s => s.Id)
                        .FirstOrDefault());
                    // A CPT lookup runs only for a matched appointment type, not for id 0.
                    if (AppointmentTypeId != null && AppointmentTypeId.Value != 0)
                    {
                        Task.Run(async () => await GetAppointmentTypesCptCodes());
                    }
                }
            }
        }

        public string TreatingProviderName
        {
            get { return _treatingProviderName; }
            set
            {
                SetProperty(ref _treatingProviderName, value);
                if (TreatingProviders != null)
                {
                    // Providers are matched on Displayname, and the id comes from MemberId.
                    // Convert.ToInt32 gives 0 when no provider matches, as after the "Select"
                    // reset, and it throws OverflowException for a numeric MemberId outside the
                    // int range.
                    TreatingProviderId = Convert.ToInt32(TreatingProviders
                       .Where(p => p.Displayname.Equals(_treatingProviderName))
                       .Select(s => s.MemberId)
                       .FirstOrDefault());
                }
            }
        }

        public string ExternalDocumentTypeName
        {
            get { return _externalDocumentTypeName; }
            set
            {
                SetProperty(ref _externalDocumentTypeName, value);
                if (ExternalDocumentsType != null)
                {
                    // As in AppointmentTypeName, a missing match gives 0. Document type names
                    // carry no "Select" entry, so 0 comes only from a name that is not in the
                    // list.
                    ExternalDocumentTypeId = Convert.ToInt32(ExternalDocumentsType
                       .Where(p => p.ExternalDocumentTypeName.Equals(value))
                       .Select(s => s.Id)
                       .FirstOrDefault());
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }


        public string DOB
        {
            get { return _dob; }
            set { SetProperty(ref _dob, value); }
        }

        public string DOS
        {
            get { return _dos; }
            set { SetProperty(ref _dos, value); }
        }

        public Model.Dictation Dictation
        {
            get { return _dictation; }
            set { SetProperty(ref _dictation, value); }
        }

        public List<Practice> Practices
        {
            get { return _practices; }
            set
            {
                SetProperty(ref _practices, value);
                // Index 0 is the "Select" placeholder and PracticeNames[i] is Practices[i -
                // 1].Name, so three practices give four entries. Unlike LocationNames, setting
                // PracticeNames leaves PracticeName as it was.
                var data = _practices.Select(p => p.Name)?.ToList();
                if (data != null)
                {
                    data.Insert(0, "Select");
                }
                PracticeNames = data;
            }
        }

        public List<Model.Location> Locations
        {
            get { return _locations; }
            set
            {
                SetProperty(ref _locations, value);

                // A null Locations yields a null LocationNames. The LocationName reset that
                // follows then finds no list and starts no lookup.
                var data = _locations?.Select(p => p.LocationName).ToList();

                if (data != null)
                {
                    data.Insert(0, "Select");
                }

                LocationNames = data;
            }
        }

        public List<AppointmentType> AppointmentTypes
        {
            get { return _appointmentTypes; }
            set
            {
                SetProperty(ref _appointmentTypes, value);
                // This uses the same layout as PracticeNames, with "Select" at index 0 ahead of
                // the appointment type names.
                var result = _appointmentTypes.Select(p => p.Name).ToList();
                if (result != null)
                {
                    result.Insert(0, "Select");
                }
                AppointmentTypeNames = result;
            }
        }

        public List<Surgery> Surgery
        {
            get { return _surgery; }
            set { SetProperty(ref _surgery, value); }
        }

        public List<Provider> TreatingProviders
        {
            get { return _treatingProviders; }
            set
            {
                SetProperty(ref _treatingProviders, value);
                // This is null-safe like Locations. A null provider list gives a null
                // TreatingProviderNames, and the following reset to "Select" then leaves
                // TreatingProviderId untouched.
                var result = _treatingProviders?.Select(p => p.Displayname).ToList();
                if (result != null)
                {
                    result.Insert(0, "Select");
                }
                TreatingProviderNames = result;
            }
        }

        public List<ExternalDocumentType> ExternalDocumentsType
        {
            get { return _externalDocumentsType; }
            set
            {
                SetProperty(ref _externalDocumentsType, value);
                // No "Select" placeholder is added here, so these names line up index for index
                // with ExternalDocumentsType.
                var result = _externalDocumentsType.Select(p => p.ExternalDocumentTypeName).ToList();

                ExternalDocumentsTypeNames = result;
            }
        }
        public SurgeryList SurgeryList
        {
            get { return _surgeryList; }
            set { SetProperty(ref _surgeryList, value); }
        }

        public List<string> PracticeNames
        {
            get { return _practiceNames; }
            set { SetProperty(ref _practiceNames, value); }
        }

        public List<string> LocationNames
        {
            get { return _locationNames; }
            set
            {
                SetProperty(ref _locationNames, value);
                // Every new location list forces the selection back to "Select". While Locations
                // is set, this re-derives LocationId and starts a provider lookup.
                LocationName = "Select";
            }
        }

        public List<string> AppointmentTypeNames
        {
            get { return _appointmentTypeNames; }
            set { SetProperty(ref _appointmentTypeNames, value); }
        }

        public List<string> TreatingProviderNames
        {
            get { return _treatingProviderNames; }
            set
            {
                SetProperty(ref _treatingProviderNames, value);
                // Resetting to "Select" sets TreatingProviderId to 0 whenever TreatingProviders is
                // set, since no provider has that display name.
                TreatingProviderName = "Select";
            }
        }

        public List<string> ExternalDocumentsTypeNames
        {
            get { return _externalDocumentsTypeNames; }
            set { SetProperty(ref _externalDocumentsTypeNames, value); }
        }

        public List<Model.DB.Dictation> ExternalDictations
        {
            get { return _externalDictations; }
            set { SetProperty(ref _externalDictations, value); }
        }

        public List<int> CptCodes
        {
            get { return _cptCodes; }
            set { SetProperty(ref _cptCodes, value); }
        }

        public bool IsEmergencyAddOn
        {
            get { return _isEmergencyAddOn; }
            set { SetProperty(ref _isEmergencyAddOn, value); }
        }

        #region Private Properties

        private string _firstName;
        private string _lastName;

        private int? _practiceId;
        private int? _locationId;
        private int? _appointmentTypeId;
        private int? _treatingProviderId;
        private int? _externalDocumentTypeId;

        private string _practiceName;
        private string _locationName;
        private string _appointmentTypeName;
        private string _treatingProviderName;
        private string _externalDocumentTypeName;
        private string _description;
        private string _dob;
        private string _dos;

        private Model.Dictation _dictation;

        private List<AppointmentType> _appointmentTypes;
        private List<Provider> _treatingProviders;
        private List<ExternalDocumentType> _externalDocumentsType;

        private List<string> _practiceNames;
        private List<string> _locationNames;
        private List<string> _appointmentTypeNames;
        private List<string> _treatingProviderNames;
        private List<string> _externalDocumentsTypeNames;

        private List<Model.DB.Dictation> _externalDictations;

        private bool _isEmergencyAddOn;

        #endregion Private Properties

        public bool IsDictated { get; set; }

        public string GetRecordingFileName
        {
            get
            {
                // Each read builds a new name from the local time in ticks, e.g.
                // "ExternalDictation_" then the tick count then ".mp4". Read it once and keep the
                // value if the same name is needed twice.
                return "ExternalDictation_" + $@"{DateTime.Now.Ticks.ToString()}.mp4";
            }
        }

        public async Task<bool> SaveDictation(string FileBase64String, string PhysicalFilePath, string FileName, List<Attachment> dictationPicList, Model.DB.Dictation ExistingDictationFile = null)
        {
            try
            {
                // When ExistingDictationFile is given, its file name, DOB and DOS take the place
                // of the argument and the current fields. Empty strings from either source become
                // null.
                var fileName = ExistingDictationFile == null ? FileName : ExistingDictationFile.FileName;

                var dtDob = ExistingDictationFile == null ? (string.IsNullOrEmpty(DOB) ? null : DOB) : (string.IsNullOrEmpty(ExistingDictationFile.PatientDOB) ? null : ExistingDictationFile.PatientDOB);
                var dtDos = ExistingDictationFile == null ? (string.IsNullOrEmpty(DOS) ? null : DOS) : (string.IsNullOrEmpty(ExistingDictationFile.DOS) ? null : ExistingDictationFile.DOS);

                var SaveDictationLocalResult = false;
                var isUploaded = false;

                // The local record always takes patient names, selections, CPT codes and
                // description from the current fields, even when ExistingDictationFile is given;
                // only the server payload below falls back to the existing record. It starts with
                // UploadedToServer false.
                var dictationFile = new Model.DB.Dictation
                {
                    PhysicalFileName = PhysicalFilePath,
                    AttachmentName = PhysicalFilePath,
                    FileName = fileName,
                    DisplayFileName = fileName,
                    AttachmentType = "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    CreatedDate = DateTime.UtcNow,
                    UploadedToServer = isUploaded,
                    PatientFirstName = FirstName,
                    PatientLastName = LastName,
                    PatientDOB = string.IsNullOrEmpty(dtDob) ? null : dtDob,
                    DOS = string.IsNullOrEmpty(dtDos) ? null : dtDos,
                    PracticeId = PracticeId,
                    LocationId = LocationId,
                    AppointmentTypeId = AppointmentTypeId,
                    CPTCodeIds = string.Join(",", CptCodes),
                    PhotoNameList = string.Join(",", dictationPicList.Select(s => s.Name)),
                    ExternalDocumentTypeId = ExternalDocumentTypeId,
                    ProviderId = TreatingProviderId == null ? (long?)null : TreatingProviderId.Value,
                    IsEmergencyAddOn = IsEmergencyAddOn,
                    Description = Description,
                };

                // The local save comes before the post, so the recording is stored as not uploaded
                // even if the post fails or throws.
                SaveDictationLocalResult = await SaveUpdateManualDictationToLocal(PhysicalFilePath, dictationPicList, ExistingDictationFile, fileName, SaveDictationLocalResult, isUploaded, dictationFile);

                var dictation = new Model.Dictation
                {
                    AttachmentContent = FileBase64String,
                    AttachmentName = fileName,
                    AttachmentType = "application/pdf",

                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    PatientFirstName = ExistingDictationFile == null ? FirstName : ExistingDictationFile.PatientFirstName,
                    PatientLastName = ExistingDictationFile == null ? LastName : ExistingDictationFile.PatientLastName,
                    PatientDOB = string.IsNullOrEmpty(dtDob) ? null : dtDob,
                    DOS = string.IsNullOrEmpty(dtDos) ? null : dtDos,
                    PracticeId = ExistingDictationFile == null ? PracticeId : ExistingDictationFile.PracticeId,
                    LocationId = ExistingDictationFile == null ? LocationId : ExistingDictationFile.LocationId,
                    AppointmentTypeId = ExistingDictationFile == null ? AppointmentTypeId : ExistingDictationFile.AppointmentTypeId,
                    CPTCodeIds = ExistingDictationFile == null ? string.Join(",", CptCodes) : ExistingDictationFile.CPTCodeIds,
                    memberPhotos = dictationPicList,
                    ExternalDocumentTypeId = ExistingDictationFile == null ? ExternalDocumentTypeId : ExistingDictationFile.ExternalDocumentTypeId,
                    ProviderId = ExistingDictationFile == null ? (TreatingProviderId == null ? (long?)null : TreatingProviderId.Value) : ExistingDictationFile.ProviderId,
                    IsEmergencyAddOn = ExistingDictationFile == null ? IsEmergencyAddOn : ExistingDictationFile.IsEmergencyAddOn,
                    Description = ExistingDictationFile == null ? Description : ExistingDictationFile.Description
                };

                // The payload carries the base64 file content and the photo attachments
                // themselves, while the local record keeps only their comma-joined names.
                var dictationResponse = await _dictationService.PostExternalDictation(dictation);

                if (dictationResponse != null)
                {
                    // Only status 200 counts as success. The server DictationId and the upload
                    // flag are then written to dictationFile and saved again, and this second call
                    // finds the record written above and updates it.
                    if (dictationResponse.Header.StatusCode.Equals(200))
                    {
                        isUploaded = true;
                        dictationFile.DictationId = dictationResponse?.DictationId;
                        dictationFile.UploadedToServer = isUploaded;
                        SaveDictationLocalResult = await SaveUpdateManualDictationToLocal(PhysicalFilePath, dictationPicList, ExistingDictationFile, fileName, SaveDictationLocalResult, isUploaded, dictationFile);
                    }
                }

                // Fields are cleared after the post whether or not it succeeded, but not when an
                // exception was thrown earlier.
                ClearFields();

                // With no response, the result is the local save result. With a response, it is
                // whether the status is 200, so a 500 returns false even though the local save
                // succeeded.
                return dictationResponse == null ? SaveDictationLocalResult : dictationResponse.Header.StatusCode.Equals(200);
            }
            catch (Exception ex)
            {
                // Any exception is reported here and the method returns false without clearing
                // fields. This includes a null dictationPicList failing in the Select calls and an
                // exception passed on from UpdateAppointmentDication.
                PostException(ex);
            }
            return false;
        }

        private async Task<bool> SaveUpdateManualDictationToLocal(string PhysicalFilePath, List<Attachment> dictationPicList, Model.DB.Dictation ExistingDictationFile, string fileName, bool SaveDictationLocalResult, bool isUploaded, Model.DB.Dictation dictationFile)
        {
            Model.DB.Dictation dictationFileExist = null;
            // A dictation with a recording is looked up by its file name. One without a physical
            // file is looked up by its comma-joined photo names, taken from ExistingDictationFile
            // when it is given.
            if (!string.IsNullOrEmpty(PhysicalFilePath))
            {
                dictationFileExist = await _dictationRepository.GetDictationAsync(null, fileName);
            }
            else
            {
                var photoNameList = ExistingDictationFile == null ? string.Join(",", dictationPicList.Select(s => s.Name)) : ExistingDictationFile.PhotoNameList;
                dictationFileExist = await _dictationRepository.GetDictationAsync(null, null, photoNameList);
            }

            if (dictationFileExist == null)
            {
                SaveDictationLocalResult = await _dictationRepository.SaveDictationAsync(dictationFile);
                UpdateAppointmentDication(dictationFile);
            }
            else
            {
                // Only the upload flag and any known DictationId are changed on an existing
                // record. Its other stored fields stay as they were first saved.
                dictationFileExist.UploadedToServer = isUploaded;
                dictationFileExist.DictationId = dictationFile.DictationId ?? dictationFileExist.DictationId;
                SaveDictationLocalResult = await _dictationRepository.UpdateDictationAsync(dictationFileExist);
                // The shown list is updated from dictationFile, not from the stored record, so the
                // list receives dictationFile's upload flag.
                UpdateAppointmentDication(dictationFile);
            }

            return SaveDictationLocalResult;
        }

        protected void UpdateAppointmentDication(Model.DB.Dictation dictationFile)
        {
            try
            {
                // A record added to the list has its CreatedDate changed to client time. A record
                // already listed is not converted again. This throws if CreatedDate has no value.
                 // The work is done on a copy, and ExternalDictations is then replaced. Assigning
                 // a new list raises the property change that bound views react to.
                 var uploadCopyListFromAppointment = new Model.DB.Dictation[ExternalDictations == null ? 0 : ExternalDictations.Count];
                ExternalDictations?.CopyTo(uploadCopyListFromAppointment);
                var appointmentDictations = uploadCopyListFromAppointment.ToList();
                // An entry matches when it has the same EpisodeAppointmentRequestId and, if the
                // file has a name, the same FileName, or otherwise the same PhotoNameList. On the
                // second call from SaveDictation, dictationFile is matched here if the list still
                // holds it from the first call, so it is not added twice.
                var dictation = appointmentDictations.Where(d => d.EpisodeAppointmentRequestId == dictationFile.EpisodeAppointmentRequestId && ((!string.IsNullOrEmpty(dictationFile.FileName) && d.FileName == dictationFile.FileName) || (String.IsNullOrEmpty(dictationFile.FileName) && d.PhotoNameList == dictationFile.PhotoNameList))).FirstOrDefault();
                if (dictation == null)
                {
                    dictationFile.CreatedDate = dictationFile.CreatedDate.Value.UtcToClientTime();
                    appointmentDictations.Add(dictationFile);
                }
                else
                {
                    // For an entry that is already listed, only the upload flag is copied.
                    dictation.UploadedToServer = dictationFile.UploadedToServer;
                }

                ExternalDictations = appointmentDictations;


            }
            catch (Exception ex)
            {
                // The exception goes on to the caller, and in SaveDictation the outer catch
                // reports it and returns false.
                throw ex;
            }
        }

        #region Clean Fields Values

        /// <summary>
        /// Resets patient names, DOB, appointment type and CPT codes for the next recording. DOS,
        /// practice, location, provider, document type and IsEmergencyAddOn keep their values.
        /// Setting AppointmentTypeName to "Select" gives id 0, so no CPT lookup starts.
        /// </summary>
        public void ClearFields()
        {
            FirstName = string.Empty;
            LastName = string.Empty;
            DOB = string.Empty;
            AppointmentTypeName = "Select";
            CptCodes?.Clear();
            Description = string.Empty;
        }

        #endregion Clean Fields Values

        #endregion

        public async Task DeleteDictationLocally(Model.DB.Dictation DictationInfo)
        {
            // Removes the record from the local store only, and ExternalDictations is left
            // unchanged.
            await _dictationRepository.DeleteDictationAsync(DictationInfo);
        }

        public async Task<List<Model.DB.Dictation>> LoadData(bool IsIncrementalLoad = false)
        {
            var advancedPage = false;
            if (!IsIncrementalLoad)
            {
                // A full load resets both page counters to 1 and fetches page one.
                _previousPageNumber = _currentPageNumber = 1;
            }
            else
            {
                // An incremental load advances only when the two counters are equal, which means
                // the last page has finished. After page 1 both are 1, and a scroll sets current
                // to 2 and fetches that page. A second scroll before BindResponse finishes sees 2
                // against 1 and does nothing, and once page 2 is merged, previous becomes 2 and
                // the next scroll asks for page 3.
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber++;
                    advancedPage = true;
                }
            }

            // An incremental call goes ahead only if it has just advanced the page. If it did not,
            // the method falls through and returns null, and GetExternalDictations then keeps
            // the current ExternalDictations.
            if (!IsIncrementalLoad || advancedPage)
            {
                // The page number is sent to the service as a string.
                var dictations = await _dictationService.GetExternalDictaionAudioFiles(Convert.ToInt64(UserAccount.MemberId), _currentPageNumber.ToString());
                return await BindResponse(dictations);
            }
            return null;
        }

        public async Task<List<Model.DB.Dictation>> BindResponse(List<Model.DB.Dictation> dictations)
        {
            try
            {
                // LoadData set this flag for the current fetch, and each path below, the catch
                // included, clears it again.
                if (_isIncrementalLoad)
                {
                    // This assumes ExternalDictations is not null. If a first load has not set it,
                    // this throws, the catch below reports it and resets the paging state, and the
                    // method returns null.
                    var currentExternalDictations = new Model.DB.Dictation[ExternalDictations.Count];
                    ExternalDictations.CopyTo(currentExternalDictations);
                    var externalDictationFiles = currentExternalDictations.ToList();

                    // A null page still marks the page as loaded, so the next incremental call
                    // moves on to the following page.
                    if (dictations != null)
                    {
                        dictations.ForEach(f => { f.CreatedDate = !f.CreatedDate.HasValue ? f.CreatedDate : f.CreatedDate.Value.UtcToClientTime(); });
                        externalDictationFiles?.AddRange(dictations);
                    }
                    _previousPageNumber = _currentPageNumber;
                    _isIncrementalLoad = false;
                    return externalDictationFiles;
                }

                var dictationFiles = dictations;
                // Records saved locally but not yet uploaded are read on each full load and placed
                // ahead of the server's first page.
                var localDictations = (await _dictationRepository.GetAppointmentDictationsAsync()).Where(f => f.UploadedToServer.Equals(false)).ToList();

                if (dictationFiles != null)
                {
                    if (localDictations != null && localDictations.Count > 0)
                    {
                        dictationFiles.InsertRange(0, localDictations);
                    }

                    // Server and local dates are converted from UTC to client time here, just once
                    // per load. The incremental branch above converts its own page before
                    // appending it.
                    dictationFiles.ForEach(f => { f.CreatedDate = !f.CreatedDate.HasValue ? f.CreatedDate : f.CreatedDate.Value.UtcToClientTime(); });
                }
                else
                {
                    // When the server list is null, only the local records are returned, and their
                    // dates are not converted to client time.
                    dictationFiles = localDictations;
                }

                _isIncrementalLoad = false;
                _previousPageNumber = _currentPageNumber;

                return dictationFiles;
            }
            catch (Exception ex)
            {
                PostException(ex);
                // Rolling current back to previous lets the next incremental call ask for the same
                // page again; a failed page 3 leaves both counters at 2.
                _currentPageNumber = _previousPageNumber;
                _isIncrementalLoad = false;
            }
            return null;
        }

        public async Task GetExternalDictations(bool IsIncrementalLoad = false)
        {
            try
            {
                // A null result, from a skipped incremental call or a failed load, keeps the
                // current ExternalDictations.
                var dictations = await LoadData(IsIncrementalLoad);
                if (dictations != null)
                {
                    ExternalDictations = dictations;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are discarded here, so the caller sees no failure and the list stays
                // as it was.
                _ = ex.Message;
            }
        }

        public async Task<string> GetDictationAudioFile(string fileName)
        {
            // Passes straight through to the dictation service and returns its result unchanged,
            // as GetDicatationAttachment below does too.
            string attachment = await _dictationService.GetDictationAudioFile(fileName);

            return attachment;
        }

        public async Task<Attachment> GetDicatationAttachment(string FileName)
        {
            Attachment attachment = await _dictationService.GetDicatationAttachment(FileName);

            return attachment;
        }
    }
}
