using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Messages
{
    /// <summary>
    /// Video chat request message.
    /// </summary>
    public class VideoChatRequestMessage : MvxMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Dratador.Mobile.Core.Messages.VideoChatRequestMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public VideoChatRequestMessage(object sender) : base(sender)
        {
        }

        /// <summary>
        /// Gets or sets the chat info.
        /// </summary>
        /// <value>The chat info.</value>
        public VideoChat ChatInfo { get; set; }
    }
}
