/*
 * Links one message to one receiver id and the receiving member's details.
 */
namespace Dratador.Mobile.Core.Model
{
    public class MessageReceiver
    {
        public int? Id { get; set; }
        public int? MessageId { get; set; }
        public int? ReceiverId { get; set; }
        public Member Member { get; set; }
    }
}
