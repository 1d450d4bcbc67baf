/*
 * Extends APIResponse with a condition list that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientConditionsList : APIResponse
    {
        public PatientConditionsList()
        {
            PatientConditionslists = new List<PatientConditions>();
        }
        public List<PatientConditions> PatientConditionslists { get; set; }
    }
}
