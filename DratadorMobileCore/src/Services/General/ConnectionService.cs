/*
 * Reports internet access from Xamarin.Essentials Connectivity. Every NetworkAccess value other
 * than Internet counts as offline.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Contracts.Services;

namespace Dratador.Mobile.Core.Services.General
{
    public class ConnectionService : IConnectionService
    {
        public async Task<bool> CheckOnline()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet ? true : false;
        }
    }
}
