namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum DisabilityStatus
    {
        /// <summary>
        /// TOTAL is 1, PARTIAL 2 and OTHER 3, so zero has no name. The upper-case names come first
        /// so ToString gives them, as the server spells disability types (e.g. "PARTIAL").
        /// </summary>
        TOTAL = 1,
        PARTIAL,
        OTHER,
        Total = TOTAL,
        Partial = PARTIAL,
        Other = OTHER
    }
}
