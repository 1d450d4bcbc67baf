/*
 * Holds paging counts as nullable longs; TotalPages is stored as given, not computed from the
 * others.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PagingInfo
    {
        public long? CurrentPage { get; set; }
        public long? ItemsPerPage { get; set; }
        public long? TotalItems { get; set; }
        public long? TotalPages { get; set; }
    }
}
