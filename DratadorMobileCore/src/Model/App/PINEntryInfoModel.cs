/*
 * Pairs a PIN string with a PINScreenType value; same shape as PINEntryViewModelParams but a
 * distinct type.
 */
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Model.App
{
    public class PINEntryInfoModel
    {
        public PINScreenType PINScreenType { get; set; }
        public string PIN { get; set; }
    }
}
