/*
 * Base type for API response models, giving each derived class an inherited Header.
 */
namespace Dratador.Mobile.Core.Model
{
    public class APIResponse
    {
        public Header Header { get; set; }
        public APIResponse()
        {

        }
    }
}
