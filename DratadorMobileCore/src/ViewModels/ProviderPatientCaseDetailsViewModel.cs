/*
 * Shows the summary of one patient case and routes the user to its detail screens. Prepare copies
 * the case details carried in the navigation parameters into bindable display properties,
 * replacing missing text with "N/A" and joining the two appointment counts into one string;
 * nothing is fetched from a service here. The same parameters are kept in _viewModelParams. Each
 * Navigate method builds a fresh parameter object from their case details, so the documents,
 * appointments, assessments and care team screens all work from the case this screen was opened
 * with. The navigation methods therefore depend on Prepare having received non-null parameters.
 */
#region USINGNAMESPACE

using System;
using MvvmCross.Commands;
using Dratador.Mobile.Core.Contracts.ViewModel;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Contracts.Services;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using System.Collections.Generic;
using System.Linq;

using Dratador.Mobile.Core.Model.App;


#endregion USINGNAMESPACE
namespace Dratador.Mobile.Core.ViewModels
{
    #region CLASS REGION

    public class ProviderPatientCaseDetailsViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientCaseDetailsViewModel
    {
        #region ATTRIBUTES

        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        /// <summary>
        /// Kept after Prepare so the Navigate methods can forward its case details; it is null when
        /// Prepare received null.
        /// </summary>
        public ProviderPatientListViewModelParams _viewModelParams;

        private IProviderPatientListService _IProviderPatientListService;

        private string _patientCaseNumber;
        private string _patientDOA;
        private string _patientAccidentState;
        private string _patientAttorney;
        private string _patientAttorneyPhoneNumber;
        private List<ProviderPatientInsurance> _patientInsuranceList;

        /// <summary>
        /// Text rather than a number because it holds both counts, completed first, as built in
        /// Prepare.
        /// </summary>
        private string _appointmentsCount;
        private int? _assessmentsCount;
        private int? _documentsCount;
        private int? _referralsCounts;
        private int? _careTeamCounts;


        #endregion ATTRIBUTES
        #region CONSTRUCTOR REGION

        public ProviderPatientCaseDetailsViewModel(IMvxMessenger messenger, IConnectionService connectionService,
           IMvxNavigationService mvxNavigationService, IDialogService dialogService,
            IProviderPatientListService providerPatientListService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _IProviderPatientListService = providerPatientListService;
        }
        #endregion CONSTRUCTOR REGION

