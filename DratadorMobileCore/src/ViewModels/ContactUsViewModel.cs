/*
 * Builds the Contact Us menu with FAQs, Message Us and Call Us entries and handles a tap on an
 * entry. The constructor fills MenuItems once. The select command passes the tapped item to
 * OnSettingsMenuEntrySelect, which navigates only for the entry whose ViewModelType is
 * MessageUsViewModel.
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
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ContactUsViewModel : BaseViewModel, IContactUsViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;

        public ContactUsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService)
          : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            // The collection must exist before ContactUsSettingsMenuItems runs, because that
            // method clears it and then adds to it.
            MenuItems = new ObservableCollection<MenuItem>();
            ContactUsSettingsMenuItems();
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }
        /// <summary>
        /// Clearing first means that calling this again rebuilds the three entries instead of
        /// adding copies. FAQs and Call Us have no ViewModelType, so the handler navigates for
        /// neither of them.
        /// </summary>
        private void ContactUsSettingsMenuItems()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem()
            {
                Title = "FAQs",
                ViewModelType = null,
                ContactUsSettingsMenuOption = ContactUsSettingsMenuOption.FAQs,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem()
            {
                Title = "Message Us",
                ViewModelType = typeof(MessageUsViewModel),
                ContactUsSettingsMenuOption = ContactUsSettingsMenuOption.MessageUs,
                IsSelected = false
            });
            MenuItems.Add(new MenuItem()
            {
                Title = "Call Us",
                ViewModelType = null,
                ContactUsSettingsMenuOption = ContactUsSettingsMenuOption.CallUs,
                IsSelected = false
            });
        }

        /// <summary>
        /// Every read of this property builds a new command object around the same handler.
        /// </summary>
        public MvxCommand<MenuItem> ContactUsMenuItemSelectCommand
        {
            get
            {
                return new MvxCommand<MenuItem>(OnSettingsMenuEntrySelect);
            }
        }

        public void OnSettingsMenuEntrySelect(MenuItem item)
        {
            try
            {
                // The check compares against MessageUsViewModel only; every other item does
                // nothing here.
                if (item.ViewModelType.Equals(typeof(MessageUsViewModel)))
                {
                    _mvxNavigationService.Navigate<MessageUsViewModel>();
                }
            }
            catch (Exception ex)
            {
                // The caught message is stored in a local and never used, so a failure ends the
                // handler without any visible result.
                var message = ex.Message;
            }
        }

        /// <summary>
        /// Get-only, so bindings keep the same collection instance; its contents change only
        /// through the menu builder.
        /// </summary>
        public ObservableCollection<MenuItem> MenuItems { get; }
    }
}
