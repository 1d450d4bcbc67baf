/*
 * Builds a fixed list of three legal menu entries when the view model is constructed and exposes
 * it for binding; nothing in this class reacts to a selection or navigates.
 */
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
    public class LegalViewModel : BaseViewModel, ILegalViewModel
    {
        #region --------------- Member Variables ------------------
        private readonly IDialogService _dialogService;
        #endregion
        #region Properties
        protected readonly IMvxNavigationService _mvxNavigationService;
        /// <summary>
        /// The property has no setter, so the one collection instance created in the constructor is
        /// what views bind to and observe through its change notifications.
        /// </summary>
        public ObservableCollection<MenuItem> MenuItems { get; }
        #endregion
        #region ---------------- Constructors -----------------
        public LegalViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            MenuItems = new ObservableCollection<MenuItem>();
            // The list is filled in the constructor, before Initialize, so it is complete as soon
            // as the view model exists.
            LegalSettingsMenuItems();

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
        /// <summary>
        /// Clearing first means a repeated call leaves exactly three entries rather than
        /// duplicates. Every entry has a null ViewModelType and starts unselected, so apart from
        /// the title only the NotificationSettingsMenuOption value tells the entries apart.
        /// </summary>
        private void LegalSettingsMenuItems()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem
            {
                Title = "Privacy Policy",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.NewAppointments,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem
            {
                Title = "Terms of Use",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.AppointmentReminders,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem
            {
                Title = "HIPAA Authorization",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.SchedulerUpdates,
                IsSelected = false
            });

        }
        #endregion
        #endregion
    }
}
