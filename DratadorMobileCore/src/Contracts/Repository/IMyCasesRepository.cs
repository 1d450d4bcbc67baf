namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// MyCases repository.
    /// </summary>
    public interface IMyCasesRepository
    {
    }
}
