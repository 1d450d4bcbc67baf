/*
 * Groups provider patients under a header title; the list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class GroupedPatientList
    {
        public string HeaderTitle { get; set; }
        public List<ProviderPatient> providerPatient { get; set; }
    }
}
