/*
 * Holds TreatmentProvider links; the empty constructor leaves TreatmentProviderList null until
 * assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class TreatmentProviders : APIResponse
    {
        public TreatmentProviders()
        {
        }
        public List<TreatmentProvider> TreatmentProviderList { get; set; }
    }
}
