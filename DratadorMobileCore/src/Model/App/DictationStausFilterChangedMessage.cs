/*
 * Messenger message carrying a dictation status id, held as a string, to its subscribers.
 */
using MvvmCross.Plugin.Messenger;
namespace Dratador.Mobile.Core.Model.App
{
    public class DictationStausFilterChangedMessage : MvxMessage
    {
        public DictationStausFilterChangedMessage(object sender) : base(sender)    
        {
        }
        public string DictationStatusId { get; set; }
    }
}
