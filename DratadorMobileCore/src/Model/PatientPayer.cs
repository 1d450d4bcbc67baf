/*
 * Holds one payer coverage record for a patient: carrier, ids, case number and an optional
 * validity window. The nested payer object and the header start null.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class PatientPayer
    {
        public int? Id { get; set; }
        public long? PatientId { get; set; }
        public string Carrier { get; set; }
        public string InsuranceId { get; set; }
        public string GroupId { get; set; }
        public DateTime? EffectiveFrom { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string WCB { get; set; }
        public string CarrierCaseNumber { get; set; }
        public Payer payer { get; set; }
        public Header Header { get; set; }
    }
}
