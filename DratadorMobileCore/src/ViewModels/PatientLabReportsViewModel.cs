/*
 * Shows the lab report documents for one diagnostic test and fetches a single document file on
 * request. Prepare receives the parameters object during navigation and stores it. Initialize,
 * which the MvvmCross lifecycle runs after Prepare, reads EpisodeDiagnosticTestId from those
 * parameters to request the list. Each file is then loaded on demand by its physical file name.
 */
using System;
using System.Collections.Generic;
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
    public class PatientLabReportsViewModel : BaseViewModelT<PatientLabReportsViewModelParams>, IPatientLabReportsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMemberProfileService _memberProfileService;
        /// <summary>
        /// Set in Prepare; GetPatientLabReportsList reads EpisodeDiagnosticTestId from it.
        /// </summary>
        PatientLabReportsViewModelParams _viewModelParams;
        /// <summary>
        /// Starts as an empty list, so bindings see no items rather than null before the fetch
        /// completes.
        /// </summary>
        private List<EpisodeDocument> _patientLabReportsList = new List<EpisodeDocument>();

        public PatientLabReportsViewModel(IMvxMessenger messenger, IDialogService dialogService,
            IMvxNavigationService mvxNavigationService, IMemberProfileService memberProfileService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _memberProfileService = memberProfileService;
        }


        public override void Prepare(PatientLabReportsViewModelParams parameter)
        {
            base.Prepare();
            _viewModelParams = parameter;
        }


        public override async Task Initialize()
        {
            await base.Initialize();
            await GetPatientLabReportsList();

        }

        /// <summary>
        /// The list is replaced only when the status is 200 and the response holds at least one
        /// document. A null or empty document list keeps the current list, which is empty at first.
        /// Failures go to PostException and are not rethrown.
        /// </summary>
        protected async Task GetPatientLabReportsList()
        {
            try
            {
                var responseResult = await _memberProfileService.GetPatientLabReportList(Convert.ToInt64(_viewModelParams.EpisodeDiagnosticTestId));
                if (responseResult != null && responseResult.Header != null)
                {
                    if (responseResult.Header.StatusCode.Equals(200) && responseResult.EpisodeDocuments != null && responseResult.EpisodeDocuments.Count > 0)
                    {
                        PatientLabReportsList = responseResult.EpisodeDocuments;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }

        }

        public List<EpisodeDocument> PatientLabReportsList { get => _patientLabReportsList; set => SetProperty(ref _patientLabReportsList, value); }

        /// <summary>
        /// Passes the file name straight to the service and returns the result unchanged; no status
        /// check is applied here.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientDiagnosticTestDocumentFile(string PhysicalFileName)
        {
            return await _memberProfileService.GetPatientDiagnosticTestDocumentFile(PhysicalFileName);
        }

    }
}
