/*
 * Loads the document for one past appointment. The appointment arrives inside navigation
 * parameters. Initialize extracts its identifiers, formats its date and calls
 * GetPastAppointmentReport. That method asks the member profile service for the appointment
 * documents and stores the response in EpisodeDocument on status 200. PastResponseWrapper is also
 * exposed so the view can show the appointment itself.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;


namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientPastAppointmentViewingReportViewModel : BaseViewModelT<PatientAppointmentSummaryViewModelParams>, IPatientPastAppointmentViewingReportViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        PatientAppointmentSummaryViewModelParams _viewModelParams;
        private IMemberProfileService _memberProfileService;
        private PastResponseWrapper _pastResponseWrapper;
        private EpisodeDocument _episodeDocument;


        public PatientPastAppointmentViewingReportViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IMemberProfileService memberProfileService) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _memberProfileService = memberProfileService;
        }
        public override void Prepare(PatientAppointmentSummaryViewModelParams parameter)
        {
            base.Prepare();
            _viewModelParams = parameter;
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            if (_viewModelParams != null)
            {

                PastResponseWrapper = _viewModelParams.pastResponseWrapper;
                // Each argument defaults to null, so a wrapper without an Item still reaches the
                // report call, carrying empty values.
                long? episodeId = null;
                long? patientId = null;
                string appointmentDate = null;
                int? memberId = null;
                int? episodeAudioTranscriptionId = null;

                if (PastResponseWrapper != null && PastResponseWrapper.Item != null)
                {
                    var item = PastResponseWrapper.Item;
                    episodeId = item.EpisodeId;
                    patientId = item.PatientId;
                    // In a custom format, "/" stands for the culture's date separator.
                    // InvariantCulture turns it into a literal slash, so the value reads as a
                    // four-digit year, a two-digit month and a two-digit day joined by slashes on
                    // any device locale. A missing date yields null through the ?. operator.
                    appointmentDate = item.ApoointmentDate?.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                    // ProviderId is sent as the member id, narrowed to int.
                    memberId = Convert.ToInt32(item.ProviderId);
                    episodeAudioTranscriptionId = item.EpisodeAudioTranscriptionId;
                }

                await GetPastAppointmentReport(episodeId, patientId, appointmentDate, memberId, episodeAudioTranscriptionId);
            }
        }

        /// <summary>
        /// episodeId and patientId are cast to int for the service call. There is no exception
        /// handling here, so a service exception propagates to the awaiting Initialize.
        /// </summary>
        public async Task GetPastAppointmentReport(long? episodeId, long? patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId)
        {
            var responseResult = await _memberProfileService.GetPatientAppointmentDocuments((int)episodeId, (int)patientId, appointmentDate, memberId, episodeAudioTranscriptionId);

            if (responseResult != null && responseResult.Header != null)
            {
                if (responseResult.Header.StatusCode.Equals(200))
                {
                    // The whole response is stored, because the response type is itself an
                    // EpisodeDocument. A non-200 response leaves the previous value.
                    EpisodeDocument = responseResult;
                }
            }
        }
        public PastResponseWrapper PastResponseWrapper
        {
            get => _pastResponseWrapper;
            set => SetProperty(ref _pastResponseWrapper, value);
        }
        public EpisodeDocument EpisodeDocument
        {
            get => _episodeDocument;
            set => SetProperty(ref _episodeDocument, value);
        }


    }
}
