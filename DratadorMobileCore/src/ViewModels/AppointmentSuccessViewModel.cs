/*
 * Shows the confirmation screen after an appointment request has been saved, then offers the way
 * on to the patient's appointment list. MvvmCross calls Prepare with the parameters built by the
 * summary screen and stores them, and Initialize then copies them into four display properties. If
 * Prepare received null, the properties stay null. The only outward action is navigation to
 * PatientAppointmentsViewModel.
 */
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model.App;
using System.Threading.Tasks;
using System;

namespace Dratador.Mobile.Core.ViewModels
{
    public class AppointmentSuccessViewModel : BaseViewModelT<ProviderListModelParams>, IAppointmentSuccessViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        /// <summary>
        /// Set in Prepare, which the framework runs before Initialize; Initialize reads it.
        /// </summary>
        private ProviderListModelParams _viewModelParameters;

        private string _appointmentDate;
        private string _bodyPartName;
        private string _providerName;
        private string _locationName;


        public AppointmentSuccessViewModel(
                IMvxMessenger messenger,
                IConnectionService connectionService,
                IMvxNavigationService mvxNavigationService,
                IDialogService dialogService,
                IPatientAppointmentService patientAppointmentService
            ) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }

        public override void Prepare(ProviderListModelParams parameter)
        {
            base.Prepare(parameter);
            _viewModelParameters = parameter;
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
            // Only a non-null parameter fills the properties. When it is set, its Member must also
            // be set, or reading DisplayName throws.
            if (_viewModelParameters != null)
            {
                // Date and time slot are joined by five spaces for display, e.g. a date
                // "05/10/2024" and a slot "10:00 AM" give "05/10/2024     10:00 AM".
                AppointmentDate = _viewModelParameters.AppointmentDate + "     " + _viewModelParameters.AppointmentTimeSlot;
                BodyPartName = _viewModelParameters.BodyPartsNames;
                ProviderName = _viewModelParameters.Member.DisplayName;
                LocationName = _viewModelParameters.LocationName;
            }
        }

        public string AppointmentDate
        {
            get { return _appointmentDate; }
            set
            {
                SetProperty(ref _appointmentDate, value, nameof(AppointmentDate));
            }

        }

        public string BodyPartName
        {
            get { return _bodyPartName; }
            set
            {
                SetProperty(ref _bodyPartName, value, nameof(BodyPartName));
            }

        }

        public string ProviderName
        {
            get { return _providerName; }
            set
            {
                SetProperty(ref _providerName, value, nameof(ProviderName));
            }

        }


        public string LocationName
        {
            get { return _locationName; }
            set
            {
                SetProperty(ref _locationName, value, nameof(LocationName));
            }

        }

        public async Task NavigateToPatientAppointmentsViewModel()
        {
            await _mvxNavigationService.Navigate<PatientAppointmentsViewModel>();
        }


    }
}
