/*
 * Wraps a DictationCount that the constructor creates, so its counts start null.
 */
namespace Dratador.Mobile.Core.Model
{
    public class DictationCountModel : APIResponse
    {
        public DictationCountModel()
        {
            this.DictationCount = new DictationCount();
        }
        public DictationCount DictationCount { get; set; }
    }
}
