/*
 * Loads the current patient's insurance payers when the view model initializes, exposes them as a
 * bindable list, and offers navigation to the insurance detail screen. Initialize runs the base
 * initialization first and then makes a single service call keyed by UserAccount.PatientId, so the
 * list is filled once per initialization.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Model;



namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientInsuranceInfoViewModel : BaseViewModel, IPatientInsuranceInfoViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IMemberProfileService _memberProfileService;
        protected readonly IPatientProfileService _patientProfileService;
        /// <summary>
        /// Null until a successful fetch, and it stays null if the call throws or returns a status
        /// other than 200.
        /// </summary>
        private List<PatientPayer> _patientInsuranceInfo;


        public PatientInsuranceInfoViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IMemberProfileService memberProfileService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _memberProfileService = memberProfileService;
            _patientProfileService = patientProfileService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetPatientInsuranceDetails();
        }

        /// <summary>
        /// Only a non-null response whose header reports status 200 replaces the list; any other
        /// outcome leaves the previous value. Exceptions go to PostException and are not rethrown,
        /// so Initialize completes even when the call fails.
        /// </summary>
        protected async Task GetPatientInsuranceDetails()
        {
            try
            {
                var responseResult = await _memberProfileService.GetPatientInsuranceDetails(Convert.ToInt64(UserAccount.PatientId));
                if (responseResult != null && responseResult.Header != null)
                {
                    if (responseResult.Header.StatusCode.Equals(200))
                    {
                        PatientInsuranceInfo = responseResult.PatientPayerList;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }

        /// <summary>
        /// Opens the detail screen with no parameter, so that screen does not receive a selected
        /// payer from here.
        /// </summary>
        public async Task NavigateToPatientInsuranceDetailViewModel()
        {
            await _mvxNavigationService.Navigate<PatientInsuranceDetailViewModel>();
        }

        /// <summary>
        /// SetProperty raises change notification, so bound views refresh once the fetch assigns
        /// the list.
        /// </summary>
        public List<PatientPayer> PatientInsuranceInfo { get { return _patientInsuranceInfo; } set { SetProperty(ref _patientInsuranceInfo, value); } }
    }
}
