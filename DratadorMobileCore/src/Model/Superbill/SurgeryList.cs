/*
 * Wraps Surgery items; the constructor starts Surgeries as an empty list rather than null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SurgeryList : APIResponse
    {
        public SurgeryList()
        {
            Surgeries = new List<Surgery>();
        }
        public List<Surgery> Surgeries { get; set; }
    }
}
