using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.Messages
{
    /// <summary>
    /// Video chat join accepted message.
    /// </summary>
    public class VideoChatJoinAcceptedMessage : MvxMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Dratador.Mobile.Core.Messages.VideoChatJoinAcceptedMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public VideoChatJoinAcceptedMessage(object sender) : base(sender)
        {
        }

        /// <summary>
        /// Gets or sets the video chat paramentes.
        /// </summary>
        /// <value>The video chat paramentes.</value>
        public VideoChatViewModelParams VideoChatParamentes { get; set; }
    }
}
