/*
 * Status block for responses: text status, numeric code and untyped message.
 */
namespace Dratador.Mobile.Core.Model
{
    public class Header
    {
        public string Status { get; set; }
        public int StatusCode { get; set; }
        public object StatusMessage { get; set; }
    }
}
