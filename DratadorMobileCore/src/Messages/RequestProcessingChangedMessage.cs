using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Messages
{
    /// <summary>
    /// Request processing changed message.
    /// </summary>
    public class RequestProcessingChangedMessage : MvxMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Dratador.Mobile.Core.Messages.RequestProcessingChangedMessage"/> show cancel.
        /// </summary>
        /// <value><c>true</c> if show cancel; otherwise, <c>false</c>.</value>
        public bool ShowCancel { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dratador.Mobile.Core.Messages.RequestProcessingChangedMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public RequestProcessingChangedMessage(object sender) : base(sender)
        {
            // Defaults to a progress toast shown for 3000 ms (3 seconds); senders set these
            // properties after construction to change them.
            MessageType = ToastMessageType.Progress;
            // Duration is in milliseconds.
            ToastMessageDuration = 3000;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this
        /// <see cref="T:Dratador.Mobile.Core.Messages.RequestProcessingChangedMessage"/> is processing.
        /// </summary>
        /// <value><c>true</c> if is processing; otherwise, <c>false</c>.</value>
        public bool IsProcessing { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>The type of the message.</value>
        public ToastMessageType MessageType { get; set; }

        /// <summary>
        /// Gets or sets the duration of the toast message.
        /// </summary>
        /// <value>The duration of the toast message.</value>
        public int ToastMessageDuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Dratador.Mobile.Core.Messages.RequestProcessingChangedMessage"/>
        /// is continious.
        /// </summary>
        /// <value><c>true</c> if is continious; otherwise, <c>false</c>.</value>
        public bool IsContinious { get; set; }

        /// <summary>
        /// Gets or sets the type of the progress bar.
        /// </summary>
        /// <value>The type of the progress bar.</value>
        public ProgressBarType ProgressBar { get; set; }
    }
}
