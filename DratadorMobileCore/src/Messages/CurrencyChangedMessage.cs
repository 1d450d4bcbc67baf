/*
 * Messenger message announcing a currency change; NewCurrency holds the Currency object to apply.
 */
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Messages
{
    public class CurrencyChangedMessage: MvxMessage
    {
        public CurrencyChangedMessage(object sender) : base(sender)
        {
        }

        public Currency NewCurrency { get; set; }
    }
}
