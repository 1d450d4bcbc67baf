/*
 * Parameter object of a claim status id string and an optional from and to date, each nullable.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class BillingClaimViewModelParams
    {
        public String ClaimStatusId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
