/*
 * Builds the provider settings menu and opens the screen for the chosen entry. The constructor
 * fills MenuItems once with seven fixed entries. Each entry ties a title to a view model type and
 * a ProviderSettingsMenuOption. SettingMenuItemSelectCommand routes a selected item to
 * OnSettingsMenuEntrySelect, which picks the navigation target by comparing the item's
 * ViewModelType against the same seven types.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ProviderSettingsViewModel : BaseViewModel, IProviderSettingsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        #region Public Commands
        /// <summary>
        /// Setting Menu selected action.
        /// </summary>
        public MvxCommand<MenuItem> SettingMenuItemSelectCommand
        {
            get
            {
                // Each read creates a new command object wrapping the same handler, so every
                // binding that reads the property gets its own instance.
                return new MvxCommand<MenuItem>(OnSettingsMenuEntrySelect);
            }
        }
        #endregion
        #region Public Properties        
        public ObservableCollection<MenuItem> MenuItems { get; }       
        #endregion
        #region Constructors
        public ProviderSettingsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService; 
            // The collection must exist before CreateSettingsMenuItems runs, because that method
            // fills it in place. MenuItems has no setter, so this is the one instance for the view
            // model's lifetime.
            MenuItems = new ObservableCollection<MenuItem>();
            CreateSettingsMenuItems();
        }
        /// <summary>
        /// The menu is already built in the constructor, so Initialize adds nothing to the base
        /// work.
        /// </summary>
        public override System.Threading.Tasks.Task Initialize()
        {
            return base.Initialize();
        }
        #endregion
        #region Private Methods        
        private void CreateSettingsMenuItems()
        {
            // Clearing first makes a repeat call rebuild the seven entries rather than append
            // duplicates.
            MenuItems.Clear();
            // Entries sit in MenuItems in the order they are added, all starting unselected. Each
            // ViewModelType must also match a branch in OnSettingsMenuEntrySelect to open
            // anything.
            MenuItems.Add(new MenuItem() { Title = "Account Settings", ViewModelType = typeof(AccountSettingsViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.AccountSettings, IsSelected = false });
            MenuItems.Add(new MenuItem() { Title = "Notification Settings", ViewModelType = typeof(NotificationSettingsViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.NotificationSettings, IsSelected = false });
            MenuItems.Add(new MenuItem() { Title = "Security Settings", ViewModelType = typeof(SecuritySettingsViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.SecuritySettings, IsSelected = false });
            MenuItems.Add(new MenuItem() { Title = "Location Services", ViewModelType = typeof(LocationServicesViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.LocationServices, IsSelected = false });
            MenuItems.Add(new MenuItem() { Title = "Menu Configuration", ViewModelType = typeof(TabMenuViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.MenuConfiguration, IsSelected = false });
            MenuItems.Add(new MenuItem() { Title = "Legal", ViewModelType = typeof(LegalViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.Legal, IsSelected = false });
            MenuItems.Add(new MenuItem() { Title = "Contact Us", ViewModelType = typeof(ContactUsViewModel), ProviderSettingsMenuOption = ProviderSettingsMenuOption.ContactUs, IsSelected = false });                        
        }
        /// <summary>
        /// The item and its ViewModelType must be non-null, or the comparison throws and the catch
        /// below absorbs it. A type with no matching branch does nothing.
        /// </summary>
        public void OnSettingsMenuEntrySelect(MenuItem item)
        {
            try
            {
                // Equals compares exact types, so a subclass of a listed view model matches no
                // branch.
                if (item.ViewModelType.Equals(typeof(AccountSettingsViewModel)))
                {
                    _mvxNavigationService.Navigate<AccountSettingsViewModel>();
                }
                else if (item.ViewModelType.Equals(typeof(NotificationSettingsViewModel)))
                {
                    _mvxNavigationService.Navigate<NotificationSettingsViewModel>();
                }
                else if (item.ViewModelType.Equals(typeof(SecuritySettingsViewModel)))
                {
                    _mvxNavigationService.Navigate<SecuritySettingsViewModel>();
                }
                else if (item.ViewModelType.Equals(typeof(LocationServicesViewModel)))
                {
                    _mvxNavigationService.Navigate<LocationServicesViewModel>();
                }
                else if (item.ViewModelType.Equals(typeof(TabMenuViewModel)))
                {
                    _mvxNavigationService.Navigate<TabMenuViewModel>();
                }
                else if (item.ViewModelType.Equals(typeof(LegalViewModel)))
                {
                    _mvxNavigationService.Navigate<LegalViewModel>();
                }
                else if (item.ViewModelType.Equals(typeof(ContactUsViewModel)))
                {
                    _mvxNavigationService.Navigate<ContactUsViewModel>();
                }
            }
            catch (Exception ex)
            {
                // The Navigate calls are not awaited, so only exceptions thrown before each call
                // returns reach this catch, and those end here with no alert.
                var exceptionMsg = ex.Message;
            }
        }
        #endregion
        #region Public Propeprties
        public bool IsLogOutSelected { get; set; }        
        #endregion
    }
}
