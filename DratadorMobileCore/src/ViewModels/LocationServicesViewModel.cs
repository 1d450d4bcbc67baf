/*
 * Exposes a one-entry location settings menu, built at construction, and offers navigation to the
 * account settings screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class LocationServicesViewModel : BaseViewModel, ILocationServicesViewModel
    {
        #region --------------- Member Variables ------------------
        private readonly IDialogService _dialogService;
        #endregion
        #region Properties
        protected readonly IMvxNavigationService _mvxNavigationService;
        public ObservableCollection<MenuItem> MenuItems { get; }
        #endregion
        #region ---------------- Constructors -----------------
       public LocationServicesViewModel(IMvxMessenger messenger, IDialogService dialogService,IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            MenuItems = new ObservableCollection<MenuItem>();
            // Filled in the constructor, before Initialize, so bindings see the entry immediately.
            LocationServicesSettingsMenuItems();
        }
        #endregion
        #region ---------------- Overrides --------------------
        public override Task Initialize()
        {
            return base.Initialize();
        }
        #endregion
        #region ---------------- Methods ----------------------
        #region ---------------- Footer Menu Item  Methods ----------------
        private void LocationServicesSettingsMenuItems()
        {
            // Clearing first keeps the list at exactly one entry if this method runs again.
            MenuItems.Clear();
            MenuItems.Add(new MenuItem
            {
                Title = "Location Settings",
                ViewModelType = null,
                LocationServicesMenuOption = LocationServicesSettingsMenuOption.LocationSettings,
                IsSelected = false
            });

        }
        /// <summary>
        /// Navigate is not awaited, so this method returns before navigation finishes. The catch
        /// only sees exceptions thrown synchronously by the call; a fault in the returned task is
        /// never observed here.
        /// </summary>
        public void OnSelectAccountSettingsNavigation()
        {
            try
            {
                _mvxNavigationService.
                    Navigate<AccountSettingsViewModel>();
            }
            catch (Exception ex)
            {
                var Message = ex.Message;
            }
        }
        #endregion
        #endregion
    }
}
