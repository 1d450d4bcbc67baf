/*
 * Extends APIResponse with two strings: a frame address and an error message.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ErxModel: APIResponse
    {
        public string IFrameURL { get; set; }
        public string ErrorMessage { get; set; }
    }
}
