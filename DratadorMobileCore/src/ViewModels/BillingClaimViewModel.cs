/*
 * Loads the signed-in user's billing claims one page at a time, filters them and exposes them for
 * binding. Initialize sets the role flags, copies any navigation parameters into the filter
 * fields, loads the first page, and caches location and provider lists in DataStore. Filter
 * messages from the messenger set HasFilter and one filter property, and the setters of ToDate,
 * ProviderId, LocationId, PatientName and ClaimStatusId each start a background LoadData while
 * HasFilter is true. LoadData builds a search object, sends it as JSON to the claim service, and
 * BindResponse either replaces the list or appends the new page to it. The page counters are
 * static, so every instance shares them.
 */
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

using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Base;

using Newtonsoft.Json;

namespace Dratador.Mobile.Core.ViewModels
{
    public class BillingClaimViewModel : BaseViewModelT<BillingClaimViewModelParams>, IBillingClaimViewModel
    {
        #region Private local variables

        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IBillingClaimService _billingClaimService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        protected readonly IMasterDataService _masterDataService;
        protected readonly IDictationRepository _dictationRepository;
        protected readonly IMainService _mainService;

        /// <summary>
        /// Each token is kept so that ClearMessageSubcriptions can later remove the matching
        /// subscription.
        /// </summary>
        private MvxSubscriptionToken _scheduleDateChangeMessageToken = null;
        private MvxSubscriptionToken _scheduleLocationChangeMessageToken = null;
        private MvxSubscriptionToken _scheduleClearFilterMessageToken = null;
        private MvxSubscriptionToken _schedulePatientFilterMessageToken = null;
        private MvxSubscriptionToken _scheduleDictationStatusFilterMessageToken = null;
        private MvxSubscriptionToken _scheduleProviderFilterMessageToken = null;
       

        string scheduleTitle = "";

        private BillingClaimViewModelParams _viewModelParameters;

        /// <summary>
        /// True until the first full load has run; a later full load sets scheduleTitle back to
        /// "Claims", but the first one does not.
        /// </summary>
        private bool initialLoad = true;
        /// <summary>
        /// Set once in Initialize from the user's roles; a user who matches the provider group
        /// never gets the billing supervisor flag, even with a billing manager role as well.
        /// </summary>
        public bool isLoggedinUserIsProviderOrPA = false;
        public bool isLoggedinUserIsBillingSupervisor = false;
        #endregion

