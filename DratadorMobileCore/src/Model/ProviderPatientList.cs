/*
 * Response holding ProviderPatient entries, deriving from APIResponse. The list starts empty, so
 * it is not null before it is assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientList : APIResponse
    {
        public ProviderPatientList()
        {
            ProviderPatients = new List<ProviderPatient>();
        }
        public List<ProviderPatient> ProviderPatients { get; set; }
    }
}
