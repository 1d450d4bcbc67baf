/*
 * Shows a patient's health data, either for one past appointment or for the whole episode, and
 * opens related documents and lab reports. Prepare stores the navigation parameter, and Initialize
 * takes the appointment id from its PastResponseWrapper. GetPatientHealthDetails then picks one of
 * two service calls based on Constants.IsNavigatedFromMyHealthTab: the appointment call fills four
 * lists and the episode call fills seven. The document and navigation methods do not depend on
 * that load and pass their arguments straight to the services.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;

using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Utility;
using MvvmCross.Navigation;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientHealthProfileViewModel : BaseViewModelT<PatientAppointmentSummaryViewModelParams>, IPatientHealthProfileViewModel
    {
        private readonly Contracts.Services.IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMemberProfileService _memberProfileService;

        private PatientAppointmentSummaryViewModelParams _viewModelParams;
        /// <summary>
        /// All seven lists start empty, and this class only replaces them with non-null, non-empty
        /// lists. Bindings therefore see an empty list rather than null when the service returns
        /// nothing for a section.
        /// </summary>
        private List<EpisodeAppointmentRequest> _appointmentList = new List<EpisodeAppointmentRequest>();
        private List<EpisodeTreatmentCurrentDiagnosis> _patientDiagnosisList = new List<EpisodeTreatmentCurrentDiagnosis>();
        private List<EpisodeAssessmentAllergy> _patientAllergyList = new List<EpisodeAssessmentAllergy>();
        private List<EpisodeMedication> _patientMedicationsList = new List<EpisodeMedication>();
        private List<EpisodeSurgeryDetails> _patientProceduresList = new List<EpisodeSurgeryDetails>();
        private List<EpisodeDiagnosticTest> _patientDiagnosticsTestList = new List<EpisodeDiagnosticTest>();
        private List<EpisodeDocument> _episodeDocumentsList = new List<EpisodeDocument>();
        private PastResponseWrapper _pastResponseWrapper;
        /// <summary>
        /// Null unless a PastResponseWrapper was passed in. It is then sent as the appointment
        /// filter in the appointment-assessment call.
        /// </summary>
        int? EpisodeAppointmentId;
        public PatientHealthProfileViewModel(IMvxMessenger messenger,
            Contracts.Services.IDialogService dialogService,
            IMvxNavigationService mvxNavigationService, IMemberProfileService memberProfileService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _memberProfileService = memberProfileService;
        }

        public override void Prepare(PatientAppointmentSummaryViewModelParams parameter)
        {

            // Calls the parameterless base Prepare, so the parameter is kept only in
            // _viewModelParams.
            base.Prepare();
            _viewModelParams = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (_viewModelParams != null)
            {
                PastResponseWrapper = _viewModelParams.pastResponseWrapper;
                if (PastResponseWrapper != null)
                {
                    // Reads Item.Id.Value, so a wrapper that is passed in needs its Item and Id
                    // set. The value is cast to int? for the service call.
                    EpisodeAppointmentId = (int?)PastResponseWrapper.Item.Id.Value;
                }

            }
            // Runs even without a parameter, in which case the appointment id is null.
            await GetPatientHealthDetails();
        }

        protected async Task GetPatientHealthDetails()
        {
            try
            {
                // The flag is read at load time. When it is false, one appointment's assessment is
                // loaded; when it is true, the whole episode is loaded.
                if (!Constants.IsNavigatedFromMyHealthTab)
                {
                    // This branch fills only diagnoses, allergies, medications and diagnostic
                    // tests. Appointments, procedures and documents keep their empty defaults.
                    var patientAppointment = await _memberProfileService.GetAppointmentAssesments(UserAccount.User.EpisodeId, EpisodeAppointmentId);

                    if (patientAppointment != null && patientAppointment.Header != null)
                    {
                        if (patientAppointment.Header.StatusCode.Equals(200))
                        {
                            // Each list is replaced only when the response carries a non-empty
                            // list, so a missing or empty section keeps the earlier value instead
                            // of clearing it.
                            if (patientAppointment.PatientDiagnosisList != null && patientAppointment.PatientDiagnosisList.Count > 0)
                            {
                                PatientDiagnosisList = patientAppointment.PatientDiagnosisList;
                            }

                            if (patientAppointment.PatientAllergyList != null && patientAppointment.PatientAllergyList.Count > 0)
                            {
                                PatientAllergyList = patientAppointment.PatientAllergyList;
                            }

                            if (patientAppointment.PatientMedications != null && patientAppointment.PatientMedications.Count > 0)
                            {
                                PatientMedicationsList = patientAppointment.PatientMedications;
                            }


                            if (patientAppointment.PatientDiagnosticsTests != null && patientAppointment.PatientDiagnosticsTests.Count > 0)
                            {
                                PatientDiagnosticsTestList = patientAppointment.PatientDiagnosticsTests;
                            }
                        }
                    }
                }
                else
                {
                    // The episode call takes the episode id converted to a 64-bit value, whereas
                    // the appointment call above receives EpisodeId unconverted.
                    var patientMyHealthLabList = await _memberProfileService.GetPatientHealthDetails(Convert.ToInt64(UserAccount.User.EpisodeId));

                    if (patientMyHealthLabList != null && patientMyHealthLabList.Header != null)
                    {

                        if (patientMyHealthLabList.Header.StatusCode.Equals(200))
                        {
                            // The same non-empty rule applies to each of the seven sections below.
                            if (patientMyHealthLabList.AppointmentList != null && patientMyHealthLabList.AppointmentList.Count > 0)
                            {
                                AppointmentList = patientMyHealthLabList.AppointmentList;
                            }

                            if (patientMyHealthLabList.PatientDiagnosisList != null && patientMyHealthLabList.PatientDiagnosisList.Count > 0)
                            {
                                PatientDiagnosisList = patientMyHealthLabList.PatientDiagnosisList;
                            }

                            if (patientMyHealthLabList.PatientAllergyList != null && patientMyHealthLabList.PatientAllergyList.Count > 0)
                            {
                                PatientAllergyList = patientMyHealthLabList.PatientAllergyList;
                            }

                            if (patientMyHealthLabList.PatientMedications != null && patientMyHealthLabList.PatientMedications.Count > 0)
                            {
                                PatientMedicationsList = patientMyHealthLabList.PatientMedications;
                            }

                            if (patientMyHealthLabList.PatientProcedures != null && patientMyHealthLabList.PatientProcedures.Count > 0)
                            {
                                PatientProceduresList = patientMyHealthLabList.PatientProcedures;
                            }

                            if (patientMyHealthLabList.PatientDiagnosticsTests != null && patientMyHealthLabList.PatientDiagnosticsTests.Count > 0)
                            {
                                PatientDiagnosticsTestList = patientMyHealthLabList.PatientDiagnosticsTests;
                            }

                            if (patientMyHealthLabList.EpisodeDocuments != null && patientMyHealthLabList.EpisodeDocuments.Count > 0)
                            {
                                EpisodeDocumentsList = patientMyHealthLabList.EpisodeDocuments;
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Service or conversion failures are reported here and not rethrown. Lists
                // assigned before the failure keep their new values, and the rest keep their old
                // ones.
                PostException(ex);

            }
        }

        public PastResponseWrapper PastResponseWrapper
        {
            get { return _pastResponseWrapper; }
            set { SetProperty(ref _pastResponseWrapper, value); }
        }

        public List<EpisodeAppointmentRequest> AppointmentList
        {
            get { return _appointmentList; }
            set { SetProperty(ref _appointmentList, value); }
        }

        public List<EpisodeTreatmentCurrentDiagnosis> PatientDiagnosisList
        {
            get { return _patientDiagnosisList; }
            set { SetProperty(ref _patientDiagnosisList, value); }
        }

        public List<EpisodeAssessmentAllergy> PatientAllergyList
        {
            get { return _patientAllergyList; }
            set { SetProperty(ref _patientAllergyList, value); }
        }

        public List<EpisodeMedication> PatientMedicationsList
        {
            get { return _patientMedicationsList; }
            set { SetProperty(ref _patientMedicationsList, value); }
        }

        public List<EpisodeSurgeryDetails> PatientProceduresList
        {
            get { return _patientProceduresList; }
            set { SetProperty(ref _patientProceduresList, value); }
        }

        public List<EpisodeDiagnosticTest> PatientDiagnosticsTestList
        {
            get { return _patientDiagnosticsTestList; }
            set { SetProperty(ref _patientDiagnosticsTestList, value); }
        }

        public List<EpisodeDocument> EpisodeDocumentsList
        {
            get { return _episodeDocumentsList; }
            set { SetProperty(ref _episodeDocumentsList, value); }
        }

        /// <summary>
        /// Forwards the file name unchanged. There is no try/catch, so service exceptions reach the
        /// caller.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientDiagnosticTestDocumentFile(string PhysicalFileName)
        {
            return await _memberProfileService.GetPatientDiagnosticTestDocumentFile(PhysicalFileName);
        }

        /// <summary>
        /// Passes only the diagnostic test id to the lab reports screen. Navigation failures are
        /// not caught here.
        /// </summary>
        public async Task NavigateToPatientLabsReportViewModel(long? episodeDiagnosticTestId)
        {
            await _mvxNavigationService.Navigate<PatientLabReportsViewModel, PatientLabReportsViewModelParams>(new PatientLabReportsViewModelParams
            {
                EpisodeDiagnosticTestId = episodeDiagnosticTestId
            });
        }

        /// <summary>
        /// Arguments are forwarded unchanged and in the same order, and exceptions reach the
        /// caller.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientAppointmentDocument(int episodeId, int patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId)
        {
            return await _memberProfileService.GetPatientAppointmentDocuments(episodeId, patientId, appointmentDate, memberId, episodeAudioTranscriptionId);
        }
    }
}
