using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// My cases service interface
    /// </summary>
    public interface IMyCasesService
    {
        /// <summary>
        /// Gets my cases.
        /// </summary>
        /// <returns>The my cases.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="Page">Page.</param>
        Task<MyCasesResponse> GetMyCases(string MemberId, string Page);
    }
}
