/*
 * Backs a screen that captures an external document for a patient, saves it to a local repository,
 * posts it to a server, and lists the member's attachments page by page. The pickers cascade.
 * Choosing a practice name looks up its id and fetches that practice's locations, which resets the
 * location to "Select". That starts a fetch of the providers for the chosen location, which resets
 * the provider in turn. Each picker's name list carries a "Select" entry at index 0, so a name's
 * index is its model's index plus one, and SaveExternalAttachmentFile relies on that. Paging state
 * is static, so every instance shares it, and LoadExternalAttachmentList and BindResponse advance
 * it or roll it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Extensions;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ExternalAttachmentViewModel : BaseViewModel, Dratador.Mobile.Core.Contracts.ViewModel.IExternalAttachmentViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IExternalAttachmentService _externalAttachmentService;
        public readonly IDialogService _dialogService;
        private readonly Dratador.Mobile.Core.Contracts.Services.IConnectionService _connectionService;
        private readonly IExternalAttachmentRepository _externalAttachmentRepository;
        private readonly IMasterDataService _masterDataService;

        /// <summary>
        /// _currentPageNumber is the page last requested and _previousPageNumber is the last page
        /// whose result was bound. They differ while an incremental fetch awaits its result, which
        /// is how LoadExternalAttachmentList blocks a second fetch. _isIncrementalLoad tells
        /// BindResponse whether to append to the list or replace it.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        private static bool _isIncrementalLoad = false;
        /// <summary>
        /// Set to true after a post that returns status 200 in SaveExternalAttachmentFile; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool IsDictationSuccessfullyUploaded = false;

        public ExternalAttachmentViewModel(IMvxMessenger messenger, IExternalAttachmentService externalAttachmentService,
                             IConnectionService connectionService, IMvxNavigationService mvxNavigationService,
                             IDialogService dialogService, IExternalAttachmentRepository externalAttachmentRepository, IMasterDataService masterDataService) : base(messenger)
        {
            _externalAttachmentService = externalAttachmentService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _externalAttachmentRepository = externalAttachmentRepository;
            _masterDataService = masterDataService;
        }
        #region Private Variables
        private string _firstName;
        private string _lastName;
        private int? _practiceId;
        private int? _locationId;
        private int? _externalDocumentTypeId;
        private int? _treatingProviderId;
        private string _practiceName;
        private string _locationName;
        private string _externalDocumentTypeName;
        private string _treatingProviderName;
        private string _description;
        private string _dob;
        private string _dos;
        private ExternalAttachment _externalAttachment;
        private List<ExternalDocumentType> _externalDocumentsType;
        private List<Provider> _treatingProviders;
        private List<string> _practiceNames;
        private List<string> _locationNames;
        private List<string> _externalDocumentsTypeNames;
        private List<string> _treatingProviderNames;
        private List<ExternalAttachmentDB> _externalAttachmentList;
        private List<Practice> _practices = new List<Practice>();
        private List<Location> _locations = new List<Location>();
        private bool _isEmergencyAddOn;
        #endregion

        #region Life Cycle

        /// <summary>
        /// Start is async void, so it returns to its caller before ReloadDataAsync completes.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // Both loaders are async void and are not awaited, so InitializeAsync finishes before
            // the practice, document type and image extension lists arrive. Those lists reach the
            // view later, through their property change notifications.
            LoadDataPracticeLocation();
            LoadImageExtensions();

        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Practices are fetched only while the list is empty. Document types are fetched while the
        /// list is null or holds exactly one entry. The one-entry fallback below therefore gets
        /// replaced by a fresh fetch on a later call. Assigning either list rebuilds its name list,
        /// with "Select" at the head.
        /// </summary>
        public async void LoadDataPracticeLocation()
        {
            if (Practices == null || Practices.Count == 0)
            {
                var mP = await _masterDataService.GetMemberPractices(Convert.ToInt64(UserAccount.MemberId));
                if (mP != null)
                {
                    Practices = mP?.PracticeList;
                }
            }

            if(ExternalDocumentsType == null || ExternalDocumentsType.Count == 1)
            {
                var mP = await _masterDataService.GetExternalDocumentTypes();
                if (mP != null)
                {
                    ExternalDocumentsType = mP?.ExternalDocumentTypes;
                }
                else
                {
                    // When the service returns nothing, the picker gets a one-entry list holding
                    // "Others" with id 4.
                    var doc = new ExternalDocumentType()
                    {
                        Id = 4,
                        ExternalDocumentTypeName = "Others"
                    };

                    mP = new ExternalDocumentTypeList();
                    mP?.ExternalDocumentTypes.Add(doc);
                    ExternalDocumentsType = mP?.ExternalDocumentTypes;
                }
                
            }
        }

        /// <summary>
        /// Assigning Locations rebuilds LocationNames, whose setter sets LocationName to "Select".
        /// That recalculates LocationId and starts a provider fetch, and the next two lines then
        /// clear the location. _locationName is written directly, so no change is raised for
        /// LocationName, while LocationId = null does raise one.
        /// </summary>
        public async Task GetMemberPracticeLocations()
        {
            if (PracticeId != null)
            {
                var mP = await _masterDataService.GetLocations(Convert.ToInt64(UserAccount.MemberId), (int) PracticeId);
                Locations = mP?.LocationList;
                _locationName = null;
                LocationId = null;
            }
        }

        /// <summary>
        /// Same pattern one level down. Assigning TreatingProviders rebuilds TreatingProviderNames,
        /// whose setter sets TreatingProviderName to "Select" and TreatingProviderId to 0 because
        /// no provider matches. Both are then cleared to null here.
        /// </summary>
        public async Task GetPracticeLocationAssociatedProvider()
        {
            if (LocationId != null)
            {
                var mP = await _masterDataService.GetPracticeLocationAssociatedProvider(Convert.ToInt64(UserAccount.MemberId), (int)LocationId);
                TreatingProviders = mP?.ProviderList;
                _treatingProviderName = null;
                TreatingProviderId = null;
            }
        }
        #endregion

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

        public int? ExternalDocumentTypeId
        {
            get { return _externalDocumentTypeId; }
            set { SetProperty(ref _externalDocumentTypeId, value); }
        }

        public int? TreatingProviderId
        {
            get { return _treatingProviderId; }
            set { SetProperty(ref _treatingProviderId, value); }
        }

        public string PracticeName
        {
            get { return _practiceName; }
            set
            {
                SetProperty(ref _practiceName, value);
                if (Practices != null)
                {
                    // A name with no match, such as "Select", yields the default of the Id type.
                    // The location fetch runs on the thread pool and is not awaited, so this
                    // setter returns before Locations changes, and the later property writes
                    // happen off the calling thread.
                    PracticeId = Practices.Where(p => p.Name.Equals(_practiceName)).Select(s => s.Id).FirstOrDefault();
                    Task.Run(async () =>
                    {
                        await GetMemberPracticeLocations();
                    });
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
                    // Maps the chosen location name to its id the same way. The provider fetch is
                    // started without awaiting, so TreatingProviders changes after this setter
                    // returns.
                    LocationId = Locations.Where(p => p.LocationName.Equals(_locationName)).Select(s => s.LocationId).FirstOrDefault();
                    Task.Run(async () =>
                    {
                         await GetPracticeLocationAssociatedProvider();
                    });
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
                    // Convert.ToInt32 makes the projection an int, so a name with no match, such
                    // as "Select", sets ExternalDocumentTypeId to 0 rather than null.
                    ExternalDocumentTypeId = ExternalDocumentsType.Where(p => p.ExternalDocumentTypeName.Equals(value)).Select(s => Convert.ToInt32(s.Id)).FirstOrDefault();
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
                    // The provider's MemberId serves as TreatingProviderId and is later sent as
                    // ProviderId. A name with no match sets 0, because the projection is an int.
                    TreatingProviderId = TreatingProviders.Where(p => p.Displayname.Equals(_treatingProviderName)).Select(s => (int)s.MemberId).FirstOrDefault();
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

        public ExternalAttachment ExternalAttachment
        {
            get { return _externalAttachment; }
            set { SetProperty(ref _externalAttachment, value); }
        }

        public List<Practice> Practices
        {
            get { return _practices; }
            set
            {
                SetProperty(ref _practices, value);
                // The header at index 0 keeps PracticeNames[i + 1] naming Practices[i]; for
                // example, practices [A, B] give ["Select", "A", "B"].
                var mP = _practices.Select(p => p.Name)?.ToList();
                if (mP != null)
                {
                    mP.Insert(0, "Select");
                }

                PracticeNames = mP;
            }
        }

        public List<Location> Locations
        {
            get { return _locations; }
            set
            {
                SetProperty(ref _locations, value);
                // Null-conditional, so assigning null makes LocationNames null. The LocationNames
                // setter still resets LocationName to "Select".
                var mLpLn = _locations?.Select(p => p.LocationName)?.ToList();
                if (mLpLn != null)
                {
                    mLpLn.Insert(0, "Select");
                }

                LocationNames = mLpLn;
            }
        }

        public List<ExternalDocumentType> ExternalDocumentsType
        {
            get { return _externalDocumentsType; }
            set
            {
                SetProperty(ref _externalDocumentsType, value);
                // The names sit one place after their types, which SaveExternalAttachmentFile uses
                // when it reads ExternalDocumentsTypeNames[Res + 1].
                var mP = _externalDocumentsType.Select(p => p.ExternalDocumentTypeName)?.ToList();
                if (mP != null)
                {
                    mP.Insert(0, "Select");
                }

                ExternalDocumentsTypeNames = mP;
            }
        }

        public List<Provider> TreatingProviders
        {
            get { return _treatingProviders; }
            set
            {
                SetProperty(ref _treatingProviders, value);
                var mTpD = _treatingProviders?.Select(p => p.Displayname)?.ToList();
                if (mTpD != null)
                {
                    mTpD.Insert(0, "Select");
                }

                TreatingProviderNames = mTpD;
            }
        }

        public List<string> PracticeNames
        {
            get { return _practiceNames; }
            set { SetProperty(ref _practiceNames, value); }
        }

        public List<string> LocationNames
        {
            get { return _locationNames; }
            // Each new list resets the selection to "Select". Through LocationName's setter, that
            // recalculates LocationId and starts a provider fetch, which is how a practice change
            // reaches the provider picker.
            set { SetProperty(ref _locationNames, value); LocationName = "Select"; }
        }

        public List<string> ExternalDocumentsTypeNames
        {
            get { return _externalDocumentsTypeNames; }
            set { SetProperty(ref _externalDocumentsTypeNames, value); }
        }

        public List<string> TreatingProviderNames
        {
            get { return _treatingProviderNames; }
            // Resetting to "Select" runs TreatingProviderName's setter, which sets
            // TreatingProviderId to 0 while providers are present.
            set { SetProperty(ref _treatingProviderNames, value); TreatingProviderName = "Select"; }
        }

        public List<ExternalAttachmentDB> ExternalAttachmentList
        {
            get { return _externalAttachmentList; }
            set { SetProperty(ref _externalAttachmentList, value); }
        }

        public bool IsEmergencyAddOn
        {
            get { return _isEmergencyAddOn; }
            set { SetProperty(ref _isEmergencyAddOn, value); }
        }
        #endregion
        /// <summary>
        /// Returns the local repository's unsynced records; no upload happens here.
        /// </summary>
        public async Task<List<ExternalAttachmentDB>> SyncAllExternalAttachmentFilesAsync()
        {
            return await _externalAttachmentRepository.GetUnSynchedExternalAttachmentsAsync();
        }

        /// <summary>
        /// When ExternalAttachmentFile is null, this is a new capture built from the form fields,
        /// saved locally first and then posted. When it is given, a stored record is posted again,
        /// with its patient and selection data taken from that record. Returns true on status 200.
        /// With no response it returns the local save result, which is false for a stored record
        /// because no local save ran. Any other status returns false. An exception is reported and
        /// returns false, and the fields are left as they are.
        /// </summary>
        public async Task<bool> SaveExternalAttachmentFile(string FileName,
            List<Attachment> externalAttachmentPicList, ExternalAttachmentDB ExternalAttachmentFile = null)
        {
            try
            {
                // The FileName argument survives only if the selected type id is not found in
                // ExternalDocumentsType; otherwise the name is rebuilt below.
                string FileNamePhoto = ExternalAttachmentFile == null ? FileName : ExternalAttachmentFile.FileName;
                string DOB = null;

                if (ExternalAttachmentFile != null)
                {
                    // Empty DOB strings become null, so neither the local record nor the post
                    // carries an empty date.
                    DOB = string.IsNullOrEmpty(ExternalAttachmentFile.PatientDOB) ? null : ExternalAttachmentFile.PatientDOB;
                }
                else
                {
                    DOB = string.IsNullOrEmpty(this.DOB) ? null : this.DOB;
                }

                bool ResSaveLocally = false;
                bool ResSaveExternally = false;

                if (ExternalDocumentsTypeNames != null)
                {
                    // Res indexes the model list, and +1 skips the "Select" header in the name
                    // list. For example, type ids [2, 4] with ExternalDocumentTypeId 4 give Res 1
                    // and the name at index 2. An id of 0 from choosing "Select" finds nothing
                    // unless some type has id 0, and DocumentTypeName then keeps its value from
                    // the previous save.
                    int Res = ExternalDocumentsType.FindIndex(s => s.Id == ExternalDocumentTypeId);

                    if (Res >= 0)
                    {
                        DocumentTypeName = ExternalDocumentsTypeNames[Res + 1];

                        if (ExternalAttachmentFile == null)
                        {
                            // New names are type, member and a 14-digit local-time yyyyMMddHHmmss
                            // stamp; for example, type "Others" and member 57 give "Others_57_"
                            // followed by the stamp.
                            FileNamePhoto = DocumentTypeName + "_" + Convert.ToInt64(UserAccount.MemberId) + "_" +
                                DateTime.Now.ToString("yyyyMMddHHmmss");
                        }
                        else
                        {
                            // A stored record's name is rebuilt from its own type name, member id
                            // and CreatedDate, so repeated posts of one record object reuse the
                            // same name.
                            FileNamePhoto = ExternalAttachmentFile.ExternalDocumentTypeName + "_" + ExternalAttachmentFile.MemberId + "_" + Convert.ToDateTime(ExternalAttachmentFile.CreatedDate).ToString("yyyyMMddHHmmss");
                        }
                    }
                }

                // Built from the form fields even for a stored record. For a stored record it is
                // saved only after a successful post, and if the repository holds a row with that
                // Id, only UploadedToServer is copied onto that row. New captures carry Id -1.
                // PhotoNameList joins the attachment names with commas.
                var ExternalAttachmentLocalUpdate = new ExternalAttachmentDB()
                {
                    Id = ExternalAttachmentFile == null ? -1 : ExternalAttachmentFile.Id,
                    FileName = FileNamePhoto,
                    DisplayFileName = FileNamePhoto,
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    CreatedDate = DateTime.UtcNow,
                    UploadedToServer = ResSaveExternally,
                    PatientFirstName = FirstName,
                    PatientLastName = LastName,
                    PatientDOB = string.IsNullOrEmpty(DOB) ? null : DOB,
                    PracticeId = PracticeId,
                    LocationId = LocationId,
                    ExternalDocumentTypeId = ExternalDocumentTypeId,
                    ProviderId = TreatingProviderId == null ? (long?)null : (long)TreatingProviderId,
                    IsEmergencyAddOn = IsEmergencyAddOn,
                    PhotoNameList = string.Join(",", externalAttachmentPicList.Select(s => s.Name)),
                    Description = this.Description,
                    ExternalDocumentTypeName = DocumentTypeName
                };

                if (ExternalAttachmentFile == null)
                {
                    // New captures are stored with UploadedToServer false before the post, so a
                    // local copy exists even when the post fails.
                    ResSaveLocally = await SaveUpdateExternalAttachmentToLocal(ExternalAttachmentLocalUpdate);
                }

                // For a stored record, every patient and selection field comes from that record,
                // not from the current form. DOB was already chosen the same way above.
                var externalAttachment = new ExternalAttachment()
                {
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    PatientFirstName = ExternalAttachmentFile == null ? FirstName : ExternalAttachmentFile.PatientFirstName,
                    PatientLastName = ExternalAttachmentFile == null ? LastName : ExternalAttachmentFile.PatientLastName,
                    DOB = string.IsNullOrEmpty(DOB) ? null : DOB,
                    PracticeId = ExternalAttachmentFile == null ? PracticeId == null ? (long?)null : (long)PracticeId : ExternalAttachmentFile.PracticeId,
                    LocationId = ExternalAttachmentFile == null ? LocationId == null ? (long?)null : (long)LocationId : ExternalAttachmentFile.LocationId,
                    ExternalDocumentTypeId = ExternalAttachmentFile == null ? ExternalDocumentTypeId : ExternalAttachmentFile.ExternalDocumentTypeId,
                    ProviderId = ExternalAttachmentFile == null ? (TreatingProviderId == null ? (long?)null : (long)TreatingProviderId) : ExternalAttachmentFile.ProviderId,
                    IsEmergencyAddOn = ExternalAttachmentFile == null ? IsEmergencyAddOn : ExternalAttachmentFile.IsEmergencyAddOn,
                    Attachments = externalAttachmentPicList,
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                    Description = ExternalAttachmentFile == null ? Description : ExternalAttachmentFile.Description
                };

                var aResponse = await _externalAttachmentService.PostExternalAttachment(externalAttachment);
                // Only status 200 counts as uploaded; any other status leaves the local record as
                // it was saved before the post.
                if (aResponse != null && aResponse.Header.StatusCode.Equals(200))
                {
                    ResSaveExternally = true;
                    // The server id and the uploaded flag go onto the same record object. The
                    // second save then updates or inserts it through the lookup by Id.
                    ExternalAttachmentLocalUpdate.ExternalAttachmentId = (int?)aResponse?.Id.Value;
                    ExternalAttachmentLocalUpdate.UploadedToServer = ResSaveExternally;
                    ResSaveLocally = await SaveUpdateExternalAttachmentToLocal(ExternalAttachmentLocalUpdate);
                    IsDictationSuccessfullyUploaded = true;
                }

                // Runs after every post attempt that did not throw, successful or not. Selections,
                // the emergency flag and DocumentTypeName keep their values.
                ClearFields();
                // Traced: a null response returns ResSaveLocally, 200 returns true, and a status
                // such as 500 returns false.
                return aResponse == null ? ResSaveLocally : aResponse.Header.StatusCode.Equals(200) ? true : false;
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            return false;
        }

        /// <summary>
        /// Upserts by Id, with an Id of 0 looked up as -1. A missing row is inserted as given. An
        /// existing row keeps its stored fields and receives only UploadedToServer. Either way,
        /// ExternalAttachmentList is brought in step through UpdateExternalAttachment.
        /// </summary>
        private async Task<bool> SaveUpdateExternalAttachmentToLocal(ExternalAttachmentDB ExternalAttachmentFile)
        {
            bool res = false;

            var ea = await _externalAttachmentRepository.GetExternalAttachmentByIdAsync(ExternalAttachmentFile.Id.Equals(0) ? -1 : ExternalAttachmentFile.Id);
            if (ea == null)
            {
                res = await _externalAttachmentRepository.SaveExternalAttachmentAsync(ExternalAttachmentFile);
                await UpdateExternalAttachment(ExternalAttachmentFile);
            }
            else
            {
                ea.UploadedToServer = ExternalAttachmentFile.UploadedToServer;
                res = await _externalAttachmentRepository.UpdateExternalAttachmentAsync(ea);
                await UpdateExternalAttachment(ea);
            }
            return res;
        }

        /// <summary>
        /// The item matching by Id gets the new uploaded flag; otherwise the record is appended.
        /// RaisePropertyChanged is needed because changing an item or adding to a List&lt;T&gt;
        /// raises no notification of its own. Nothing happens while the list is null.
        /// </summary>
        protected async Task UpdateExternalAttachment(ExternalAttachmentDB ExternalAttachment)
        {
            try
            {
                if (ExternalAttachmentList != null)
                {
                    var ExternalAttachmentL = ExternalAttachmentList?.Where(a => a.Id.Equals(ExternalAttachment.Id)).FirstOrDefault();
                    if (ExternalAttachmentL != null)
                    {
                        ExternalAttachmentL.UploadedToServer = ExternalAttachment.UploadedToServer;

                        await RaisePropertyChanged(() => ExternalAttachmentList);
                    }
                    else
                    {
                        ExternalAttachmentList.Add(ExternalAttachment);
                        await RaisePropertyChanged(() => ExternalAttachmentList);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resets only the free-text patient fields. Practice, location, type, provider and the
        /// emergency flag carry over to the next capture.
        /// </summary>
        public void ClearFields()
        {
            FirstName = string.Empty;
            LastName = string.Empty;
            DOB = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        /// A full load resets both counters to 1 and fetches page 1. An incremental load advances
        /// only when the last requested page has been bound, that is, when current equals previous.
        /// For example, with both at 1 it fetches page 2. A second request before BindResponse sets
        /// previous to 2 sees 2 against 1 and returns null without calling the service.
        /// </summary>
        public async Task<List<ExternalAttachmentDB>> LoadExternalAttachmentList(bool IsIncrementalLoad = false)
        {
            var advancedPage = false;
            if (IsIncrementalLoad)
            {
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber++;
                    advancedPage = true;
                }
            }
            else
            {
                _previousPageNumber = _currentPageNumber = 1;
            }

            if (!IsIncrementalLoad || advancedPage)
            {
                // The page number is passed to the service as a string.
                var aResponse = await _externalAttachmentService.GetExternalAttachmentFiles(Convert.ToInt64(UserAccount.MemberId), _currentPageNumber.ToString());

                var vRes = await BindResponse(aResponse);
                return vRes;
            }

            return null;
        }

        /// <summary>
        /// Incremental loads return a new list of the current items plus the page, with CreatedDate
        /// converted from UTC to client time on the new items only, so items already shown are not
        /// converted twice. Full loads put the unsynced local records ahead of the page and convert
        /// dates across the combined list. If the page is null, the local records are returned
        /// unconverted. Both paths mark the page as bound by setting previous to current.
        /// </summary>
        public async Task<List<ExternalAttachmentDB>> BindResponse(List<ExternalAttachmentDB> externalAttachments)
        {
            try
            {
                if (_isIncrementalLoad)
                {
                    // Copied into a new list rather than appended in place, so the result assigned
                    // to ExternalAttachmentList is a new instance.
                    ExternalAttachmentDB[] externalAttachmentFilesArr = new ExternalAttachmentDB[ExternalAttachmentList.Count];

                    ExternalAttachmentList.CopyTo(externalAttachmentFilesArr);
                    var allFinancialInfos = externalAttachmentFilesArr.ToList();
                    if (externalAttachments != null)
                    {
                        externalAttachments.ForEach(f => { f.CreatedDate = f.CreatedDate == null ? f.CreatedDate : ((DateTime)f.CreatedDate).UtcToClientTime(); });
                        allFinancialInfos?.AddRange(externalAttachments);
                    }

                    _previousPageNumber = _currentPageNumber;
                    _isIncrementalLoad = false;
                    return allFinancialInfos;
                }
                else
                {
                    var ExternalAttachmentFiles = externalAttachments;

                    var List = await _externalAttachmentRepository.GetUnSynchedExternalAttachmentsAsync();
                    if (ExternalAttachmentFiles != null)
                    {
                        if(List != null)
                        {
                            if (List.Count > 0)
                            {
                                // Unsynced local records go first, so they sit at the top of the
                                // list.
                                ExternalAttachmentFiles.InsertRange(0, List);
                            }
                        }
                        
                        ExternalAttachmentFiles.ForEach(f => { f.CreatedDate = f.CreatedDate == null ? f.CreatedDate : ((DateTime)f.CreatedDate).UtcToClientTime(); });
                    }
                    else
                    {
                        ExternalAttachmentFiles = List;
                    }


                    _isIncrementalLoad = false;
                    _previousPageNumber = _currentPageNumber;

                    return ExternalAttachmentFiles;
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported, resets the paging state and returns null, which the
                // caller does not assign.
                PostException(ex);
                // Rolling current back to previous lets the next incremental load request the same
                // page again.
                _currentPageNumber = _previousPageNumber;
                _isIncrementalLoad = false;
            }

            return null;
        }

        /// <summary>
        /// Called with false for a full reload and true to append the next page. Exceptions are
        /// swallowed, so callers see no failure.
        /// </summary>
        public async Task GetExternalAttachmentList(bool IsIncrementalLoad = false)
        {
            try
            {
                // A skipped incremental load or a failure returns null and keeps the current list.
                var externalAttachments = await LoadExternalAttachmentList(IsIncrementalLoad);
                if (externalAttachments != null)
                {
                    ExternalAttachmentList = externalAttachments;
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }

        public async Task<ExternalAttachment> GetExternalAttachmentParticularItem(int ExternalDocumentUploadId)
        {
            // Fetched from the service on each call; nothing is cached or saved locally.
            return await _externalAttachmentService.GetExternalAttachmentParticularItem(ExternalDocumentUploadId);
        }

        public async Task<Attachment> GetExternalAttachmentDocument(string FileName)
        {
            // Fetched from the service by file name on each call; nothing is cached here.
            return await _externalAttachmentService.GetExternalAttachmentDocument(FileName);
        }

        /// <summary>
        /// Loads only while ImageExtensions is null. A null result from the service falls back to
        /// the fixed list of upper-case, dot-prefixed extensions. Being async void, this is not
        /// awaited by InitializeAsync.
        /// </summary>
        private async void LoadImageExtensions()
        {
            var ImageTypes = new string[] { ".JPEG", ".PNG", ".GIF", ".TIFF", ".PSD", ".EPS", ".AI", ".INDD", ".RAW", ".JPG"};
            if (ImageExtensions == null)
            {
                var mP = await _masterDataService.GetImageExtensions();
                if (mP != null)
                {
                    ImageExtensions = mP;
                }
                else
                {
                    ImageExtensions = ImageTypes;
                }
            }
        }

        #region

        private string[] _imageExtensions;

        public string[] ImageExtensions
        {
            get { return _imageExtensions; }
            set { SetProperty(ref _imageExtensions, value); }
        }

        /// <summary>
        /// Set by SaveExternalAttachmentFile from the selected type's name and written to the local
        /// record. It keeps the last value it was given between saves.
        /// </summary>
        private string _documentTypeName;
        public string DocumentTypeName
        {
            get { return _documentTypeName; }
            set { SetProperty(ref _documentTypeName, value); }
        }
        #endregion
    }
}
