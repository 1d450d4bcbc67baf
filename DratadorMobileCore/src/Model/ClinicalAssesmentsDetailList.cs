/*
 * Holds ClinicalAssesmentsDetail items in a list the constructor starts empty, together with a
 * Header that starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ClinicalAssesmentsDetailList
    {
        public ClinicalAssesmentsDetailList()
        {
            this.ClinicalAssesmentsDetails = new List<ClinicalAssesmentsDetail>();
        }
        public List<ClinicalAssesmentsDetail> ClinicalAssesmentsDetails { get; set; }
        public Header Header { get; set; }
    }
}
