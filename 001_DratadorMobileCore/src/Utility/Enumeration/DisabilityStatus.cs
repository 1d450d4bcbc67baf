namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum DisabilityStatus
    {
        /// <summary>
        /// Total is 1, Partial 2 and Other 3, so zero has no name.
        /// </summary>
        Total = 1,
        Partial,
        Other
    }
}
