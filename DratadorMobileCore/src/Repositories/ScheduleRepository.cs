/*
 * Internal schedule repository that declares nothing beyond its BaseRepository base and empty
 * constructor.
 */
using Dratador.Mobile.Core.Contracts.Repository;

namespace Dratador.Mobile.Core.Repositories
{
    internal class ScheduleRepository : BaseRepository, IScheduleRepository
    {
        public ScheduleRepository()
        {
        }
    }
}
