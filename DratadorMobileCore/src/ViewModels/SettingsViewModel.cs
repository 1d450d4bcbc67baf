/*
 * Builds the general settings menu and handles its selections and log out. The menu is filled once
 * in the constructor. It includes a My Profile entry only when Constants.IsPatientLogin is set at
 * that moment, followed by password, PIN and menu configuration entries. Selecting an entry
 * navigates to the view model named by its ViewModelType. Logging out may delete stored
 * credentials, flags the device token as changed and opens the login screen.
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
    public class SettingsViewModel : BaseViewModel, ISettingsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;

        public SettingsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            MenuItems = new ObservableCollection<MenuItem>();
            CreateSettingsMenuItems();
        }
        /// <summary>
        /// Each read returns a new command, since the property is expression-bodied.
        /// </summary>
        public MvxCommand<MenuItem> SettingMenuItemSelectCommand => new MvxCommand<MenuItem>(OnSettingsMenuEntrySelect);

        public ObservableCollection<MenuItem> MenuItems { get; }

        public override System.Threading.Tasks.Task Initialize()
        {
            return base.Initialize();
        }
        private void CreateSettingsMenuItems()
        {
            MenuItems.Clear();
            // The flag is checked only here, so a later change of login type doesn't add or remove
            // My Profile until a new instance is built.
            if (Constants.IsPatientLogin)
            {
                MenuItems.Add(new MenuItem
                {
                    Title = "My Profile",
                    ViewModelType = typeof(PatientDemographicsViewModel),
                    SettingsMenuOption = SettingsMenuOption.UpdateProfile,
                    IsSelected = false
                });
            }
            MenuItems.Add(new MenuItem
            {
                Title = "Change Password",
                ViewModelType = typeof(UpdatePasswordViewModel),
                SettingsMenuOption = SettingsMenuOption.PasswordReset,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem
            {
                Title = "Change Pin",
                ViewModelType = typeof(UpdatePinViewModel),
                SettingsMenuOption = SettingsMenuOption.PinReset,
                IsSelected = false
            });

            MenuItems.Add(new MenuItem
            {
                Title = "Menu Configuration",
                ViewModelType = typeof(TabMenuViewModel),
                SettingsMenuOption = SettingsMenuOption.MenuConfiguration,
                IsSelected = false
            });

        }

        public void OnSettingsMenuEntrySelect(Model.App.MenuItem item)
        {
            // Each match returns at once, so at most one navigation happens per selection, and a
            // type not listed here does nothing.
            if (item.ViewModelType.Equals(typeof(PatientDemographicsViewModel)))
            {
                _mvxNavigationService.Navigate<PatientDemographicsViewModel>();
                return;
            }

            if (item.ViewModelType.Equals(typeof(UpdatePasswordViewModel)))
            {
                _mvxNavigationService.Navigate<UpdatePasswordViewModel>();
                return;
            }
            if (item.ViewModelType.Equals(typeof(UpdatePinViewModel)))
            {
                _mvxNavigationService.Navigate<UpdatePinViewModel>();
                return;
            }

            if (item.ViewModelType.Equals(typeof(TabMenuViewModel)))
            {
                _mvxNavigationService.Navigate<TabMenuViewModel>();
                return;
            }
        }
        public bool IsLogOutSelected { get; set; }

        public void LogoutMenuCliked()
        {
            // Credentials are deleted only when both an account and a user are present and
            // UserName is null or empty; otherwise they are kept.
            if (UserAccount.LoginAccount != null && UserAccount.User != null && string.IsNullOrEmpty(UserAccount.UserName))
            {
                Constants.IsDeviceTokenChanged = true;
                UserAccount.DeleteCredentials();
            }
            IsLogOutSelected = true;
            // The flag is set on every log out, whether or not credentials were deleted.
            Constants.IsDeviceTokenChanged = true;
            // The navigation task is discarded, so the method returns before the login screen
            // opens and no failure from it is seen here.
            _ = _mvxNavigationService.Navigate<LoginViewModel>();
        }
    }
}
