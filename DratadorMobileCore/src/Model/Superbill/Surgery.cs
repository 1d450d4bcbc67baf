namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// One treatment or procedure row, identified by its CPT code.
    /// </summary>
    public class Surgery : APIResponse
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string CPT { get; set; }
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
        public string Comments { get; set; }
        public long? SupBillDetailsId { get; set; }
        public string SupBillTreatmentSummaryXML { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is 0.
        /// </summary>
        public long ModifiedBy { get; set; }
        public string Notes { get; set; }
        public bool Selected { get; set; }

        public int? BodyPartId { get; set; }
        public int? BodypartSideId { get; set; }
        /// <summary>
        /// Starts as true, so every instance counts as new until it is set otherwise.
        /// </summary>
        public bool IsNew { get; set; } = true;
        /// <summary>
        /// Treatment summary row shape: a sub line is indented; a row with a line item type shows no check mark; Cost is its price.
        /// </summary>
        public bool IsSubLineItem { get; set; }
        public int? VssLineItemType { get; set; }
        public decimal Cost { get; set; }
    }
}
