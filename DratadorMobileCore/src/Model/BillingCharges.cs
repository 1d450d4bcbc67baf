/*
 * Holds one billing charge: optional claim id, CPT code and fee kept as text.
 */
namespace Dratador.Mobile.Core.Model
{
    public class BillingCharges: APIResponse
    {
        public long? ClaimId { get; set; }
        public string CptCode { get; set; }
        public string ProcedureFee { get; set; }
   }
}
