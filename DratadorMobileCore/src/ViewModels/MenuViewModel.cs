/*
 * Backs the side menu: it builds the entries for the user's role, handles taps on them, and loads
 * the profile photo for the menu header. Administrative roles get a list that includes dashboard,
 * billing and dictation entries; other users get a shorter list. Tapping "Message Centre" rebuilds
 * the whole list, switching between a collapsed form and an expanded form that adds Inbox, Sent
 * and Drafts. MessageCenterOpen tracks which form is showing, and the menu stays open after that
 * tap. Logout and every other entry navigate and then raise CloseMenu.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class MenuViewModel : BaseViewModel, IMenuViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;

        /// <summary>
        /// True while the expanded list with Inbox, Sent and Drafts is shown; it starts false and
        /// flips on each Message Centre tap.
        /// </summary>
        private bool MessageCenterOpen;

        /// <summary>
        /// Each read creates a new command that wraps OnMenuEntrySelect.
        /// </summary>
        public MvxCommand<MenuItem> MenuItemSelectCommand
        {
            get
            {
                return new MvxCommand<MenuItem>(OnMenuEntrySelect);
            }
        }

        /// <summary>
        /// The same collection is rebuilt in place by the Create methods (Clear, then Add), so
        /// bound views see the changes through its change notifications.
        /// </summary>
        public ObservableCollection<MenuItem> MenuItems { get; }

        /// <summary>
        /// Raised after logout or a navigating selection, but not after a Message Centre toggle.
        /// </summary>
        public event EventHandler CloseMenu;

        protected readonly IMenuService _menuService;
        private bool _isMemberProfilePhotoLoaded;
        private string _profilePhotoName;
        private string _profilePhotoContent;

        public MenuViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService, IMenuService memberProfileService)
            : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;

            MenuItems = new ObservableCollection<MenuItem>();
           _menuService = memberProfileService;

            // The role check picks the initial collapsed list.
            if (Utilities.IsAdministartiveRoles())
            {
                CreateMenuItems();
            }
            else
            {
                CreateMenuItemsForOthers();
            }
            MessageCenterOpen = false;
        }


        public async override Task Initialize()
        {
            await base.InitializeAsync();
        }


        public async Task LoadMemberProfilePhoto()
        {
            // Fetches the photo by member id and the stored photo name, then writes the returned
            // name back into UserAccount.User.ProfilePhoto, so the stored name follows what the
            // service returns.
            MemberPhoto memberPhoto = await _menuService.GetProfileImage(Convert.ToInt32(UserAccount.MemberId), UserAccount.User.ProfilePhoto);

            ProfilePhotoName = memberPhoto.Name;
            ProfilePhotoContent = memberPhoto.Content;
            UserAccount.User.ProfilePhoto = memberPhoto.Name;
        }

        public string ProfilePhotoName
        {
            get { return _profilePhotoName; }
            set { SetProperty(ref _profilePhotoName, value); }
        }

        public string ProfilePhotoContent
        {
            get { return _profilePhotoContent; }
            set { SetProperty(ref _profilePhotoContent, value); }
        }

        /// <summary>
        /// Set on a logout tap; nothing in this class sets it back to false.
        /// </summary>
        public bool IsLogOutSelected { get; set; } = false;


        private void CreateMenuItemsToNewUser()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem { Title = "Instant Message", ViewModelType = typeof(InstantMessageContactViewModel), Option = MenuOption.InstantMessage, IsSelected = true });
            MenuItems.Add(new MenuItem { Title = "Login as Different User", ViewModelType = typeof(LogoutViewModel), Option = MenuOption.LoginAsDifferentAccount, IsSelected = false });
        }

        /// <summary>
        /// Collapsed list for non-administrative users: five entries, with External Attachment
        /// preselected.
        /// </summary>
        private void CreateMenuItemsForOthers()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem { Title = "Schedules", ViewModelType = typeof(ScheduleViewModel), Option = MenuOption.Schedules, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Instant Message", ViewModelType = typeof(InstantMessageContactViewModel), Option = MenuOption.InstantMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Message Centre", ViewModelType = typeof(InboxListViewModel), Option = MenuOption.MessageCentre, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "External Attachment", ViewModelType = typeof(ExternalAttachmentViewModel), Option = MenuOption.ExternalAttachment, IsSelected = true });
            MenuItems.Add(new MenuItem { Title = "Logout", ViewModelType = typeof(LogoutViewModel), Option = MenuOption.Logout, IsSelected = false });
        }
        /// <summary>
        /// Collapsed list for administrative users: eight entries, with Dashboard preselected.
        /// </summary>
        private void CreateMenuItems()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem { Title = "Dashboard", ViewModelType = typeof(DashboardViewModel), Option = MenuOption.Dashboard, IsSelected = true });
            MenuItems.Add(new MenuItem { Title = "Schedules", ViewModelType = typeof(ScheduleViewModel), Option = MenuOption.Schedules, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Billing Claims", ViewModelType = typeof(BillingClaimViewModel), Option = MenuOption.BillingClaims, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Instant Message", ViewModelType = typeof(InstantMessageContactViewModel), Option = MenuOption.InstantMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Message Centre", ViewModelType = typeof(InboxListViewModel), Option = MenuOption.MessageCentre, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Manual Dictation", ViewModelType = typeof(ExternalDictationViewModel), Option = MenuOption.ExternalDictation, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "External Attachment", ViewModelType = typeof(ExternalAttachmentViewModel), Option = MenuOption.ExternalAttachment, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Logout", ViewModelType = typeof(LogoutViewModel), Option = MenuOption.Logout, IsSelected = false });
        }

        public void OnMenuEntrySelect(MenuItem item)
        {
            // Logout is recognised by ViewModelType, while Message Centre below is recognised by
            // its Title text, so renaming that title would turn it into an ordinary navigation
            // entry.
            if (item.ViewModelType.Equals(typeof(LogoutViewModel)))
            {
                if (UserAccount.LoginAccount != null && UserAccount.User != null)
                {
                    // Credentials are deleted only when an account and user exist but UserName is
                    // empty; in every case the logout path still sets the token flag and shows
                    // login.
                    if (string.IsNullOrEmpty(UserAccount.UserName))
                    {
                        Constants.IsDeviceTokenChanged = true;
                        //Delete the credentials
                        UserAccount.DeleteCredentials();
                    }
                }
                IsLogOutSelected = true;
                // Setting this flag makes the next MainViewModel.Prepare post the device info
                // again.
                Constants.IsDeviceTokenChanged = true;
                _mvxNavigationService.Navigate<LoginViewModel>();
            }

            else
            {
                //if user select messsage center in the left menu, and the previous did not open the message center, need to show the extra menus, if the previous opened the message center, we need to recreate the left items
                if (!string.IsNullOrEmpty(item.Title) && item.Title.Equals("Message Centre"))
                {
                    if (Utilities.IsAdministartiveRoles())
                    {
                        if(MessageCenterOpen == true)
                        {
                            CreateMenuItems();
                        }
                        else
                        {
                            CreateMenuItems2();
                        }
                    }
                    else
                    {
                        if(MessageCenterOpen == true)
                        {
                            CreateMenuItemsForOthers();
                        }
                        else
                        {
                            CreateMenuAndSubmenuItemsForOthers();
                        }
                    }
                    MessageCenterOpen = !MessageCenterOpen;
                    // Returning here skips RaiseCloseMenu, so the menu stays open to show the
                    // rebuilt list.
                    return;
                }
                else
                    _mvxNavigationService.Navigate(item.ViewModelType);
            }
            RaiseCloseMenu();
        }

        private void RaiseCloseMenu()
        {
            CloseMenu?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Expanded administrative list: the eight collapsed entries plus Inbox, Sent and Drafts
        /// after Message Centre, 11 in all, with Dashboard preselected.
        /// </summary>
        private void CreateMenuItems2()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem { Title = "Dashboard", ViewModelType = typeof(DashboardViewModel), Option = MenuOption.Dashboard, IsSelected = true });
            MenuItems.Add(new MenuItem { Title = "Schedules", ViewModelType = typeof(ScheduleViewModel), Option = MenuOption.Schedules, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Billing Claims", ViewModelType = typeof(BillingClaimViewModel), Option = MenuOption.BillingClaims, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Instant Message", ViewModelType = typeof(InstantMessageContactViewModel), Option = MenuOption.InstantMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Message Centre", ViewModelType = typeof(InboxListViewModel), Option = MenuOption.MessageCentre, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Inbox", ViewModelType = typeof(InboxListViewModel), Option = MenuOption.InboxMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Sent", ViewModelType = typeof(SentListViewModel), Option = MenuOption.SentMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Drafts", ViewModelType = typeof(DraftListViewModel), Option = MenuOption.DraftMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Manual Dictation", ViewModelType = typeof(ExternalDictationViewModel), Option = MenuOption.ExternalDictation, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "External Attachment", ViewModelType = typeof(ExternalAttachmentViewModel), Option = MenuOption.ExternalAttachment, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Logout", ViewModelType = typeof(LogoutViewModel), Option = MenuOption.Logout, IsSelected = false });
        }

        /// <summary>
        /// Expanded non-administrative list: 8 entries. Unlike the collapsed list, none is
        /// preselected.
        /// </summary>
        private void CreateMenuAndSubmenuItemsForOthers()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem { Title = "Schedules", ViewModelType = typeof(ScheduleViewModel), Option = MenuOption.Schedules, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Instant Message", ViewModelType = typeof(InstantMessageContactViewModel), Option = MenuOption.InstantMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Message Centre", ViewModelType = typeof(InboxListViewModel), Option = MenuOption.MessageCentre, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Inbox", ViewModelType = typeof(InboxListViewModel), Option = MenuOption.InboxMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Sent", ViewModelType = typeof(SentListViewModel), Option = MenuOption.SentMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Drafts", ViewModelType = typeof(DraftListViewModel), Option = MenuOption.DraftMessage, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "External Attachment", ViewModelType = typeof(ExternalAttachmentViewModel), Option = MenuOption.ExternalAttachment, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Logout", ViewModelType = typeof(LogoutViewModel), Option = MenuOption.Logout, IsSelected = false });
        }

        public void ProfileImagelClick()
        {
            // Not awaited, so the method returns before the profile screen opens.
            _mvxNavigationService.Navigate<MemberProfileViewModel>();

        }

    }
}
