/*
 * Drives the home screen after login. The constructor picks a start screen by role and launches
 * background loads, and the bound properties hold what those loads return. Users with the patient
 * role get their episodes loaded and then go to the appointments screen. Other users get
 * appointment counts fetched and land on the dashboard when Utilities.IsAdministartiveRoles()
 * holds, or on the schedule otherwise. Incoming video calls arrive either as a
 * VideoChatRequestMessage, answered through a confirm dialog, or as the chat hub's
 * joinVideoChatEvent; both routes end in ShowVideoChat. Shared state lives in the static Constants
 * and UserAccount, which these methods read and write.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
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
    public class MainViewModel : BaseViewModel, IMainViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMainService _mainService;
        protected readonly IDialogService _dialogService;
        /// <summary>
        /// Kept in a field because an MvvmCross messenger subscription lasts only while its token
        /// is referenced and not disposed.
        /// </summary>
        private MvxSubscriptionToken _videoChatRequestMessageToken;
        private AppUpdate _appUpdate;
        private bool _isRequestProcessing;

        private EpisodeList _episodeList;
        private List<Episode> _episodeType;
        private string _episodeTypeName;
        private long? _episodeTypeId;
        private List<TabMenuItem> _tabMenuList;
        private ProviderPatientAppointmentsCount _providerPatientAppointmentsCount;

        /// <summary>
        /// Shared hub client instance; only its joinVideoChatEvent is used here, and it is hooked
        /// in the constructor.
        /// </summary>
        private ChatHubClient _chatHub = ChatHubClient.Instance;

        public MainViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IMasterDataService masterDataService, IMainService mainService, IDialogService dialogService)
            : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _mainService = mainService;
            _dialogService = dialogService;

            // Video calls placed from a chat: the called member is asked; the caller opens the call
            // when the hub says it was taken.
            _videoChatRequestMessageToken = Messenger.Subscribe<VideoChatRequestMessage>(OnVideoChatRequestMessage);
            // The handler is an async lambda, so whoever raises the event does not wait for
            // navigation to finish; ShowVideoChat catches its own errors.
            _chatHub.joinVideoChatEvent += async (sender, chatInfo) => await ShowVideoChat(chatInfo);

            // The tab menu is fetched only while Constants.IsTabMenuResponseSuccess is false, and
            // on a thread-pool task so the constructor returns without waiting for it.
            if (Constants.IsTabMenuResponseSuccess == false)
            {
                Task.Run(async () =>
                {
                    await GetTabMenuItems();
                });
            }

            // A user counts as a patient when any of their roles has RoleId equal to
            // RoleType.Patient; Constants.IsPatientLogin records the result in shared state.
            if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(RoleType.Patient)).Count() > 0)
            {
                Constants.IsPatientLogin = true;
                Task.Run(async () =>
                {
                    // An episode load failure is reported through PostException but does not stop
                    // the navigation below, which runs after the try block either way.
                    try
                    {
                        await GetEpisodes();
                    }
                    catch (Exception ex)
                    {
                        PostException(ex);
                    }
                    await _mvxNavigationService.Navigate<PatientAppointmentsViewModel>();
                });
            }
            else
            {
                Constants.IsPatientLogin = false;
                // The counts load and the start-screen navigation are separate tasks, so the order
                // in which they finish is not fixed.
                Task.Run(async () =>
                {
                    await GetProviderPatientAppointmentCounts();
                });

                if (Utilities.IsAdministartiveRoles())
                {
                    Task.Run(async () =>
                    {
                        await ShowDashboard();
                    });
                }
                else
                {
                    Task.Run(async () =>
                    {
                        await _mvxNavigationService.Navigate<ScheduleViewModel>();
                    });
                }
            }
        }

        /// <summary>
        /// Only calls the base; all loading is started from the constructor instead.
        /// </summary>
        public async override Task Initialize()
        {
            await base.Initialize();
        }

        public async Task GetProviderPatientAppointmentCounts()
        {
            // The counts are stored only when the response and its header are non-null and the
            // status code equals the generic success code; otherwise
            // ProviderPatientAppointmentsCount keeps its previous value. Exceptions from the id
            // conversion or the service call are posted, not thrown.
            try
            {
                var response = await _mainService.GetProviderPatientAppointmentCounts(Convert.ToInt64(UserAccount.MemberId));

                if(response != null)
                {
                    if (response.header != null)
                    {
                        if (response.header.StatusCode.Equals(APIStaticErrorCodes.GENERIC_STATIC_API_SUCCESS_OK))
                        {
                            ProviderPatientAppointmentsCount = response;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }


        /// <summary>
        /// Fetch the Tab Menu Items
        /// </summary>
        /// <returns></returns>
        public async Task GetTabMenuItems()
        {
            try
            {
                    // Uses the same success check as the counts load; TabMenuList is replaced only
                    // on success, and a failure leaves the earlier list in place.
                    var response = await _mainService.GetTabMenuItems(Convert.ToInt64(UserAccount.MemberId));

                    if (response != null)
                    {
                        if (response.Header != null)
                        {
                            if (response.Header.StatusCode.Equals(APIStaticErrorCodes.GENERIC_STATIC_API_SUCCESS_OK))
                            {
                                //Save Tab Menu List
                                TabMenuList = response.TabMenuItems;
                            }
                        }
                    }
               }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// This load has no try/catch, so exceptions reach the caller. A non-null result has its
        /// four update values copied into Constants; a null result leaves the old Constants values
        /// untouched.
        /// </summary>
        public async Task GetAppVersionUpdate()
        {
            AppUpdate = await _mainService.GetAppVersionInfo(Constants.AppVersion, Constants.PlatformTypeId);

            if (AppUpdate != null)
            {
                Constants.IsAppUpdate = AppUpdate.NeedAppUpdate;
                Constants.IsForceUpdate = AppUpdate.NeedForceUpdate;
                Constants.AppstoreUrl = AppUpdate.AppStoreUrl;
                Constants.AppStoreAlertMessage = AppUpdate.AlertMessage;
            }
        }

        public AppUpdate AppUpdate
        {
            get { return _appUpdate; }
            set { SetProperty(ref _appUpdate, value); }
        }

        

        public override void Prepare()
        {
            base.Prepare();

            // Device info is re-sent only when an earlier step raised
            // Constants.IsDeviceTokenChanged, for example the logout path in the menu.
            if (Constants.IsDeviceTokenChanged)
            {
                Task.Run(async () =>
                {
                    DeviceInfo deviceInfo = new DeviceInfo()
                    {
                        DeviceName = Constants.DeviceName,
                        DeviceToken = Constants.DeviceToken,
                        MemberId = Convert.ToInt64(UserAccount.MemberId),
                        OSVersion = Constants.DeviceOSVersion,
                        PlatformTypeId = Constants.PlatformTypeId
                    };

                    // With no network connection the device info is simply not sent.
                    if (await IsNetworkConnected())
                    {
                        await _mainService.PostDeviceInfo(deviceInfo);
                    }
                });
                // The flag is cleared right after the post is scheduled, not after it succeeds, so
                // a skipped or failed post is not retried by a later Prepare unless something sets
                // the flag again.
                Constants.IsDeviceTokenChanged = false;
            }
        }

        public void ShowMenu()
        {
            // Not awaited, so the method returns before the menu screen is shown.
            _mvxNavigationService.Navigate<MenuViewModel>();
        }

        public async Task ShowSchedules()
        {
            await _mvxNavigationService.Navigate<ScheduleViewModel>();
        }
        public async Task ShowDashboard()
        {
            await _mvxNavigationService.Navigate<DashboardViewModel>();
        }
        public bool IsRequestProcessing
        {
            get { return _isRequestProcessing; }
            set { SetProperty(ref _isRequestProcessing, value); }
            
        }

        public async Task GetEpisodes()
        {
            // Both ids go through Convert.ToInt32. A null result leaves EpisodeType unchanged.
            EpisodeList = await _mainService.GetEpisodes(Convert.ToInt32(UserAccount.User.PatientId), Convert.ToInt32(UserAccount.MemberId));
            if (EpisodeList != null)
            {
                EpisodeType = EpisodeList?.PatientEpisodes;
                // The first episode becomes the current one only when none is set yet. For
                // example, with episodes [7, 9] and a null EpisodeId, EpisodeId becomes 7; an
                // EpisodeId already set to 9 stays 9.
                if(UserAccount.User.EpisodeId == null && EpisodeType != null && EpisodeType.Count > 0)
                {
                    UserAccount.User.EpisodeId = Convert.ToInt64(EpisodeType[0].Id);
                }
            }
        }

        public EpisodeList EpisodeList
        {
            get { return _episodeList; }
            set { SetProperty(ref _episodeList, value); }
        }
        public List<Episode> EpisodeType
        {
            get { return _episodeType; }
            set { SetProperty(ref _episodeType, value); }
        }

        public string EpisodeTypeName
        {
            get { return _episodeTypeName; }
            set { SetProperty(ref _episodeTypeName, value); }
        }

        public long? EpisodeTypeId
        {
            get { return _episodeTypeId; }
            set { SetProperty(ref _episodeTypeId, value); }
        }

        public List<TabMenuItem> TabMenuList
        {
            get { return _tabMenuList; }
            set { SetProperty(ref _tabMenuList, value); }
        }

        public async Task ShowBillingClaims()
        {
            await _mvxNavigationService.Navigate<BillingClaimViewModel>();
        }

        public async Task ShowInstantMessageing()
        {
            await _mvxNavigationService.Navigate<InstantMessageContactViewModel>();
        }

        public async Task ShowMessageCenterMenu()
        {
            await _mvxNavigationService.Navigate<InboxListViewModel>();
        }

        public async Task ShowManualDictationMenu()
        {
            await _mvxNavigationService.Navigate<ExternalDictationViewModel>();
        }

        public async Task ShowExternalAttachmentMenu()
        {
            await _mvxNavigationService.Navigate<ExternalAttachmentViewModel>();
        }

        public async Task ShowSettingsMenu()
        {
            await _mvxNavigationService.Navigate<SettingsViewModel>();
        }

        /// <summary>
        /// Taking the call joins its session and opens the call screen; refusing it publishes the
        /// rejection.
        /// </summary>
        private async void OnVideoChatRequestMessage(VideoChatRequestMessage message)
        {
            // The handler is async void, so the messenger cannot await it; every exception is
            // caught here and posted instead of escaping.
            try
            {
                // The caller's UserName is put into the prompt, and the Yes/No answer decides
                // between joining and rejecting.
                if (await _dialogService.ShowConfirmAsync(message.ChatInfo.UserName + " is calling. Take the video call?", "Video Call", "Yes", "No"))
                {
                    // The join message carries only the session id; the full chat info goes to the
                    // call screen through ShowVideoChat.
                    new PublishMessage().PublishVideoChatJoinMessage(message.ChatInfo.SessionId);
                    await ShowVideoChat(message.ChatInfo);
                }
                else
                {
                    new PublishMessage().PublishVideoChatRejectMessage();
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        private async Task ShowVideoChat(VideoChat chatInfo)
        {
            try
            {
                // DisplayName reuses the caller's UserName. Navigation errors are posted rather
                // than thrown, so both the confirm flow and the hub event can call this without
                // their own handling.
                await _mvxNavigationService.Navigate<VideoChatViewModel, VideoChatViewModelParams>(new VideoChatViewModelParams
                {
                    SessionId = chatInfo.SessionId,
                    AppId = chatInfo.AppId,
                    TokenId = chatInfo.TokenId,
                    UserId = chatInfo.UserId,
                    UserName = chatInfo.UserName,
                    DisplayName = chatInfo.UserName
                });
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// Set only by GetProviderPatientAppointmentCounts, and only on a successful response.
        /// </summary>
        public ProviderPatientAppointmentsCount ProviderPatientAppointmentsCount
        {
            get { return _providerPatientAppointmentsCount; }
            set { SetProperty(ref _providerPatientAppointmentsCount, value); }
        }
    }
}
