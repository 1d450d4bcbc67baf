/*
 * One bindable menu entry, derived from MvxViewModel: a title, a target view model Type, option
 * values for the main and several settings menus, and a selection flag that notifies bound views.
 */
using MvvmCross.ViewModels;
using System;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Model.App
{
    public class MenuItem : MvxViewModel
    {
        private bool _isSelected;
        public string Title { get; set; }

        public Type ViewModelType { get; set; }

        public MenuOption Option { get; set; }

        public SettingsMenuOption SettingsMenuOption { get; set; }

        public ProfileMenuOption ProfileMenuOption { get; set; }
        public ProviderSettingsMenuOption ProviderSettingsMenuOption { get; set; }

        public NotificationSettingsMenuOption NotificationSettingsMenuOption { get; set; }
        public LegalSettingsMenuOption LegalSettingsMenuOption { get; set; }

        public LocationServicesSettingsMenuOption LocationServicesMenuOption { get; set; }
        public SecuritySettingsMenuOption SecuritySettingsMenuOption { get; set; }
        public ContactUsSettingsMenuOption ContactUsSettingsMenuOption { get; set; }
        /// <summary>
        /// Every assignment raises PropertyChanged, even when the new value equals the old one, so
        /// bindings refresh on each set.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
