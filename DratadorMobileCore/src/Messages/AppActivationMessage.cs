/*
 * Messenger message reporting app activation: an IsActivated flag plus a view model instance (not
 * a Type) in ViewType.
 */
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Dratador.Mobile.Core.Messages
{
    public class AppActivationMessage : MvxMessage
    {
        public AppActivationMessage(object sender) : base(sender)
        {

        }

        public bool IsActivated { get; set; }

        public IMvxViewModel ViewType { get; set; }
    }
}
