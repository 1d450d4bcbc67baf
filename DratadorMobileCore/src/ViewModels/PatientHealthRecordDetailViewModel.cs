/*
 * Lists an episode's documents of one type and fetches a document file on request. Prepare stores
 * the parameter, and Initialize requests the records for the user's episode and the parameter's
 * DocumentTypeId, skipping the request entirely when no parameter was passed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;

using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientHealthRecordDetailViewModel : BaseViewModelT<PatientHealthRecordsViewModelParams>, IPatientHealthRecordDetailViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly Contracts.Services.IDialogService _dialogService;
        protected readonly IPatientProfileService _patientProfileService;
        public PatientHealthRecordsViewModelParams _viewModelParams;
        /// <summary>
        /// Starts empty and is replaced only by a non-empty result, so this class's own assignments
        /// never make it null.
        /// </summary>
        private List<EpisodeDocument> _patientHealthRecordList = new List<EpisodeDocument>();
        protected readonly IMemberProfileService _memberProfileService;

        public List<EpisodeDocument> PatientHealthRecordList
        {
            get { return _patientHealthRecordList; }
            set { SetProperty(ref _patientHealthRecordList, value); }
        }

        public PatientHealthRecordDetailViewModel(IMvxMessenger messenger,
           Contracts.Services.IDialogService dialogService,
           IMvxNavigationService mvxNavigationService, IPatientProfileService patientProfileService, IMemberProfileService memberProfileService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _patientProfileService = patientProfileService;
            _memberProfileService = memberProfileService;
        }

        public override void Prepare(PatientHealthRecordsViewModelParams parameter)
        {
            base.Prepare();
            _viewModelParams = parameter;

        }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (_viewModelParams != null)
            {

                // This call is not wrapped in try/catch, so a failed request or a failed
                // conversion of EpisodeId surfaces to whatever awaits Initialize.
                var patientHealthRecords = await _patientProfileService.GetPatientHealthRecords(Convert.ToInt64(UserAccount.User.EpisodeId), _viewModelParams.DocumentTypeId);
                if (patientHealthRecords != null && patientHealthRecords.Header != null)
                {
                    // A non-200 status or an empty document list leaves PatientHealthRecordList as
                    // it was, which is empty on the first load.
                    if (patientHealthRecords.Header.StatusCode.Equals(200) && patientHealthRecords.EpisodeDocuments != null && patientHealthRecords.EpisodeDocuments.Count > 0)
                    {
                        PatientHealthRecordList = patientHealthRecords.EpisodeDocuments;
                    }
                }
            }

        }
        /// <summary>
        /// Forwards the file name unchanged, and exceptions from the service reach the caller.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientDiagnosticTestDocumentFile(string PhysicalFileName)
        {
            return await _memberProfileService.GetPatientDiagnosticTestDocumentFile(PhysicalFileName);
        }
    }
}
