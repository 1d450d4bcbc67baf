/*
 * Declares async storage of DBChatMessage records: save one, list all, and delete one or all, with
 * saves and deletes returning a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// Instant message repository.
    /// </summary>
    public interface IInstantMessageRepository
    {
        Task<bool> SaveChatMessageAsync(DBChatMessage message);
        Task<bool> DeleteAllChatMessageAsync();
        Task<List<DBChatMessage>> GetAllChatMessageAsync();
        Task<bool> DeleteChatMessageAsync(DBChatMessage message);
    }
}
