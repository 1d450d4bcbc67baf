/*
 * Internal messenger message carrying a provider id string; only code in this assembly can publish
 * it.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Messages
{
    class ProviderFilterChangedMessage : MvxMessage
    {
        public ProviderFilterChangedMessage(object sender) : base(sender)    
        {
        }
        public string ProviderId { get; set; }
    }
}
