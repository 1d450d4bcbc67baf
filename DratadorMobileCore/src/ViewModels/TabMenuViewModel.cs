/*
 * Loads the current member's tab menu items from the main service, orders them and exposes them as
 * a bindable list, and sends an edited list back to the same service. Initialize runs the base
 * setup first and then the load. Any thrown error goes to PostException instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Model;
namespace Dratador.Mobile.Core.ViewModels
{

    public class TabMenuViewModel : BaseViewModel, ITabMenuViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMainService _mainService;
        private readonly IDialogService _dialogService;
        private List<TabMenuItem> _tabMenuList;
        public TabMenuViewModel(IMvxMessenger messenger,IMvxNavigationService mvxNavigationService, IDialogService dialogService, IMainService mainService)
           : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _mainService = mainService;

        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetTabMenuItems();
        }

        public async Task GetTabMenuItems()
        {
            try
            {
                var result = await _mainService.GetTabMenuItems(Convert.ToInt64(UserAccount.MemberId));
                if (result != null && result.Header != null)
                {
                    if (result.Header.StatusCode.Equals(200))
                    {
                        // Items with no order number are given 1000 in place, so they sort after
                        // numbered ones; orders 2, null, 1 become 2, 1000, 1 and then sort to 1,
                        // 2, 1000.
                        var list = result.TabMenuItems.Where(s => s.SelectedOrderNo == null).ToList();
                        foreach (var menuItem in list) { menuItem.SelectedOrderNo = 1000; }

                        // OrderBy is a stable sort, so items with equal order numbers keep the
                        // order the service returned.
                        TabMenuList = result.TabMenuItems.OrderBy(n=> n.SelectedOrderNo).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, or on a non-200 status, TabMenuList keeps its previous value.
                PostException(ex);
            }
        }

        /// <summary>
        /// Returns true only when the response has a header with status 200; a null result, a
        /// missing header, another status or an exception all give false.
        /// </summary>
        public async Task<bool> PostTabMenuItems(List<TabMenuItem> tabMenuList)
        {
            try
            {
                var postMenuItem = new PostMenuItem(); 
                postMenuItem.MemberId = Convert.ToInt64(UserAccount.MemberId);
                postMenuItem.TabMenuItems = tabMenuList;
                var result = await _mainService.PostTabMenuItems(postMenuItem);
                if (result != null && result.Header != null)
                {
                    if (result.Header.StatusCode.Equals(200))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            return false;
        }

        public List<TabMenuItem> TabMenuList
        {
            get { return _tabMenuList; }
            // SetProperty stores the list and raises change notification for bound views.
            set { SetProperty(ref _tabMenuList, value); }
        }
    }
}
