/*
 * Extends APIResponse with an allergy list that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientAllergiesList : APIResponse
    {
        public PatientAllergiesList()
        {
            PatientAllergiesLists = new List<PatientAllergies>();
        }
        public List<PatientAllergies> PatientAllergiesLists { get; set; }
    }

}
