/*
 * Tab menu items and their list response, both deriving from APIResponse. Each item has a nullable
 * id, a name, a selected flag and a nullable selection order.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class TabMenuItemList : APIResponse
    {
        public TabMenuItemList()
        {
            TabMenuItems = new List<TabMenuItem>();
        }

        public List<TabMenuItem> TabMenuItems { get; set; }
    }
    public class TabMenuItem : APIResponse
    {
        public int? Id { get; set; }
        public string MenuName { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// Nullable, so an item that is not selected can have no order value.
        /// </summary>
        public int? SelectedOrderNo { get; set; }
        
    }
}
