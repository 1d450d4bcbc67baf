/*
 * Pairs a billing claim with its BillingClaimViewModel and exposes a command that passes the claim
 * back to that view model's ClaimRecordClick.
 */
using MvvmCross.Commands;

using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class BillingClaimResponseWrapper
    {
        BillingClaim _claimItem;
        BillingClaimViewModel _parent;
        public Schedule Schedule { get; set; }
        IMvxCommand _claimCommand;
        /// <summary>
        /// Created on first read and cached in _claimCommand, so later reads return the same
        /// command instance.
        /// </summary>
        public IMvxCommand ClaimClick => _claimCommand ?? (_claimCommand = new MvxCommand(() => _parent.ClaimRecordClick(this._claimItem)));
        public BillingClaim Item =>_claimItem;

        public BillingClaimResponseWrapper(BillingClaim item, BillingClaimViewModel parent) 
        {
            this._claimItem = item;
            _parent = parent;           
        }      
        
    }
}
