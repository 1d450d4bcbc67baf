/*
 * Holds the name, e-mail and phone number of the account settings screen as bindable properties,
 * and can open that same screen through the navigation service. Each property setter goes through
 * SetProperty, which raises change notification only when the new value differs from the stored
 * one.
 */
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model.App;
using System.Collections.ObjectModel;

namespace Dratador.Mobile.Core.ViewModels
{
    public class AccountSettingsViewModel : BaseViewModel, IAccountSettingsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;

        private string _name;
        private string _email;
        private string _phoneNumber;

        public ObservableCollection<MenuItem> MenuItems { get; }

        public AccountSettingsViewModel(
                IMvxMessenger messenger,
                IDialogService dialogService,
                IMvxNavigationService mvxNavigationService
            ) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            MenuItems = new ObservableCollection<MenuItem>();
        }

        public async override System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
        }

        /// <summary>
        /// Navigate is started but not awaited, so the catch sees only exceptions thrown before the
        /// call returns; a fault inside the returned task does not reach it.
        /// </summary>
        public void OnSelectAccountSettingsNavigation()
        {
            try
            {
                _mvxNavigationService.Navigate<AccountSettingsViewModel>();
            }
            catch (System.Exception ex)
            {
                string strMessage = ex.Message;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value, nameof(Name));
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                SetProperty(ref _email, value, nameof(Email));
            }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                SetProperty(ref _phoneNumber, value, nameof(PhoneNumber));
            }
        }

    }
}
