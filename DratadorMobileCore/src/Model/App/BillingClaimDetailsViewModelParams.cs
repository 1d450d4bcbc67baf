/*
 * Parameter object wrapping a single BillingClaim in one settable property.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class BillingClaimDetailsViewModelParams
    {
        public BillingClaim BillingClaim { get; set; }
    }
}
