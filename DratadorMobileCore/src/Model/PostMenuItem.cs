/*
 * Payload pairing a member id and a selected menu name with tab menu items. The list starts empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PostMenuItem
    {
        public PostMenuItem()
        {
            TabMenuItems = new List<TabMenuItem>();
        }
        public long MemberId { get; set; }
        public string SelectedMenuItem { get; set; }
        public List<TabMenuItem> TabMenuItems { get; set; }
    }
}
