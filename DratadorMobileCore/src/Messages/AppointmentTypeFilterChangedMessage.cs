/*
 * Messenger message that carries selected appointment type ids as one string to its subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Messages
{
    public class AppointmentTypeFilterChangedMessage : MvxMessage
    {
        public AppointmentTypeFilterChangedMessage(object sender) : base(sender)
        {
        }
        public string AppointmentTypeIds { get; set; }
    }
}
