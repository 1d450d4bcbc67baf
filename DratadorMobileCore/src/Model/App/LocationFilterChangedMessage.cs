/*
 * Messenger message that carries a location id, held as a string, to its subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Model.App
{
    public class LocationFilterChangedMessage : MvxMessage
    {
        public LocationFilterChangedMessage(object sender) : base(sender)    
        {
        }
        public string LocationId { get; set; }
    }
}
