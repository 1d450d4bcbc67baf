/*
 * Messenger message delivering one incoming ChatMessage, in ChatInfo, to whichever subscribers
 * listen for it.
 */
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Messages
{
    public class NewChatMessage : MvxMessage
    {
        public NewChatMessage(object sender) : base(sender)
        {
        }

        public ChatMessage ChatInfo { set; get; }
    }
}
