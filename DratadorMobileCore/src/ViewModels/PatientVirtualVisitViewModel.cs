/*
 * Shows the header lines for one scheduled visit and starts a video chat for it. Prepare receives
 * the DictationViewModelParams, keeps them for Parameters and turns the schedule and patient
 * fields into four bound display strings. NavigateToVideoChat then picks the other party of that
 * schedule and asks the ChatHubClient taken from ChatHubClient.Instance to start a video chat with
 * that party.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using System.Linq;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Utility;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientVirtualVisitViewModel : BaseViewModelT<DictationViewModelParams>, IPatientVirtualVisitViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IDictationService _dictationService;
        private readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        private readonly IDictationRepository _dictationRepository;
        private DictationViewModelParams _viewModelParams;
        protected readonly IScheduleService _scheduleService;
        protected readonly ISuperbillService _superbillService;
        /// <summary>
        /// The hub client comes from ChatHubClient.Instance, not from the constructor like the
        /// other services.
        /// </summary>
        private ChatHubClient _chatHub = ChatHubClient.Instance;
        private const string _dictationStatusInProgress = "In Progress";
        private const string _dictationStatusCompleted = "Dictation Completed";
        private string dictationfileName;

        public PatientVirtualVisitViewModel(IMvxMessenger messenger, IDictationService dictationService, IConnectionService connectionService
                                    , IMvxNavigationService mvxNavigationService, IDialogService dialogService
                                    , IDictationRepository dictationRepository, IScheduleService scheduleService, ISuperbillService superbillService) : base(messenger)
        {
            _dictationService = dictationService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _dictationRepository = dictationRepository;
            _scheduleService = scheduleService;
            _superbillService = superbillService;
        }

        public DictationViewModelParams Parameters => _viewModelParams;

        /// <summary>
        /// The parameter must have a non-null Schedule and Schedule.Patient, because all four
        /// display lines read them directly. Parameters returns this same object after Prepare has
        /// run.
        /// </summary>
        public override void Prepare(DictationViewModelParams parameter)
        {
            base.Prepare(parameter);
            _viewModelParams = parameter;
            DisplayLine1 = $"{Parameters.Schedule.Patient.DisplayName} ({Parameters.Schedule.Patient.Sex} - {Parameters.Schedule.Patient.DOB})";
            // The date part is empty when AppointmentStartDate is null or empty. Otherwise the
            // string is parsed with Convert.ToDateTime and reformatted as MM/dd/yyyy, so an
            // unparsable value throws here. The line reads "LynxId - date" and keeps the trailing
            // " - " when there is no date.
            DisplayLine2 = $"{Parameters.Schedule.LynxId} - {(string.IsNullOrEmpty(Parameters.Schedule.AppointmentStartDate) ? string.Empty : Convert.ToDateTime(parameter.Schedule.AppointmentStartDate).ToString("MM/dd/yyyy"))}";
            DisplayLine3 = $"{Parameters.Schedule.AppointmentType} - {Parameters.Schedule.AppointmentStatus}";
            DisplayLine4 = $"{Parameters.Schedule.DictationStatus}";
        }

        #region private
        private string _displayline1;
        private string _displayline2;
        private string _displayline3;
        private string _displayline4;
        #endregion
        #region properties
        public string DisplayLine1
        {
            get => _displayline1;
            set => SetProperty(ref _displayline1, value);
        }
        public string DisplayLine2
        {
            get => _displayline2;
            set => SetProperty(ref _displayline2, value);
        }
        public string DisplayLine3
        {
            get => _displayline3;
            set => SetProperty(ref _displayline3, value);
        }
        public string DisplayLine4
        {
            get => _displayline4;
            set => SetProperty(ref _displayline4, value);
        }
        #endregion

        /// <summary>
        /// The video chat flag in Constants is reset to false before the call starts. If the
        /// current user has any role with RoleId 5, the chat targets the schedule's ProviderId;
        /// otherwise it targets the patient's MemberId. Either id is converted to a string and
        /// passed with false as the second argument.
        /// </summary>
        public async Task NavigateToVideoChat()
        {
            Constants.IsVideoChatActive = false;
            if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(5)).ToList().Count() > 0)
            {
                await _chatHub.StartVideoChat(_viewModelParams.Schedule.ProviderId.ToString(), false);
            }
            else
            {
                await _chatHub.StartVideoChat(_viewModelParams.Schedule.Patient.MemberId.ToString(), false);
            }
        }
    }
}
