/*
 * Pairs a member id with a new password, alongside the APIResponse fields.
 */
namespace Dratador.Mobile.Core.Model
{
    public class UpdatePassword : APIResponse
    {
        public int? MemberId { get; set; }
        public string Password { get; set; }
    }
}
