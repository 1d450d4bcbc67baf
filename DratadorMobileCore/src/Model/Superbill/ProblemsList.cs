using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// List Episode Problems class contains the parameters of a list of Episode Problems.
    /// </summary>
    public class ProblemsList : APIResponse
    {
        /// <summary>
        /// Starts empty so a search without matches returns an empty list.
        /// </summary>
        public ProblemsList()
        {
            Problems = new List<ProblemMaster>();
        }

        /// <summary>
        /// Property that contains the list Problem Masters.
        /// </summary>
        public List<ProblemMaster> Problems { get; set; }

        /// <summary>
        /// Property that holds paging info for problem master.
        /// </summary>
        public PagerInfo PagingInfo { get; set; }
    }
}
