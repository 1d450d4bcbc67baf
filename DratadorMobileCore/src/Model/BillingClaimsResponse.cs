/*
 * Carries a page of billing claims and charges with paging info; the constructor starts both lists
 * empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public  class BillingClaimsResponse : APIResponse
    {
        public BillingClaimsResponse()
        {
            this.BillingClaimToList = new List<BillingClaim>();
            this.BillingChargesToList = new List<BillingCharges>();
        }
        public List<BillingClaim> BillingClaimToList { get; set; }
        public List<BillingCharges> BillingChargesToList { get; set; }
        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        public PagingInfo PagingInfo { get; set; }
    }

}
