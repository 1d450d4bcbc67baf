/*
 * Serves as the hub of the health-records screen and holds no state beyond its injected services.
 * It only sends the user onward: to the record detail screen with a chosen document type, or to
 * the appointments list. Initialize adds nothing to the base setup.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;


namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientHealthRecordsViewModel : BaseViewModel, IPatientHealthRecordsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IPatientProfileService _patientProfileService;
        public PatientHealthRecordsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _patientProfileService = patientProfileService;
        }

        public async override Task Initialize()
        {
            await base.Initialize();
        }

        /// <summary>
        /// Wraps the nullable document type id in a params object so the detail view model receives
        /// it through MvvmCross navigation; a null id is passed through unchanged.
        /// </summary>
        public async Task NavigateToPatientRecordDetailViewModel(int? DocumentTypeId)
        {
            await _mvxNavigationService.Navigate<PatientHealthRecordDetailViewModel, PatientHealthRecordsViewModelParams>(new PatientHealthRecordsViewModelParams
            {
                DocumentTypeId = DocumentTypeId
            });
        }

        public async Task NavigateToPatientPastAppointmentsViewModel()
        {
            await _mvxNavigationService.Navigate<PatientAppointmentsViewModel>();
        }
    }
}