        #region VIEWPRESENTER OVERRIDES REGION
        /// <summary>
        /// To pass the data from Patient List
        /// </summary>
        /// <param name="parameter"></param>
        public override void Prepare(ProviderPatientListViewModelParams parameter)
        {
            base.Prepare(parameter);

            try
            {
                _viewModelParams = parameter;
                // Only the parameters object is checked. A null providerPatientCaseDetails throws
                // on the next line, the catch posts it, and every display property stays unset.
                if (_viewModelParams != null)
                {
                    // The case number is copied without a fallback, so a null number reaches the
                    // binding as null.
                    PatientCaseNumber = _viewModelParams.providerPatientCaseDetails.CaseNumber;
                    // ToShortDateString follows the device's current culture, so the same date can
                    // show month-first or day-first.
                    PatientDOA = _viewModelParams.providerPatientCaseDetails.DOA == null ? "N/A" : 
                        _viewModelParams.providerPatientCaseDetails.DOA.Value.ToShortDateString();
                    // string.IsNullOrEmpty treats an empty string like null, so both show "N/A";
                    // whitespace-only text is shown as it is.
                    PatientAccidentState = string.IsNullOrEmpty(_viewModelParams.providerPatientCaseDetails.AccidentState) ? "N/A" : 
                        _viewModelParams.providerPatientCaseDetails.AccidentState;
                    PatientAttorney = string.IsNullOrEmpty(_viewModelParams.providerPatientCaseDetails.AttorneyName) ? "N/A" : 
                        _viewModelParams.providerPatientCaseDetails.AttorneyName;
                    PatientAttorneyPhoneNumber = string.IsNullOrEmpty(_viewModelParams.providerPatientCaseDetails.AttorneyContact) ? "N/A" : 
                        _viewModelParams.providerPatientCaseDetails.AttorneyContact;

                    // The insurance list is the same List instance the parameters hold, not a
                    // copy.
                    PatientInsuranceList = _viewModelParams.providerPatientCaseDetails.ProviderPatientInsuranceList;

                    // The counts stay nullable, so the view decides how a missing count is shown.
                    AssessmentsCount = _viewModelParams.providerPatientCaseDetails.AssessmentsCount;
                    DocumentsCount = _viewModelParams.providerPatientCaseDetails.DocumentsCount;
                    ReferralsCounts = _viewModelParams.providerPatientCaseDetails.ReferralsCounts;
                    CareTeamCounts = _viewModelParams.providerPatientCaseDetails.CareTeamCounts;

                    // Completed count first, then all appointments: 3 completed out of 7 gives "3
                    // / 7".
                    AppointmentsCount = _viewModelParams.providerPatientCaseDetails.CompletedAppointmentsCount.ToString() + " / " +
                        _viewModelParams.providerPatientCaseDetails.AllAppointmentsCount.ToString();
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
        #endregion VIEWPRESENTER OVERRIDES REGION

        #region NAVIGATION DESTINATION METHODS REGION
        //navigate to Patient Documents Page
        public async Task NavigateToPatientDocumentsViewModel()
        {
            // The case details go on unchanged while providerPatient is null. This is enough for
            // the documents screen, whose Prepare reads only the episode id from the case details.
            await _mvxNavigationService.Navigate<ProviderPatientDocumentsViewModel,
                ProviderPatientListViewModelParams>
                (new ProviderPatientListViewModelParams()
                {
                    providerPatient = null,
                    providerPatientCaseDetails = _viewModelParams.providerPatientCaseDetails
                });
        }

        //navigate to Patient Appointments Page
        public async Task NavigateToPatientAppointmentsViewModel()
        {
            // Forwards the same case details as the documents navigation. If Prepare left
            // _viewModelParams null, this throws, and the exception is not caught here.
            await _mvxNavigationService.Navigate<ProviderPatientAppointmentViewModel,
                ProviderPatientListViewModelParams>
                (new ProviderPatientListViewModelParams()
                {
                    providerPatient = null,
                    providerPatientCaseDetails = _viewModelParams.providerPatientCaseDetails
                });
        }

        //navigate to Patient Assessments Page
        public async Task NavigateToPatientAssessmentsViewModel()
        {
            await _mvxNavigationService.Navigate<ProviderPatientAssessmentsViewModel,
                ProviderPatientListViewModelParams>
                (new ProviderPatientListViewModelParams()
                {
                    providerPatient = null,
                    providerPatientCaseDetails = _viewModelParams.providerPatientCaseDetails
                });
        }

        //NAVIGATE TO PATIENT CARE TEAM VIEW
        public async Task NavigateToPatientCareTeamViewModel()
        {
            // The care team screen reads EpisodeId from these case details in its Prepare and
            // fetches the members in Initialize.
            await _mvxNavigationService.Navigate<ProviderPatientCareTeamViewModel,
                ProviderPatientListViewModelParams>
                (new ProviderPatientListViewModelParams()
                {
                    providerPatient = null,
                    providerPatientCaseDetails = _viewModelParams.providerPatientCaseDetails
                });
        }
        #endregion NAVIGATION DESTINATION METHODS REGION

        #region PROPERTIES REGION
        
        public string PatientCaseNumber
        {
            get { return _patientCaseNumber; }
            set { SetProperty(ref _patientCaseNumber, value); }
        }

        public string PatientDOA
        {
            get { return _patientDOA; }
            set { SetProperty(ref _patientDOA, value); }
        }

        public string PatientAccidentState
        {
            get { return _patientAccidentState; }
            set { SetProperty(ref _patientAccidentState, value); }
        }

        public string PatientAttorney
        {
            get { return _patientAttorney; }
            set { SetProperty(ref _patientAttorney, value); }
        }

        public string PatientAttorneyPhoneNumber
        {
            get { return _patientAttorneyPhoneNumber; }
            set { SetProperty(ref _patientAttorneyPhoneNumber, value); }
        }

        public List<ProviderPatientInsurance> PatientInsuranceList
        {
            get { return _patientInsuranceList; }
            set { SetProperty(ref _patientInsuranceList, value); }
        }

        public string AppointmentsCount
        {
            get { return _appointmentsCount; }
            set { SetProperty(ref _appointmentsCount, value); }
        }

        public int? AssessmentsCount
        {
            get { return _assessmentsCount; }
            set { SetProperty(ref _assessmentsCount, value); }
        }

        public int? DocumentsCount
        {
            get { return _documentsCount; }
            set { SetProperty(ref _documentsCount, value); }
        }

        public int? ReferralsCounts
        {
            get { return _referralsCounts; }
            set { SetProperty(ref _referralsCounts, value); }
        }

        public int? CareTeamCounts
        {
            get { return _careTeamCounts; }
            set { SetProperty(ref _careTeamCounts, value); }
        }

        #endregion PROPERTIES REGION
    }
    #endregion CLASS REGION
}
