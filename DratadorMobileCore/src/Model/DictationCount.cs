/*
 * Holds three nullable dictation counts: current, AllPrevious and MyPrevious.
 */
namespace Dratador.Mobile.Core.Model
{
    public class DictationCount
    {
        public int? DictationsCount { get; set; }
        public int? AllPreviousDictationCount { get; set; }
        public int? MyPreviousDictationCount { get; set; }
    }
}