        public BillingClaimViewModel(IMvxMessenger messenger, IBillingClaimService billingClaimService, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IMasterDataService masterDataService, IDictationRepository dictationRepository, IMainService mainService) : base(messenger)
        {
            _billingClaimService = billingClaimService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _masterDataService = masterDataService;
            _dictationRepository = dictationRepository;
            _mainService = mainService;


            InitializeSchedule();
        }

        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        public override void Prepare(BillingClaimViewModelParams parameter)
        {
            base.Prepare(parameter);
            // MvvmCross calls Prepare before Initialize, so the parameters are already stored when
            // Initialize reads them.
            _viewModelParameters = parameter;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // While _isFilterEvent is true the subscriptions stay in place, so filter messages
            // sent while this view is hidden still reach the handlers. The flag is cleared on
            // every disappearance, so it only covers one.
            if (!_isFilterEvent)
            {
                ClearMessageSubcriptions();
            }
            _isFilterEvent = false;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Removing first and then subscribing means a view that appears several times holds
            // one handler per message type, not one per appearance.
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

            // Provider, PA, transcriptionist and nurse practitioner roles count as the provider
            // group here; the billing manager check runs only when none of them match.
            if (UserAccount.User.Roles.Where(u => u.RoleId.Equals((int)MyProviderRole.Provider) || u.RoleId.Equals((int)MyProviderRole.PA) || u.RoleId.Equals((int)MyProviderRole.Transcriptionist) || u.RoleId.Equals((int)MyProviderRole.NursePractitioner)).Count() > 0)
            {
                isLoggedinUserIsProviderOrPA = true;
            }
            else if (UserAccount.User.Roles.Where(u => u.RoleId.Equals((int)MyProviderRole.BillingManager)).Count() > 0)
            {
                isLoggedinUserIsBillingSupervisor = true;
            }

            // The backing fields are written directly so the setters neither raise change events
            // nor start reloads. The dates become "yyyy-MM-dd" text, or an empty string when
            // missing. HasFilter is set only after this, and only when a claim status came in.
            if (_viewModelParameters != null)
            {
                _fromDate = _viewModelParameters.FromDate.HasValue ? _viewModelParameters.FromDate.Value.ToString("yyyy-MM-dd") : string.Empty;
                _toDate = _viewModelParameters.ToDate.HasValue ? _viewModelParameters.ToDate.Value.ToString("yyyy-MM-dd") : string.Empty;
                _claimStatusId = _viewModelParameters.ClaimStatusId;
                if (!string.IsNullOrEmpty(_viewModelParameters.ClaimStatusId))
                {
                    HasFilter = true;
                }
            }
            scheduleTitle = "Claims";
            // This first call is a full load, so it fetches page 1 with the filters taken from the
            // parameters.
            await LoadData();
            UpdateScheduleTitle(scheduleTitle);

            // populate location
            var locationMasterdata = DataStore.Locations ?? await _masterDataService.GetLocations(Convert.ToInt64(UserAccount.MemberId));
            DataStore.Locations = locationMasterdata;

            // populate providers
            if (DataStore.Providers == null)
            {
                var providerMasterData = await _masterDataService.GetProvidersForFilter(Convert.ToInt64(UserAccount.MemberId));
                DataStore.Providers = providerMasterData == null ? null : providerMasterData.ProviderList;
            }


        }

        public async Task LoadData(bool IsIncrementalLoad = false)
        {
            if (IsIncrementalLoad == true)
            {
                // The page number only moves forward once the previous request has been bound with
                // data, because BindResponse sets _previousPageNumber only then. Example: after
                // page 1 both counters are 1, and an incremental call asks for page 2. If page 2
                // comes back empty, previous stays 1 and current stays 2, so later incremental
                // calls skip the fetch until a full load sets both back to 1.
                if (_currentPageNumber == _previousPageNumber)
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber = _currentPageNumber + 1;
                }

            }
            else
            {
                // A full load always starts again from page 1 and replaces the list.
                _previousPageNumber = _currentPageNumber = 1;
                if (initialLoad == false)
                {
                    scheduleTitle = "Claims";

                }
                else
                {
                    initialLoad = false;
                }

            }


            // Full loads always fetch. Incremental loads fetch only when the block above has just
            // moved to the next page.
            if (!IsIncrementalLoad || _isIncrementalLoad)
            {
                BillingClaimsSearch billingClaimsSearch;
                // This role group leaves out nurse practitioners, unlike Initialize. These roles
                // send ProviderId as it is, so null stays null. Other roles send an empty string
                // instead of null. PatientName is sent as it is in both cases.
                if (UserAccount.User.Roles.Where(u => u.RoleId.Equals((int)MyProviderRole.Provider) || u.RoleId.Equals((int)MyProviderRole.PA) || u.RoleId.Equals((int)MyProviderRole.Transcriptionist)).Count() > 0)
                {
                    billingClaimsSearch = new BillingClaimsSearch
                    {
                        AppointmentStartDate = FromDate ?? string.Empty,
                        AppointmentEndDate = ToDate ?? string.Empty,
                        LocationId = LocationId ?? string.Empty,
                        PatientSearchString = PatientName,
                        ClaimStatusIds = ClaimStatusId ?? string.Empty,
                        LoggedInMemberId = UserAccount.User.UserId,
                        ProviderId = ProviderId ?? null,
                        Page = _currentPageNumber

                    };
                }
                else
                {
                    billingClaimsSearch = new BillingClaimsSearch
                    {
                        AppointmentStartDate = FromDate ?? string.Empty,
                        AppointmentEndDate = ToDate ?? string.Empty,
                        LocationId = LocationId ?? string.Empty,
                        PatientSearchString = PatientName,
                        ClaimStatusIds = ClaimStatusId ?? string.Empty,
                        LoggedInMemberId = UserAccount.User.UserId,
                        ProviderId = ProviderId ?? string.Empty,
                        Page = _currentPageNumber

                    };

                }

                // The service takes the search as a JSON string, not as an object.
                string _billingClaimsSearch = JsonConvert.SerializeObject(billingClaimsSearch);
                var response = await _billingClaimService.GetBillingClaims(_billingClaimsSearch);
                BindResponse(response);
                UpdateScheduleTitle(scheduleTitle);

            }
        }

