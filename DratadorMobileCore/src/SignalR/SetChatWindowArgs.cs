/*
 * Holds the group name, user id and user name that identify a chat window.
 */
namespace Dratador.Mobile.Core.SignalR
{
    public class SetChatWindowArgs
    {
        public string ChatGroupName { get; set; }
        public long ChatUserId { get; set; }
        public string ChatUserName { get; set; }
    }
}
