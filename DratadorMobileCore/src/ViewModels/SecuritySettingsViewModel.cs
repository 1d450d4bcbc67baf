/*
 * Builds the fixed security settings menu and sends a selected entry to its screen. The
 * constructor fills MenuItems with four entries, so the list is ready before Initialize runs.
 * Selection compares the entry's ViewModelType with the two screens it knows and navigates there.
 * Entries without a target type lead nowhere.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class SecuritySettingsViewModel : BaseViewModel, ISecuritySettingsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        public ObservableCollection<MenuItem> MenuItems { get; }

        public SecuritySettingsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            MenuItems = new ObservableCollection<MenuItem>();
            SecuritySettingsMenuItems();

        }
        /// <summary>
        /// Because the property is expression-bodied, each read creates a new command wrapping
        /// OnSettingsMenuEntrySelect.
        /// </summary>
        public MvxCommand<MenuItem> SettingMenuItemSelectCommand => new MvxCommand<MenuItem>(OnSettingsMenuEntrySelect);
        public override System.Threading.Tasks.Task Initialize()
        {
            return base.Initialize();
        }

        private void SecuritySettingsMenuItems()
        {
            // Clearing first means the list holds exactly these four items, even if the method
            // runs again.
            MenuItems.Clear();
            // A null ViewModelType marks an entry with no screen to open, and Phone below is the
            // same.
            MenuItems.Add(new MenuItem
            {
                Title = "Fingerprint Log In",
                ViewModelType = null,
                SecuritySettingsMenuOption = SecuritySettingsMenuOption.FingerprintLogIn,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem
            {
                Title = "Password",
                ViewModelType = typeof(CurrentPasswordViewModel),
                SecuritySettingsMenuOption = SecuritySettingsMenuOption.Password,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem
            {
                Title = "Reset Pin",
                ViewModelType = typeof(UpdatePinViewModel),
                SecuritySettingsMenuOption = SecuritySettingsMenuOption.ChangePin,
                IsSelected = false
            });

            MenuItems.Add(new MenuItem
            {
                Title = "Phone",
                ViewModelType = null,
                SecuritySettingsMenuOption = SecuritySettingsMenuOption.Phone,
                IsSelected = false
            });
        }

        public void OnSettingsMenuEntrySelect(Model.App.MenuItem item)
        {
            try
            {
                // For Fingerprint Log In and Phone, ViewModelType is null, so this Equals call
                // throws and the catch ends the method without navigating.
                if (item.ViewModelType.Equals(typeof(CurrentPasswordViewModel)))
                {
                    // The task returned by Navigate isn't awaited, so the method returns before
                    // the new screen is shown.
                    _mvxNavigationService.Navigate<CurrentPasswordViewModel>();
                }
                if (item.ViewModelType.Equals(typeof(UpdatePinViewModel)))
                {
                    _mvxNavigationService.Navigate<UpdatePinViewModel>();
                }
            }
            catch (Exception ex)
            {
                var mssg = ex.Message;
            }
        }
    }
}
