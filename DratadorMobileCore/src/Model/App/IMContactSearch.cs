/*
 * Messenger message carrying a username search string in UsernameSearch to its subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Model.App
{
    public class IMContactSearch : MvxMessage
    {
        public IMContactSearch(object sender) : base(sender)
        {
        }

        public string UsernameSearch { set; get; }
    }
}
