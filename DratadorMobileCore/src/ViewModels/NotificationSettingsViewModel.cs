/*
 * Builds a fixed list of notification settings that a view can bind to as menu rows. The
 * constructor creates the bound collection and fills it straight away, so the rows exist before
 * MvvmCross calls Initialize. Each row is identified by its NotificationSettingsMenuOption value,
 * not by a target view model. Initialize adds nothing beyond the base class.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Collections.ObjectModel;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class NotificationSettingsViewModel : BaseViewModel, INotificationSettingsViewModel
    {
        readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        /// <summary>
        /// Has only a getter and is assigned once in the constructor. Views bound to it therefore
        /// keep one collection instance, and any later change must edit its contents rather than
        /// replace it.
        /// </summary>
        public ObservableCollection<Model.App.MenuItem> MenuItems { get; }

        public NotificationSettingsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;

            // Init Menu Items
            MenuItems = new ObservableCollection<Model.App.MenuItem>();
            // Must run after the collection is created on the line above, because it adds to
            // MenuItems.
            NotificationSettingsMenuItems();
        }


        #region Private Methods
        /// <summary>
        /// Adds exactly five items in display order. Each has a null ViewModelType, so selecting a
        /// row cannot lead to a screen through this data. Each also starts with IsSelected false,
        /// so every toggle begins switched off. The NotificationSettingsMenuOption value is what
        /// tells the rows apart.
        /// </summary>
        private void NotificationSettingsMenuItems()
        {
            // Clearing first means that calling the method again rebuilds the list rather than
            // appending a second set of five rows.
            MenuItems.Clear();

            MenuItems.Add(new Model.App.MenuItem
            {
                Title = "New Appointments",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.NewAppointments,
                IsSelected = false
            });

            MenuItems.Add(new Model.App.MenuItem
            {
                Title = "Appointment Reminders",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.AppointmentReminders,
                IsSelected = false
            });

            MenuItems.Add(new Model.App.MenuItem
            {
                Title = "Scheduler Updates",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.SchedulerUpdates,
                IsSelected = false
            });

            MenuItems.Add(new Model.App.MenuItem
            {
                Title = "Virtual Calls",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.VirtualCalls,
                IsSelected = false
            });

            MenuItems.Add(new Model.App.MenuItem
            {
                Title = "New Messages",
                ViewModelType = null,
                NotificationSettingsMenuOption = NotificationSettingsMenuOption.NewMessages,
                IsSelected = false
            });

        }
        #endregion

        /// <summary>
        /// Makes no change to the menu; the list is already filled by the constructor.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }
    }
}
