/*
 * Holds paging counts as non-nullable ints that read zero until set.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PagerInfo
    {
        public int TotalItems { get; set; }

        public int ItemsPerPage { get; set; }

        public int CurrentPage { get; set; }
    }
}
