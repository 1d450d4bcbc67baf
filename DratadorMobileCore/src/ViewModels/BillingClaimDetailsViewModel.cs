/*
 * Shows the details of one billing claim passed in through BillingClaimDetailsViewModelParams.
 * Prepare stores the parameters and builds four header lines from the claim summary and its
 * dictation ids. Initialize then asks IBillingClaimService for the claim's details, takes the
 * diagnosis codes from the first claim row, and lists every CPT charge with a running total.
 * GetTranscriptionFile passes a request straight to IScheduleService for the view to use.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class BillingClaimDetailsViewModel : BaseViewModelT<BillingClaimDetailsViewModelParams>, IBillingClaimDetailsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IBillingClaimService _billingClaimService;

        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private readonly IScheduleService _scheduleService;

        /// <summary>
        /// Exposed through Parameters. It must be assigned before Parameters is read, which Prepare
        /// does first.
        /// </summary>
        private BillingClaimDetailsViewModelParams _viewModelParams;

        private string _displayline1;
        private string _displayline2;
        private string _displayline3;
        private string _displayline4;

        private string _dxCodes;
        private string _cptCharges;
        private string _cptChargeTotal;

        private int? _dictationId;
        private int? _dictationTypeId;

        public BillingClaimDetailsViewModel(
                IMvxMessenger messenger, 
                IBillingClaimService billingClaimService,
                IConnectionService connectionService,
                IMvxNavigationService mvxNavigationService,
                IDialogService dialogService,
                IScheduleService scheduleService
            ) : base(messenger)
        {
            _billingClaimService = billingClaimService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _scheduleService = scheduleService;
        }

        /// <summary>
        /// Start is async void, so exceptions are not seen by the caller; ReloadDataAsync reports
        /// them through PostException.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        public override void Prepare(BillingClaimDetailsViewModelParams parameter)
        {
            base.Prepare(parameter);
            _viewModelParams = parameter;

            // DateTime.MinValue marks a date of service that could not be parsed. TryParse also
            // sets this value on failure, and the code below shows "NA" for it.
            DateTime dtDOS = DateTime.MinValue;
            DateTime.TryParse(Parameters.BillingClaim.DOS, out dtDOS);
            // Gender and date of birth each show "NA" when empty, so a claim with neither gives
            // "Name (NA - NA)". The parameter and Parameters point to the same object here.
            DisplayLine1 = string.Format("{0} ({1} - {2})", Parameters.BillingClaim.PatientName, (string.IsNullOrEmpty(parameter.BillingClaim.PatientGender) ? "NA" : parameter.BillingClaim.PatientGender)
                , (string.IsNullOrEmpty(Parameters.BillingClaim.PatientDob) ? "NA" : Parameters.BillingClaim.PatientDob));
            DisplayLine2 = string.Format("{0}", Parameters.BillingClaim.CaseType);
            // The date of service is parsed with the current culture and shown as month/day/year.
            DisplayLine3 = string.Format("{0} - {1}", Parameters.BillingClaim.AppointmentType, (dtDOS.Equals(DateTime.MinValue) ? "NA" : dtDOS.ToString("MM/dd/yyyy")));
            DisplayLine4 = string.Format("{0}, {1}", Parameters.BillingClaim.ProviderName, Parameters.BillingClaim.ClaimStatus);
            DictationId = _viewModelParams.BillingClaim.DictationId;
            DictationTypeId = _viewModelParams.BillingClaim.DictationTypeId;
        }

        /// <summary>
        /// MvvmCross runs Prepare before Initialize, so the claim id used by GetClaimDetails is
        /// already set.
        /// </summary>
        public async override System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
            await GetClaimDetails();
        }

        protected async Task GetClaimDetails()
        {
            // The claim id is converted to long for the service call. A null response leaves every
            // detail property unset.
            var billingClaimDetailsResponse = await _billingClaimService.GetBillingClaimDetails(Convert.ToInt64(_viewModelParams.BillingClaim.ClaimId));
            if (billingClaimDetailsResponse != null)
            {
                if (billingClaimDetailsResponse.BillingClaimToList != null && billingClaimDetailsResponse.BillingClaimToList.Count > 0)
                {
                    // Only the first claim row supplies the diagnosis codes.
                    DxCodes = billingClaimDetailsResponse.BillingClaimToList.FirstOrDefault().DxCodes;
                }
                // An empty charge list still sets CptCharges to an empty string and the total to
                // "Total - $0".
                if (billingClaimDetailsResponse.BillingChargesToList != null)
                {
                    StringBuilder sbCharges = new StringBuilder();
                    decimal totalCost = 0;
                    foreach (var charge in billingClaimDetailsResponse.BillingChargesToList)
                    {
                        // Each charge adds a line such as "99213 - $75.00". An empty fee still
                        // adds a line, with nothing after the dollar sign.
                        sbCharges.Append(string.Format("{0} - ${1}{2}", charge.CptCode, charge.ProcedureFee, Environment.NewLine));
                        if (!string.IsNullOrEmpty(charge.ProcedureFee))
                        {
                            // Fees are parsed with the invariant culture, so "40.50" reads the
                            // same whatever the device locale. A fee that is not a number throws,
                            // and the exception leaves GetClaimDetails and Initialize.
                            totalCost += Convert.ToDecimal(charge.ProcedureFee, CultureInfo.InvariantCulture);
                        }
                    }
                    CptCharges = sbCharges.ToString();
                    // The total is rounded to cents without trailing zeros, e.g. 75.00 plus 40.50
                    // shows "Total - $115.5".
                    CptChargeTotal = string.Format("Total - ${0}", totalCost.ToString("0.##", CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Passes the three ids straight to IScheduleService and returns its result unchanged.
        /// </summary>
        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId, int TranscriptionId, int DictationTypeId)
        {
            return await _scheduleService.GetTranscriptionFile(AppointmentId, TranscriptionId, DictationTypeId);
        }

        public string DisplayLine1
        {
            get { return _displayline1; }
            set
            {
                SetProperty(ref _displayline1, value, nameof(DisplayLine1));
            }
        }

        public string DisplayLine2
        {
            get { return _displayline2; }
            set
            {
                SetProperty(ref _displayline2, value, nameof(DisplayLine2));
            }
        }

        public string DisplayLine3
        {
            get { return _displayline3; }
            set
            {
                SetProperty(ref _displayline3, value, nameof(DisplayLine3));
            }
        }

        public string DisplayLine4
        {
            get { return _displayline4; }
            set
            {
                SetProperty(ref _displayline4, value, nameof(DisplayLine4));
            }
        }

        public string DxCodes
        {
            get { return _dxCodes; }
            set
            {
                SetProperty(ref _dxCodes, value, nameof(DxCodes));
            }
        }

        public string CptCharges
        {
            get { return _cptCharges; }
            set
            {
                SetProperty(ref _cptCharges, value, nameof(CptCharges));
            }
        }

        public string CptChargeTotal
        {
            get { return _cptChargeTotal; }
            set
            {
                SetProperty(ref _cptChargeTotal, value, nameof(CptChargeTotal));
            }
        }

        public int? DictationId
        {
            get { return _dictationId; }
            set
            {
                SetProperty(ref _dictationId, value, nameof(DictationId));
            }
        }

        public int? DictationTypeId
        {
            get { return _dictationTypeId; }
            set
            {
                SetProperty(ref _dictationTypeId, value, nameof(DictationTypeId));
            }
        }

        /// <summary>
        /// Read-only. It stays null until Prepare runs.
        /// </summary>
        public BillingClaimDetailsViewModelParams Parameters
        {
            get { return _viewModelParams; }
        }

    }
}
