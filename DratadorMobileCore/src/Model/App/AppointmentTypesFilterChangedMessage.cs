/*
 * Appointment type ids message, a distinct type from AppointmentTypeFilterChangedMessage, so
 * subscribers of one never receive the other.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Model.App
{
    public class AppointmentTypesFilterChangedMessage : MvxMessage
    {
        public AppointmentTypesFilterChangedMessage(object sender) : base(sender)
        {
        }
        public string AppointmentTypeIds { get; set; }
    }
}
