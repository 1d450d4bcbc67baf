/*
 * Fills a provider dashboard with today's counts of appointments, dictations, claims and
 * assessments, then offers commands that open filtered schedule or claim lists. Prepare sets
 * IsReloadView. Initialize fetches one provider summary for the signed-in member and today's date
 * and copies its counts into bindable properties. Each command is built on first read and cached
 * in its field. Each one navigates to ScheduleViewModel or BillingClaimViewModel with a parameter
 * object that carries the filter.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class DashboardViewModel : BaseViewModel, IDashboardViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMainService _mainService;

        private IMvxCommand _todaysAppointmentCommand;
        private IMvxCommand _pendingDictationsCommand;
        private IMvxCommand _pendingDictationApprovalCommand;
        private IMvxCommand _pendingClaimsApprovalCommand;
        private IMvxCommand _pendingClaimsCommand;

        private int _todaysAppointmentCount;
        private int _pendingDictationCount;
        private int _pendingDictationApprovalCount;
        private int _claimsWaitingForApprovalCount;
        private int _claimsPendingCount;
        private int _assessmentsPendingCount;
        /// <summary>
        /// A public field that also backs IsReloadView; writing the field directly skips the change
        /// notice that the property raises.
        /// </summary>
        public bool _isReloadView = false;

        public DashboardViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IMasterDataService masterDataService, IMainService mainService)
               : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _mainService = mainService;
        }

        /// <summary>
        /// Sets the flag before Initialize runs, so a bound view sees IsReloadView as true when it
        /// first loads.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();
            IsReloadView = true;
        }

        public override async Task Initialize()
        {
            await base.InitializeAsync();

            // The member id is converted to a long, and the date is sent as a four-digit year,
            // two-digit month and two-digit day joined by hyphens, in local time.
            ProviderSummary model = await _mainService.GetProviderSummary(Convert.ToInt64(UserAccount.MemberId), DateTime.Now.ToString("yyyy-MM-dd"));
            // A null summary leaves every count at its earlier value, which is zero for a new
            // instance.
            if (model != null)
            {
                TodaysAppointmentCount = model.TodaysAppointmentCount;
                PendingDictationCount = model.PendingDictationCount;
                PendingDictationApprovalCount = model.PendingDictationApprovalCount;
                ClaimsWaitingForApprovalCount = model.ClaimsWaitingForApprovalCount;
                ClaimsPendingCount = model.ClaimsPendingCount;
                AssessmentsPendingCount = model.AssessmentsPendingCount;
            }           

        }
        public override void ViewAppearing()
        {
            base.ViewAppearing();
        }
        /// <summary>
        /// The ?? assignment builds the command on the first read and returns the same instance
        /// after that. The date range is fixed when the command runs, not when it is built.
        /// </summary>
        public virtual IMvxCommand TodaysAppointmentCommand => _todaysAppointmentCommand = _todaysAppointmentCommand ?? new MvxCommand(async () =>
        {
                // FromDate and ToDate each call DateTime.Now on their own, so they can differ by a
                // tiny amount. Both fall on today.
                await _mvxNavigationService.Navigate<ScheduleViewModel, ScheduleViewModelParams>(new ScheduleViewModelParams()
                {
                    FromDate = DateTime.Now, ToDate = DateTime.Now                    
                });            
        });

        /// <summary>
        /// Leaves both dates null and filters by the Pending dictation status instead. The status
        /// enum value becomes an integer and then a string, because the parameter holds text.
        /// </summary>
        public virtual IMvxCommand PendingDictationsCommand => _pendingDictationsCommand = _pendingDictationsCommand ?? new MvxCommand(async () =>
        {
            await _mvxNavigationService.Navigate<ScheduleViewModel, ScheduleViewModelParams>(new ScheduleViewModelParams()
            {
               FromDate =null, ToDate = null, DictationStatusId= Convert.ToInt32(Utility.Enumeration.DictationStatus.Pending).ToString()
            });
        });

        /// <summary>
        /// Same as the pending dictation command, but with the Pending_Approval status.
        /// </summary>
        public virtual IMvxCommand PendingDictationApprovalCommand => _pendingDictationApprovalCommand = _pendingDictationApprovalCommand ?? new MvxCommand(async () =>
        {
            await _mvxNavigationService.Navigate<ScheduleViewModel, ScheduleViewModelParams>(new ScheduleViewModelParams()
            {
                FromDate = null, ToDate = null, DictationStatusId = Convert.ToInt32(Utility.Enumeration.DictationStatus.Pending_Approval).ToString()
            });
        });

        public virtual IMvxCommand PendingClaimsApprovalCommand
        {
            get
            {
                // This local is captured by the lambda only when the command is first built,
                // because later reads return the cached command.
                string claimStatusIds = "122";
                return _pendingClaimsApprovalCommand = _pendingClaimsApprovalCommand ?? new MvxCommand(async () =>
          {
              await _mvxNavigationService.Navigate<BillingClaimViewModel, BillingClaimViewModelParams>(new BillingClaimViewModelParams()
              {
                  FromDate = null, ToDate = null, ClaimStatusId = claimStatusIds
              });
          });
            }
        }

        /// <summary>
        /// Sends the claim status "2" with no date range; this and the approval command differ only
        /// in the status text.
        /// </summary>
        public virtual IMvxCommand PendingClaimsCommand => _pendingClaimsCommand = _pendingClaimsCommand ?? new MvxCommand(async () =>
        {
            await _mvxNavigationService.Navigate<BillingClaimViewModel, BillingClaimViewModelParams>(new BillingClaimViewModelParams()
            {
                FromDate = null, ToDate = null, ClaimStatusId ="2"
            });
        });

        /// <summary>
        /// The setters run through SetProperty so the dashboard tiles refresh when Initialize
        /// assigns the summary values.
        /// </summary>
        public int TodaysAppointmentCount { get { return _todaysAppointmentCount; } set { SetProperty(ref _todaysAppointmentCount, value); } }
        public int PendingDictationCount { get { return _pendingDictationCount; } set { SetProperty(ref _pendingDictationCount, value); } }
        public int PendingDictationApprovalCount { get { return _pendingDictationApprovalCount; } set { SetProperty(ref _pendingDictationApprovalCount, value); } }
        public int ClaimsWaitingForApprovalCount { get { return _claimsWaitingForApprovalCount; } set { SetProperty(ref _claimsWaitingForApprovalCount, value); } }
        public int ClaimsPendingCount { get { return _claimsPendingCount; } set { SetProperty(ref _claimsPendingCount, value); } }
        public int AssessmentsPendingCount { get { return _assessmentsPendingCount; } set { SetProperty(ref _assessmentsPendingCount, value); } }
        public bool IsReloadView { get { return _isReloadView; } set { SetProperty(ref _isReloadView, value); } }
    }
}
