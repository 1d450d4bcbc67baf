/*
 * Pairs a loaded list of chat messages with the id of the chat user they belong to.
 */
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.SignalR
{
    public class LoadChatHistoryEventArgs
    {
        public List<ChatMessage> ChatMessages { get; set; }
        public long ChatUserId { get; set; }
    }

}
