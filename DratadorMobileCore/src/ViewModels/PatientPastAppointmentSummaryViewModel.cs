/*
 * Shows the summary of one past appointment that is handed in through navigation parameters, and
 * forwards that same appointment to the report and assessment screens. Prepare keeps the
 * parameters. Initialize copies the wrapper and its appointment date into bindable properties.
 * Each navigation method wraps the current PastResponseWrapper in a fresh parameters object. No
 * service call is made here, so everything displayed comes from the wrapper.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;


namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientPastAppointmentSummaryViewModel : BaseViewModelT<PatientAppointmentSummaryViewModelParams>, IPatientPastAppointmentSummaryViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        PatientAppointmentSummaryViewModelParams _viewModelParams;
        private PastResponseWrapper _pastResponseWrapper;
        /// <summary>
        /// Nullable, so an appointment without a date leaves this value empty.
        /// </summary>
        private DateTime? _appointmentDate;



        public PatientPastAppointmentSummaryViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IPatientAppointmentService patientAppointmentService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }
        public override void Prepare(PatientAppointmentSummaryViewModelParams parameter)
        {
            base.Prepare();
            _viewModelParams = parameter;
        }
        /// <summary>
        /// Without parameters, both properties stay null. The date is read from the wrapper's Item
        /// and is set only when a wrapper was passed.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if (_viewModelParams != null)
            {
                PastResponseWrapper = _viewModelParams.pastResponseWrapper;
                if (PastResponseWrapper != null)
                {
                    AppointmentDate = PastResponseWrapper.Item.ApoointmentDate;
                }
            }
        }

        public PastResponseWrapper PastResponseWrapper
        {
            get => _pastResponseWrapper;
            set => SetProperty(ref _pastResponseWrapper, value);
        }
        public DateTime? AppointmentDate
        {
            get => _appointmentDate;
            set => SetProperty(ref _appointmentDate, value);
        }

        /// <summary>
        /// Passes the wrapper as it is at call time, so the report screen gets a null wrapper if
        /// Initialize found none.
        /// </summary>
        public async Task NavigateToPastAppointmentsReportView()
        {
            await _mvxNavigationService.Navigate<PatientPastAppointmentViewingReportViewModel, PatientAppointmentSummaryViewModelParams>(new PatientAppointmentSummaryViewModelParams() { pastResponseWrapper = PastResponseWrapper });
        }

        /// <summary>
        /// Uses the same parameters type as the report screen, so the health profile view model
        /// receives the same appointment.
        /// </summary>
        public async Task NavigateToPastAppointmentsAssessments()
        {
            await _mvxNavigationService.Navigate<PatientHealthProfileViewModel, PatientAppointmentSummaryViewModelParams>(new PatientAppointmentSummaryViewModelParams() { pastResponseWrapper = PastResponseWrapper });
        }

    }
}
