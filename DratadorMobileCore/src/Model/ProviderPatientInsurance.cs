/*
 * One insurance line for a case: carrier, plan and claim number.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientInsurance : APIResponse
    {
        public string Carrier { get; set; }
        public string Plan { get; set; }
        public string ClaimNo { get; set; }
    }
}
