/*
 * Bundles a ChatHubClient, a ChatContact, CallHistory and Friends with three instant message view
 * model instances; nothing is initialised, so any member left unset is null.
 */
using Dratador.Mobile.Core.SignalR;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model.App
{
    public class InstantMessageViewModelParams
    {
        public ChatHubClient ChatHub { get; set; }
        public ChatContact ChatUser { get; set; }
        public CallHistory CallHistory { get; set; }
        public Friends FriendsList { get; set; }

        public InstantMessageContactViewModel IMContactViewModel { get; set; }
        public InstantMessageAddContactViewModel IMAddContactViewModel { get; set; }
        public InstantMessageCallsViewModel IMnstantMessageCallsViewModel { get; set; }
    }
}
