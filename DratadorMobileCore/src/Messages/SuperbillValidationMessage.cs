using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Messages
{
    /// <summary>
    /// Superbill validation message.
    /// </summary>
    public class SuperbillValidationMessage : MvxMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Dratador.Mobile.Core.Messages.SuperbillValidationMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public SuperbillValidationMessage(object sender) : base(sender)
        {
        }

        /// <summary>
        /// Gets or sets the superbill info.
        /// </summary>
        /// <value>The superbill info.</value>
        public SuperbillPDF SuperbillInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this superbill is configured.
        /// </summary>
        /// <value><c>true</c> if superbill is configured; otherwise, <c>false</c>.</value>
        public bool IsSuperbillConfigured { get; set; }
    }
}
