/*
 * Internal messenger message passing a provider list filter as one id string in ProviderListIds.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Messages
{
    class ProvidersListFilterChangedMessage : MvxMessage
    {
        public ProvidersListFilterChangedMessage(object sender) : base(sender)    
        {
        }
        public string ProviderListIds { get; set; }
    }
}
