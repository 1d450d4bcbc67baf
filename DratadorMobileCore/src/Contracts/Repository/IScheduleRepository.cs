namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// Schedule repository.
    /// </summary>
    public interface IScheduleRepository
    {
    }
}
