/*
 * PIN screen parameters: a PINScreenType value and a PIN string.
 */
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Model.App
{
    public class PINEntryViewModelParams
    {
        public PINScreenType PINScreenType { get; set; }
        public string PIN { get; set; }
    }
}
