namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// Login repository.
    /// </summary>
    public interface ILoginRepository
    {
    }
}
