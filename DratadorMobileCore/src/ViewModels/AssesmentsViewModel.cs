/*
 * Handles the taps on the assessments screen that open dictation or super-billing. A plain
 * dictation tap and the billing tap navigate without parameters. A tap on a schedule entry opens
 * dictation for that entry only when it allows dictation, and shows an alert otherwise. None of
 * the navigation or alert tasks are awaited, so each method returns before the action ends.
 */
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Services;

namespace Dratador.Mobile.Core.ViewModels
{
    public class AssesmentsViewModel : BaseViewModel, IAssesmentsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        public AssesmentsViewModel(
            IMvxMessenger messenger,
            IMvxNavigationService mvxNavigationService,
            IDialogService dialogService
            ) : base(messenger)
        {
            
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        public void DictationClick()
        {
            _mvxNavigationService.Navigate<DictationViewModel>();


        }

        public void DictationRecordClick(Dratador.Mobile.Core.Model.Schedule item)
        {
            // CanDictate is the only gate. The parameters carry the schedule entry and a null
            // ScheduleViewModel.
            if (item.CanDictate)
            {
                _mvxNavigationService.Navigate<DictationViewModel, DictationViewModelParams>(new DictationViewModelParams { Schedule = item, ScheduleViewModel = null });
            }
            else
            {
                _dialogService.ShowAlertAsync("Appointment is not yet completed for dictation.", "Alert", "OK");
            }
        }

        public void SuperBillingClick()
        {
            _mvxNavigationService.Navigate<SuperBillViewModel>();
        }

    }
}
