/*
 * Treatment list with detail and creator ids; TreatmentList is null until assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class TreatmentSummary : APIResponse
    {
        public long? SupBillDetailsId { get; set; }
        public long? CreatedBy { get; set; }
        public List<Treatment> TreatmentList { get; set; }
    }
}
