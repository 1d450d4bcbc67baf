/*
 * Groups chat contacts under a header name; the list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GroupedIMContacts
    {
        public string HeaderName { get; set; }
        public List<ChatContact> ContactsList { get; set; }
    }
}
