namespace Dratador.Mobile.Core.Model.App
{
   /// <summary>
   /// Carries only the id of the message to open.
   /// </summary>
   public class MessageDetailsModel
    {
        public int MessageId { get; set; }
    }
}
