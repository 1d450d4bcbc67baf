/*
 * Internal login repository that adds no members beyond its BaseRepository base.
 */
using Dratador.Mobile.Core.Contracts.Repository;


namespace Dratador.Mobile.Core.Repositories
{
    internal class LoginRepository : BaseRepository, ILoginRepository
    {
        public LoginRepository()
        { }
    }
}
