/*
 * Public repository for cases that declares nothing beyond its BaseRepository base and empty
 * constructor.
 */
using Dratador.Mobile.Core.Contracts.Repository;

namespace Dratador.Mobile.Core.Repositories
{
    public class MyCasesRepository : BaseRepository, IMyCasesRepository
    {
        public MyCasesRepository()
        {
        }
    }
}
