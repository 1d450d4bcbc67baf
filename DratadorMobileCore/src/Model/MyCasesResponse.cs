/*
 * Holds one page of cases with its paging data and header; the list starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class MyCasesResponse
    {
        public PagingInfo PagingInfo { get; set; }
        public List<MyCases> MyCases { get; set; }
        public Header Header { get; set; }
    }
}
