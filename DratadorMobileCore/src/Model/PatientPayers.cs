/*
 * Wraps a patient payer list that the constructor creates empty; the header still starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientPayers
    {
        public PatientPayers()
        {
            PatientPayerList = new List<PatientPayer>();
        }
        public List<PatientPayer> PatientPayerList { get; set; }
        public Header Header { get; set; }
    }
}
