/*
 * Backs a current-password screen whose only action goes to account settings. MenuItems starts
 * empty and nothing in this class adds to it. The dialog service is stored but not called here.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System;

using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.ViewModels
{
    public class CurrentPasswordViewModel : BaseViewModel, ICurrentPasswordViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;


        public CurrentPasswordViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService)
          : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;

            MenuItems = new ObservableCollection<MenuItem>();
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }
        /// <summary>
        /// The navigation task is not awaited, so the method returns at once. The catch sees only
        /// exceptions thrown before Navigate hands back its task.
        /// </summary>
        public void OnSelectAccountSettingsNavigation()
        {
            try
            {
                _mvxNavigationService.Navigate<AccountSettingsViewModel>();
            }
            catch (Exception ex)
            {
                // The message is kept in a local and otherwise ignored.
                var message = ex.Message;
            }

        }
        public ObservableCollection<MenuItem> MenuItems { get; }
    }
}
