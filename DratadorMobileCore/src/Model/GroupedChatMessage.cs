/*
 * Groups chat messages under a header name; the list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GroupedChatMessage
    {
        public string HeaderName { get; set; }
        public List<ChatMessage> ChatMessages { get; set; }
    }
}
