/*
 * Drives a patient's appointments screen: it loads upcoming appointments, appointment requests and
 * a filterable list of past appointments through the appointment service, and sends reschedule,
 * cancel and update requests back to it. Initialize fills the lists and caches lookup data in
 * DataStore. ViewAppeared subscribes to four messenger filter messages. Their handlers write the
 * FromDate, ToDate, ProviderIds and AppointmentTypeIds properties, and those setters start a new
 * past-appointment load while HasFilter is true. A version counter makes sure that when loads
 * overlap, only the latest one to start replaces PastAppointmentLists.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientAppointmentsViewModel : BaseViewModel, IPatientAppointmentsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        private IMemberProfileService _memberProfileService;
        private bool _hasFilters;
        /// <summary>
        /// ViewDisappeared reads this public flag: when set, it keeps the filter subscriptions for
        /// that one disappearance and then clears the flag.
        /// </summary>
        public bool _isFilterEvent;
        private IMasterDataService _masterDataService;
        /// <summary>
        /// Messenger tokens for the four filter subscriptions; a null token means that message type
        /// is not subscribed, which is what SubscribeToMessages and ClearMessageSubcriptions test.
        /// </summary>
        public MvxSubscriptionToken _pastDateChangeMessageToken;
        public MvxSubscriptionToken _pastAppointmentTypeChangeMessageToken;
        public MvxSubscriptionToken _pastClearFilterMessageToken;
        public MvxSubscriptionToken _pastProviderFilterMessageToken;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _providerIds;
        private string _appointmentTypeIds;
        /// <summary>
        /// Bumped atomically at the start of every past-appointment load, so a finished load can
        /// tell whether a newer one has started since.
        /// </summary>
        private int _pastLoadVersion;

        private List<AppointmentTimeSolt> _appointmentTimeSlots;

        private List<string> _fromAppointmentTimeSlotsNames;

        private string _fromAppointmentTimeSlotName;

        private string _toAppointmentTimeSlotName;

        private int? _fromappointmentTimeTypeId;

        private int? _toappointmentTimeTypeId;

        private string _appointmentDate;

        private EpisodeAppointmentRequestList _episodeAppointmentRequestList;

        private EpisodeAppointmentRequestList _episodePastAppointmentRequestList;

        private EpisodeAppointmentRequestList _episodeUpcomingAppointmentRequestList;

        private GeneralAppointmentViewModel _generalAppointmentRequestsForPatient;

        private List<AppointmentDateTime> _appointmentDateTimeList;

        private AppointmentTypeModel _appointmentTypeModel;

        private List<AppointmentType> _appointmentTypes;

        /// <summary>
        /// The shared chat hub singleton, used to start video chats.
        /// </summary>
        ChatHubClient _chatHub = ChatHubClient.Instance;

        /// <summary>
        /// Starts as an empty list, not null, so the first Initialize sees a count of zero and
        /// loads past appointments.
        /// </summary>
        List<PastResponseWrapper> _pastAppointmentLists = new List<PastResponseWrapper>();

        private bool _isEnableJoinVideoChat;
        private bool _isEnableScreenShare;
        private bool _isEnableAudioReceive;
        private bool _isEnableAudioSend;
        private bool _isEnableVideoReceive;
        private bool _isEnableVideoSend;

        public PatientAppointmentsViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IPatientAppointmentService patientAppointmentService, IMemberProfileService memberProfileService, IMasterDataService masterDataService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
            _memberProfileService = memberProfileService;
            _masterDataService = masterDataService;
        }

        /// <summary>
        /// Runs the loads one after another: upcoming appointments, pending requests, then past
        /// appointments. Past appointments load only when no filter is active and none are held
        /// yet. Time slots, providers and appointment types are fetched only if they are not
        /// already cached, so later visits reuse them.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await GetPatientFutureAppointment();
            await GetPatientRequestAppointment();
            if (!HasFilter)
            {
                if (PastAppointmentLists == null || PastAppointmentLists.Count.Equals(0))
                {
                    await LoadPastAppointmentsData();
                }
            }
            await GetAppointmentTimeSlots();

            if (DataStore.Providers == null || DataStore.Providers.Count == 0)
            {
                // MemberId is converted to long for the provider lookup; a null result leaves
                // DataStore.Providers null, so the next Initialize asks again.
                var result = await _masterDataService.GetPatientProvidersForFilter(Convert.ToInt64(UserAccount.MemberId));
                DataStore.Providers = result == null ? null : result.ProviderList;
            }
            if (AppointmentTypeModel == null)
            {
                AppointmentTypeModel = await _masterDataService.GetAppointmentTypes();
                if (AppointmentTypeModel != null)
                {
                    DataStore.AppointmentTypes = AppointmentTypeModel.AppointmentTypeList;
                }
            }
        }

        /// <summary>
        /// Clearing before subscribing leaves exactly one subscription per message type, even if
        /// the view appears more than once without disappearing.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ClearMessageSubcriptions();
            SubscribeToMessages();
        }

        /// <summary>
        /// Unsubscribes each held token and nulls it, so SubscribeToMessages will register it again
        /// next time.
        /// </summary>
        public void ClearMessageSubcriptions()
        {
            if (_pastDateChangeMessageToken != null)
            {
                Messenger.Unsubscribe<ScheduleDateChangedMessage>(_pastDateChangeMessageToken);
                _pastDateChangeMessageToken = null;
            }
            if (_pastProviderFilterMessageToken != null)
            {
                Messenger.Unsubscribe<ProvidersListFilterChangedMessage>(_pastProviderFilterMessageToken);
                _pastProviderFilterMessageToken = null;
            }
            if (_pastAppointmentTypeChangeMessageToken != null)
            {
                Messenger.Unsubscribe<AppointmentTypeFilterChangedMessage>(_pastAppointmentTypeChangeMessageToken);
                _pastAppointmentTypeChangeMessageToken = null;
            }
            if (_pastClearFilterMessageToken != null)
            {
                Messenger.Unsubscribe<ClearFilterMessage>(_pastClearFilterMessageToken);
                _pastClearFilterMessageToken = null;
            }
        }

        /// <summary>
        /// Registers only message types whose token is null, so calling this twice does not
        /// double-subscribe.
        /// </summary>
        public void SubscribeToMessages()
        {
            if (_pastDateChangeMessageToken == null)
            {
                _pastDateChangeMessageToken = Messenger.Subscribe<ScheduleDateChangedMessage>(OnPastDateChangeMessage);
            }
            if (_pastProviderFilterMessageToken == null)
            {
                _pastProviderFilterMessageToken = Messenger.Subscribe<ProvidersListFilterChangedMessage>(OnPastProviderChangeMessage);
            }
            if (_pastAppointmentTypeChangeMessageToken == null)
            {
                _pastAppointmentTypeChangeMessageToken = Messenger.Subscribe<AppointmentTypeFilterChangedMessage>(OnPastAppointmentTypeChangeMessage);
            }
            if (_pastClearFilterMessageToken == null)
            {
                _pastClearFilterMessageToken = Messenger.Subscribe<ClearFilterMessage>(OnClearFilterChangeMessage);
            }
        }

        public bool HasFilter
        {
            get { return _hasFilters; }
            set { SetProperty(ref _hasFilters, value); }
        }

        /// <summary>
        /// Unlike ToDate, setting FromDate does not start a load; the date handler sets FromDate
        /// first and then ToDate, which triggers a single reload with both bounds.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                SetProperty(ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                SetProperty(ref _toDate, value);
                // The reload runs whenever a filter is active, even if the value did not change.
                // It is started on a thread-pool task without awaiting, so the setter returns at
                // once.
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadPastAppointmentsData();
                    });
                }
            }
        }

        public string ProviderIds
        {
            get { return _providerIds; }
            set
            {
                SetProperty(ref _providerIds, value);
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadPastAppointmentsData();
                    });
                }
            }
        }

        public string AppointmentTypeIds
        {
            get { return _appointmentTypeIds; }
            set
            {
                SetProperty(ref _appointmentTypeIds, value);
                if (_hasFilters)
                {
                    Task.Run(async () =>
                    {
                        await LoadPastAppointmentsData();
                    });
                }
            }
        }

        /// <summary>
        /// Builds a PastSearchModel from the current filters, sends it as JSON and binds the result
        /// only if no newer load has started. Example: loads A and B start with versions 1 and 2.
        /// If A finishes after B has started, 1 does not equal 2, so A's result is dropped and B's
        /// result is kept.
        /// </summary>
        public async Task LoadPastAppointmentsData()
        {
            var version = System.Threading.Interlocked.Increment(ref _pastLoadVersion);
            PastSearchModel pastSearchModel = new PastSearchModel();
            // Missing bounds are sent as empty strings; set dates go out as yyyy-MM-dd, so their
            // time of day is dropped.
            pastSearchModel.AppointmentStartDate = FromDate != null ? FromDate.Value.ToString("yyyy-MM-dd") : "";
            pastSearchModel.AppointmentEndDate = ToDate != null ? ToDate.Value.ToString("yyyy-MM-dd") : "";
            pastSearchModel.PatientSearchString = null;
            // Needs EpisodeId to have a value: reading .Value on a null nullable throws
            // InvalidOperationException, and the value is narrowed to int.
            pastSearchModel.EpisodeId = (int)UserAccount.User.EpisodeId.Value;
            pastSearchModel.ProviderIds = ProviderIds ?? string.Empty;
            pastSearchModel.AppointmentTypeIds = AppointmentTypeIds ?? string.Empty;

            var filter = JsonConvert.SerializeObject(pastSearchModel);
            var response = await _patientAppointmentService.GetPatientAppointmentPast(filter);
            // Only the most recently started load binds its result.
            if (version == System.Threading.Volatile.Read(ref _pastLoadVersion))
            {
                BindResponse(response);
            }
        }

        /// <summary>
        /// Wraps each returned appointment in a PastResponseWrapper that holds this view model,
        /// tidies the display fields and publishes the list. A null or empty response sets
        /// PastAppointmentLists to null. Any exception is passed to PostException and leaves the
        /// previous list in place.
        /// </summary>
        public void BindResponse(EpisodeAppointmentRequestList episodeAppointmentRequestList)
        {
            try
            {
                if (episodeAppointmentRequestList != null && episodeAppointmentRequestList.AppointmentList != null && episodeAppointmentRequestList.AppointmentList.Count > 0)
                {
                    List<PastResponseWrapper> bindPast = (from s in episodeAppointmentRequestList.AppointmentList
                                                          select new PastResponseWrapper(s, this)).ToList();
                    bindPast.ForEach(s =>
                    {
                        // Formatting with "{0}" turns a null name into an empty string, so bound
                        // labels never get null.
                        s.Item.ProviderName = string.Format("{0}", s.Item.ProviderName);
                        if (s != null && s.Item != null)
                        {
                            if (s.Item.ApoointmentDate != null)
                            {
                                // The date is written out as text and parsed back with
                                // Convert.ToDateTime, which uses the current culture.
                                s.Item.ApoointmentDate = Convert.ToDateTime(string.Format("{0}", s.Item.ApoointmentDate));
                            }
                        }
                        s.Item.AppointmentTypeName = string.Format("{0}", s.Item.AppointmentTypeName);
                    });

                    PastAppointmentLists = bindPast;
                }
                else
                {
                    PastAppointmentLists = null;
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Loads upcoming appointments for the current user's episode and publishes them through
        /// the bound property.
        /// </summary>
        public async Task GetPatientFutureAppointment()
        {
            EpisodeUpcomingAppointmentRequestList = await _patientAppointmentService.GetPatientAppointmentFuture(UserAccount.User.EpisodeId);
        }

        /// <summary>
        /// Loads the general appointment requests for the current patient id.
        /// </summary>
        public async Task GetPatientRequestAppointment()
        {
            GeneralAppointmentRequestsForPatient = await _patientAppointmentService.GetGeneralAppointmentRequestsForPatient(UserAccount.User.PatientId);
        }

        /// <summary>
        /// Fetches time slots only while none are cached. Assigning the property also rebuilds the
        /// slot name list, and failures go to PostException.
        /// </summary>
        public async Task GetAppointmentTimeSlots()
        {
            try
            {
                if (AppointmentTimeSlots == null)
                {
                    var appointmentTimeSoltSel = await _patientAppointmentService.GetAppointmentTimeSlots();
                    if (appointmentTimeSoltSel != null)
                    {
                        AppointmentTimeSlots = appointmentTimeSoltSel?.AppointmentTimeSlots;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Opens the appointment summary screen, passing the chosen appointment and pending request
        /// in one parameter object; either may be null depending on what the caller selected.
        /// </summary>
        public async Task NavigateToPatientAppointmentSummaryViewModel(EpisodeAppointmentRequest _episodeAppointmentRequest, AppointmentPendingRequest _appointmentPendingRequest)
        {
            await _mvxNavigationService.Navigate<PatientAppointmentSummaryViewModel, PatientAppointmentSummaryViewModelParams>(new PatientAppointmentSummaryViewModelParams { episodeAppointmentRequest = _episodeAppointmentRequest, appointmentPendingRequest = _appointmentPendingRequest });
        }

        /// <summary>
        /// Opens the past-appointment summary screen with the selected wrapper.
        /// </summary>
        public async Task NavigateToPatientPastAppointmentSummaryViewModel(PastResponseWrapper pastResponseWrapper)
        {
            await _mvxNavigationService.Navigate<PatientPastAppointmentSummaryViewModel, PatientAppointmentSummaryViewModelParams>(new PatientAppointmentSummaryViewModelParams { pastResponseWrapper = pastResponseWrapper });
        }

        /// <summary>
        /// Resets the shared IsVideoChatActive flag before starting a chat on the hub, keyed by the
        /// patient id as a string.
        /// </summary>
        public async Task NavigateToVideoChat()
        {
            Utility.Constants.IsVideoChatActive = false;
            await _chatHub.StartVideoChat(UserAccount.User.PatientId.ToString(), false, null);
        }

        /// <summary>
        /// Navigates to the virtual visit screen with empty session, app, token and user fields and
        /// the current media toggles. The navigation task is not awaited, so this returns before
        /// navigation finishes.
        /// </summary>
        public void NavigateToOnlineVirtualVisit()
        {
            _mvxNavigationService.Navigate<VirtualVisitViewModel, VirtualVisitViewModelParams>(new VirtualVisitViewModelParams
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
        /// Setting the slots also derives FromAppointmentTimeSlotsNames from each slot's
        /// StandardTime, with a "Start Time" placeholder at index 0. Slots 09:00 and 09:30 give
        /// ["Start Time", "09:00", "09:30"], so name index i matches slot index i - 1. Null slots
        /// give null names.
        /// </summary>
        public List<AppointmentTimeSolt> AppointmentTimeSlots
        {
            get => _appointmentTimeSlots;
            set
            {
                SetProperty(ref _appointmentTimeSlots, value);
                FromAppointmentTimeSlotsNames = _appointmentTimeSlots == null ? null : (from p in _appointmentTimeSlots
                                                 select p.StandardTime).ToList();
                if (FromAppointmentTimeSlotsNames != null)
                {
                    FromAppointmentTimeSlotsNames.Insert(0, "Start Time");
                }
            }
        }

        public List<string> FromAppointmentTimeSlotsNames
        {
            get => _fromAppointmentTimeSlotsNames;
            set => SetProperty(ref _fromAppointmentTimeSlotsNames, value);
        }

        public string FromAppointmentTimeSlotName
        {
            get => _fromAppointmentTimeSlotName;
            set => SetProperty(ref _fromAppointmentTimeSlotName, value);
        }

        public string ToAppointmentTimeSlotName
        {
            get => _toAppointmentTimeSlotName;
            set => SetProperty(ref _toAppointmentTimeSlotName, value);
        }

        public int? FromAppointmentTimeTypeId
        {
            get => _fromappointmentTimeTypeId;
            set => SetProperty(ref _fromappointmentTimeTypeId, value);
        }

        public int? ToAppointmentTimeTypeId
        {
            get => _toappointmentTimeTypeId;
            set => SetProperty(ref _toappointmentTimeTypeId, value);
        }

        public string AppointmentDate
        {
            get => _appointmentDate;
            set => SetProperty(ref _appointmentDate, value);
        }

        public EpisodeAppointmentRequestList EpisodeAppointmentRequestList
        {
            get => _episodeAppointmentRequestList;
            set => SetProperty(ref _episodeAppointmentRequestList, value);
        }

        public EpisodeAppointmentRequestList EpisodePastAppointmentRequestList
        {
            get => _episodePastAppointmentRequestList;
            set => SetProperty(ref _episodePastAppointmentRequestList, value);
        }

        public EpisodeAppointmentRequestList EpisodeUpcomingAppointmentRequestList
        {
            get => _episodeUpcomingAppointmentRequestList;
            set => SetProperty(ref _episodeUpcomingAppointmentRequestList, value);
        }

        public GeneralAppointmentViewModel GeneralAppointmentRequestsForPatient
        {
            get => _generalAppointmentRequestsForPatient;
            set => SetProperty(ref _generalAppointmentRequestsForPatient, value);
        }

        public List<AppointmentDateTime> AppointmentDateTimeList
        {
            get => _appointmentDateTimeList;
            set => SetProperty(ref _appointmentDateTimeList, value);
        }

        public AppointmentTypeModel AppointmentTypeModel
        {
            get => _appointmentTypeModel;
            set => SetProperty(ref _appointmentTypeModel, value);
        }

        public List<AppointmentType> AppointmentTypes
        {
            get => _appointmentTypes;
            set => SetProperty(ref _appointmentTypes, value);
        }

        /// <summary>
        /// Null means there are no past appointments to show, while the initial empty list means
        /// nothing has been loaded yet.
        /// </summary>
        public List<PastResponseWrapper> PastAppointmentLists
        {
            get => _pastAppointmentLists;
            set => SetProperty(ref _pastAppointmentLists, value);
        }
        /// <summary>
        /// The media toggles below are read by NavigateToOnlineVirtualVisit and passed on as the
        /// virtual visit's settings.
        /// </summary>
        public bool isEnableJoinVideoChat
        {
            get => _isEnableJoinVideoChat;
            set => SetProperty(ref _isEnableJoinVideoChat, value);
        }
        public bool isEnableScreenShare
        {
            get => _isEnableScreenShare;
            set => SetProperty(ref _isEnableScreenShare, value);
        }
        public bool isEnableAudioReceive
        {
            get => _isEnableAudioReceive;
            set => SetProperty(ref _isEnableAudioReceive, value);
        }
        public bool isEnableAudioSend
        {
            get => _isEnableAudioSend;
            set => SetProperty(ref _isEnableAudioSend, value);
        }
        public bool isEnableVideoReceive
        {
            get => _isEnableVideoReceive;
            set => SetProperty(ref _isEnableVideoReceive, value);
        }
        public bool isEnableVideoSend
        {
            get => _isEnableVideoSend;
            set => SetProperty(ref _isEnableVideoSend, value);
        }

        /// <summary>
        /// Passes the arguments straight to the member profile service and returns its document.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientAppointmentDocument(int episodeId, int patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId)
        {
            return await _memberProfileService.GetPatientAppointmentDocuments(episodeId, patientId, appointmentDate, memberId, episodeAudioTranscriptionId);
        }

        /// <summary>
        /// Sends the status change together with the current AppointmentDateTimeList, so that list
        /// must already hold the proposed times before this is called. The cancel reason is always
        /// null, and failures go to PostException.
        /// </summary>
        public async Task ReschedulePatientRequestedAppointment(long? _episodeAppointmentRequestId, int statusId)
        {
            try
            {
                await _patientAppointmentService.ReschedulePatientRequestedAppointment(new GeneralAppointmentUpdate
                {
                    AppointmentRequstId = _episodeAppointmentRequestId,
                    CancelReason = null,
                    StatusId = statusId,
                    ModifiedBy = Convert.ToInt64(UserAccount.MemberId),
                    AppointmentDateTimeList = AppointmentDateTimeList
                });
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Both times are parsed with en-US rules, so numeric dates must be month first
        /// (MM/dd/yyyy). A string that fails to parse throws inside the try and is reported through
        /// PostException instead of reaching the caller.
        /// </summary>
        public async Task PostScheduleAppointmentData(string startDateTime, string endDateTime, int statusId, long? appointmentRequstId)
        {
            try
            {
                CultureInfo provider = new CultureInfo("en-US");
                await _patientAppointmentService.UpdateReschedulePatientAppointment(new PostRescheduleAppointment
                {
                    StartDateTime = Convert.ToDateTime(startDateTime, provider),
                    EndDateTime = Convert.ToDateTime(endDateTime, provider),
                    AppointmentRequstId = appointmentRequstId,
                    StatusId = statusId,
                    ModifiedBy = Convert.ToInt64(UserAccount.MemberId)
                });
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Sends a cancellation with null start and end times and the given reason and status.
        /// There is no try block here, so service exceptions reach the caller.
        /// </summary>
        public async Task PostFutureAppointmentCancellationStatus(string CancellationReason, long? _episodeAppointmentRequestId, int cancelstatusId)
        {
            await _patientAppointmentService.UpdateFutureAppointmentCancellationStatus(new PostRescheduleAppointment
            {
                StartDateTime = null,
                EndDateTime = null,
                AppointmentRequstId = _episodeAppointmentRequestId,
                StatusId = cancelstatusId,
                ModifiedBy = Convert.ToInt64(UserAccount.MemberId),
                CancelReasonDescription = CancellationReason
            });
        }

        /// <summary>
        /// Updates a general appointment request with the given status and reason, recorded as
        /// modified by the current member id; exceptions reach the caller.
        /// </summary>
        public async Task PostGeneralAppointment(string CancellationReason, long? _episodeAppointmentRequestId, int statusId)
        {
            await _patientAppointmentService.UpdateGeneralAppointment(new GeneralAppointmentUpdate
            {
                AppointmentRequstId = _episodeAppointmentRequestId,
                CancelReason = CancellationReason,
                StatusId = statusId,
                ModifiedBy = Convert.ToInt64(UserAccount.MemberId)
            });
        }

        /// <summary>
        /// HasFilter is set first so that the ToDate assignment, made after FromDate, starts a
        /// filtered reload.
        /// </summary>
        private void OnPastDateChangeMessage(ScheduleDateChangedMessage message)
        {
            HasFilter = true;
            FromDate = message.FromDate;
            ToDate = message.ToDate;
        }

        /// <summary>
        /// Turning the filter on before assigning ProviderIds makes its setter start the reload.
        /// </summary>
        private void OnPastProviderChangeMessage(ProvidersListFilterChangedMessage message)
        {
            HasFilter = true;
            ProviderIds = message.ProviderListIds;
        }

        /// <summary>
        /// Same order as the provider handler: the filter flag first, then the ids, whose setter
        /// starts the reload.
        /// </summary>
        private void OnPastAppointmentTypeChangeMessage(AppointmentTypeFilterChangedMessage message)
        {
            HasFilter = true;
            AppointmentTypeIds = message.AppointmentTypeIds;
        }

        /// <summary>
        /// HasFilter is cleared first, so the four resets below do not each start a load. A single
        /// unfiltered load then runs on a background task. Resetting the ids to empty strings
        /// matches the empty values LoadPastAppointmentsData sends when they are null.
        /// </summary>
        public void OnClearFilterChangeMessage(ClearFilterMessage message)
        {
            HasFilter = false;
            FromDate = null;
            ToDate = null;
            ProviderIds = string.Empty;
            AppointmentTypeIds = string.Empty;
            Task.Run(async () =>
            {
                await LoadPastAppointmentsData();
            });
        }

        /// <summary>
        /// Unless _isFilterEvent was set, leaving the view removes the filter subscriptions, and
        /// ViewAppeared adds them again. When the flag is set, they stay active so filter messages
        /// still reach this view model while another screen is shown. The flag is reset either way.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            if (!_isFilterEvent)
            {
                ClearMessageSubcriptions();
            }
            _isFilterEvent = false;
        }
    }
}