        public void BindResponse(BillingClaimsResponse claims)
        {

            try
            {
                // A response with items is wrapped and bound. A null or empty response clears the
                // list on a full load but keeps the rows already loaded on an incremental one.
                if (claims != null && claims.BillingClaimToList != null && claims.BillingClaimToList.Count > 0)
                {
                    // Each wrapper gets this view model, so a row can reach back to it.
                    var data = claims.BillingClaimToList.Select(s => new BillingClaimResponseWrapper(s, this)).ToList();
                    data.ForEach(s =>
                    {
                        // Missing gender or date of birth shows as "NA". For example, a claim with
                        // neither gives "{name} (NA - NA)".
                        s.Item.DisplayLine1 = string.Format("{0} ({1} - {2})", s.Item.PatientName, string.IsNullOrEmpty(s.Item.PatientGender) ? "NA" : s.Item.PatientGender, string.IsNullOrEmpty(s.Item.PatientDob) ? "NA" : s.Item.PatientDob);
                        s.Item.DisplayLine2 = string.Format("{0}", s.Item.CaseType);
                        s.Item.DisplayLine3 = string.Format("{0}", s.Item.AppointmentType);
                        s.Item.DisplayLine4 = string.Format("{0}", s.Item.ProviderName);
                    });

                    if (_isIncrementalLoad)
                    {
                        // The old rows and the new page are copied into a new list. Assigning a
                        // new list instance lets SetProperty see a changed reference and raise the
                        // change notification, which adding to the existing list in place would
                        // not do.
                        var tempData = new BillingClaimResponseWrapper[_billingClaims.Count];
                        _billingClaims.CopyTo(tempData);
                        var temp = tempData.ToList();
                        temp.AddRange(data);
                        BillingClaims = temp;
                    }
                    else
                    {
                        BillingClaims = data;
                    }
                    // Records that this page arrived with data, which lets the next incremental
                    // LoadData move on to the following page.
                    _previousPageNumber = _currentPageNumber;
                }
                else
                {
                    if (!_isIncrementalLoad)
                    {
                        BillingClaims = null;
                    }
                }

                if (claims != null && claims.PagingInfo != null)
                {
                    // The total count comes from the server's paging data, not from the number of
                    // rows held, and it feeds the title.
                    TotalClaimCount = Convert.ToInt32(claims.PagingInfo.TotalItems);
                }
                // Reset here so the next full load replaces the list instead of appending to it.
                _isIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                var exception = ex.Message;
            }

        }

        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId)
        {
            return await _billingClaimService.GetTranscriptionFile(AppointmentId);

        }

        #region Message event handlers


        private void OnScheduleDateChangeMessage(ScheduleDateChangedMessage message)
        {

            HasFilter = true;
            // FromDate is set first because its setter does not reload. The ToDate setter that
            // follows starts one load that uses both new dates.
            FromDate = message.FromDate.ToString("yyyy-MM-dd");
            ToDate = message.ToDate.ToString("yyyy-MM-dd");

        }

        private void OnScheduleLocationChangeMessage(LocationFilterChangedMessage message)
        {
            HasFilter = true;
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
            ClaimStatusId = message.DictationStatusId;
        }

        private void OnClearFilterChangeMessage(ClearFilterMessage message)
        {
            // HasFilter is turned off before the fields are cleared, so none of the setters below
            // starts a load. The one explicit LoadData after them fetches page 1 with every filter
            // empty.
            HasFilter = false;

            FromDate = ToDate = string.Empty;
            LocationId = null;
            PatientName = null;
            ClaimStatusId = null;
            ProviderId = null;

            Task.Run(async () =>
            {
                await LoadData();
            });
        }
        #endregion

        private void InitializeSchedule()
        {
        }

        // Bindings
        private List<BillingClaimResponseWrapper> _billingClaims = new List<BillingClaimResponseWrapper>();
        public List<BillingClaimResponseWrapper> BillingClaims
        {
            get => _billingClaims;
            set => SetProperty(ref _billingClaims, value);
        }

        public void ClaimRecordClick(BillingClaim item)
        {

            _mvxNavigationService.Navigate<BillingClaimDetailsViewModel, BillingClaimDetailsViewModelParams>(new BillingClaimDetailsViewModelParams() { BillingClaim = item });
        }

        /// <summary>
        /// When the service throws, the exception is posted through the main service and null is
        /// returned, so callers must handle a null result.
        /// </summary>
        public async Task<ClaimUpdateRequest> ApproveRejectClaim(ClaimUpdateRequest TranscriptionInfo)
        {

            try
            {
                return await _billingClaimService.ApproveRejectClaim(TranscriptionInfo);
            }
            catch (Exception ex)
            {
                await _mainService.PostExceptionInfo(ex);
            }

            return null;
        }

        public bool _isFilterEvent = false;
        /// <summary>
        /// These counters are static, so every instance of this view model shares the same paging
        /// state.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        private static bool _isIncrementalLoad = false;

        private void UpdateScheduleTitle(string Title)
        {
            // The title shows the server's total count. For example, with a total of 42 it reads
            // "Claims (42)".
            ClaimTitle = string.Format("{0} ({1})", Title, TotalClaimCount);
        }

        public async Task AddException(Exception ex)
        {
            await _mainService.PostExceptionInfo(ex);
        }

        private bool _hasFilters;
        public bool HasFilter
        {
            get => _hasFilters;
            set => SetProperty(ref _hasFilters, value);
        }

        private string _fromDate;
        public string FromDate
        {
            get => _fromDate;
            // Unlike the other filter setters, this one does not reload; the date handler relies
            // on the ToDate setter to do that.
            set => SetProperty(ref _fromDate, value);
        }

        private string _toDate;
        public string ToDate
        {
            get => _toDate;
            set
            {
                SetProperty(ref _toDate, value);
                // The reload runs on a thread-pool task and is not awaited, so the setter returns
                // at once. Several setters changed together each start their own load.
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadData();
                    });
                }

            }
        }

        private string _providerId;
        public string ProviderId
        {
            get => _providerId;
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

        private string _locationId;
        public string LocationId
        {
            get => _locationId;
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

        private string _patientName = "";
        public string PatientName
        {
            get => _patientName;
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

        private string _claimStatusId;
        public string ClaimStatusId
        {
            get => _claimStatusId;
            set
            {
                SetProperty(ref _claimStatusId, value);
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadData();
                    });

                }
            }
        }

        private int _totalClaimCount;
        public int TotalClaimCount
        {
            get => _totalClaimCount;
            set => SetProperty(ref _totalClaimCount, value);
        }

        private string _claimTitle = "Claims";
        public string ClaimTitle
        {
            get => _claimTitle;
            set => SetProperty(ref _claimTitle, value);
        }
    }
}
