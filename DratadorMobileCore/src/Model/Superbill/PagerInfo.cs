namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Paging state. Page count is derived, e.g. 45 items at 20 per page gives 3 pages, the last
    /// with 5.
    /// </summary>
    public class PagerInfo : APIResponse
    {
        /// <summary>
        /// Property used to hold the total number of items.
        /// </summary>
        public int TotalItems { get; set; }

        /// <summary>
        /// Property used to hold the number of items per page.
        /// </summary>
        public int ItemsPerPage { get; set; }

        /// <summary>
        /// Property used to hold the current page number.
        /// </summary>
        public int CurrentPage { get; set; }
    }
}
