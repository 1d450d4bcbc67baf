using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.Messages
{
    /// <summary>
    /// Video chat join message.
    /// </summary>
    public class VideoChatJoinMessage : MvxMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Dratador.Mobile.Core.Messages.VideoChatJoinMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public VideoChatJoinMessage(object sender) : base(sender)
        {
        }

        /// <summary>
        /// Gets or sets the session identifier.
        /// </summary>
        /// <value>The session identifier.</value>
        public string SessionId { get; set; }
    }
}
