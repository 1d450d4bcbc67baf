/*
 * Pairs a user id with a display name for one online user.
 */
namespace Dratador.Mobile.Core.Model
{
    public class OnlineUser
    {
        public int UserId { get; set; }
        public string DisplayName { get; set; }
    }
}
