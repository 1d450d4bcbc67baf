using System.Threading.Tasks;
namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Connection service.
    /// </summary>
    public interface IConnectionService
    {
        /// <summary>
        /// Checks the online.
        /// </summary>
        /// <returns>The online.</returns>
        Task<bool> CheckOnline();
    }
}
