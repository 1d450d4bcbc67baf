/*
 * Extends APIResponse with a list of alcohol entries that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientAlcoholList : APIResponse
    {
        public PatientAlcoholList()
        {
            PatientAlcohol = new List<PatientAlcohol>();
        }
        public List<PatientAlcohol> PatientAlcohol { get; set; }
    }
}
