using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Messages
{
    /// <summary>
    /// Video chat reject message.
    /// </summary>
    public class VideoChatRejectMessage : MvxMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Dratador.Mobile.Core.Messages.VideoChatRejectMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public VideoChatRejectMessage(object sender) : base(sender)
        {
        }
    }
}
