/*
 * Messenger message telling subscribers, through IsConnected, whether internet connectivity is now
 * available.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Messages
{
    public class InternetConnectivityStateChangedMessage : MvxMessage
    {
        public InternetConnectivityStateChangedMessage(object sender) : base(sender)
        {
        }

        public bool IsConnected { get; set; }
    }
}
