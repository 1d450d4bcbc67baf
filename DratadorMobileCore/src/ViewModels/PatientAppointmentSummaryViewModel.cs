/*
 * Shows the summary of a patient appointment and can start a video call for it. MvvmCross calls
 * Prepare first, which stores the navigation parameters. Initialize then copies the episode
 * request, the pending request and the past response into bindable properties. Documents are
 * loaded on demand through the member profile service. The video chat command checks connectivity
 * before navigating, using the stored parameters directly.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientAppointmentSummaryViewModel : BaseViewModelT<PatientAppointmentSummaryViewModelParams>, IPatientAppointmentSummaryViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;

        readonly IDialogService _dialogService;

        /// <summary>
        /// Set in Prepare and read both in Initialize and later in NavigateToVideoChat; it stays
        /// null if no parameter was passed.
        /// </summary>
        private PatientAppointmentSummaryViewModelParams _viewModelParams;
        protected readonly IMemberProfileService _memberProfileService;
        public readonly IConnectionService _connectionService;
        private PastResponseWrapper _pastResponseWrapper;
        private EpisodeAppointmentRequest _episodeAppointmentRequest;
        private AppointmentPendingRequest _appointmentPendingRequest;


        public PatientAppointmentSummaryViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IConnectionService connectionService, IDialogService dialogService, IMemberProfileService memberProfileService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _memberProfileService = memberProfileService;
        }

        /// <summary>
        /// MvvmCross calls this before Initialize. Storing the parameter here is what lets
        /// Initialize and the video chat command read it later.
        /// </summary>
        public override void Prepare(PatientAppointmentSummaryViewModelParams parameter)
        {
            base.Prepare();
            _viewModelParams = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // With a null parameter, all three bindable properties stay null.
            if (_viewModelParams != null)
            {
                EpisodeAppointmentRequest = _viewModelParams.episodeAppointmentRequest;
                AppointmentPendingRequest = _viewModelParams.appointmentPendingRequest;
                PastResponseWrapper = _viewModelParams.pastResponseWrapper;
            }
        }

        /// <summary>
        /// Passes every argument straight to the member profile service and returns its result. The
        /// nullable member ID and transcription ID are forwarded as given, including null.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientAppointmentDocument(int episodeId, int patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId)
        {
            return await _memberProfileService.GetPatientAppointmentDocuments(episodeId, patientId, appointmentDate, memberId, episodeAudioTranscriptionId);
        }

        /// <summary>
        /// Set when the view model is constructed, from the shared ChatHubClient.Instance.
        /// </summary>
        ChatHubClient _chatHub = ChatHubClient.Instance;

        public async Task NavigateToVideoChat()
        {
            try
            {
                // When offline, the user sees an alert and the method returns without navigating.
                if (!await _connectionService.CheckOnline())
                {
                    await _dialogService.ShowAlertAsync("No internet connection.", "Alert!", "OK");
                    return;
                }
                // The session ID and display name come from _viewModelParams, not from the
                // EpisodeAppointmentRequest property. If the parameter or its request is null, the
                // resulting exception goes to the catch below.
                await _mvxNavigationService.Navigate<VideoChatViewModel, VideoChatViewModelParams>(
                    new VideoChatViewModelParams { SessionId = _viewModelParams.episodeAppointmentRequest.VideoSessionId, DisplayName = _viewModelParams.episodeAppointmentRequest.ProviderName });
            }
            catch (Exception ex)
            {
                // Any failure, whether in the connectivity check, the alert or the navigation, is
                // handed to PostException instead of being thrown to the caller.
                PostException(ex);
            }

        }

        #region Properties
        /// <summary>
        /// These setters use SetProperty, so bound views are notified when Initialize assigns the
        /// values.
        /// </summary>
        public PastResponseWrapper PastResponseWrapper { get => _pastResponseWrapper; set => SetProperty(ref _pastResponseWrapper, value); }
        public EpisodeAppointmentRequest EpisodeAppointmentRequest { get => _episodeAppointmentRequest; set => SetProperty(ref _episodeAppointmentRequest, value); }
        public AppointmentPendingRequest AppointmentPendingRequest { get => _appointmentPendingRequest; set => SetProperty(ref _appointmentPendingRequest, value); }


        #endregion
    }

}
