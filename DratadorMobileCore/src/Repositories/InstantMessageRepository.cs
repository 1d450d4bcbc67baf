/*
 * Keeps chat messages in the DBChatMessage table through its own SQLiteAsyncConnection on
 * Constants.DBFilePath rather than the base repository connection. Save and delete return true
 * only when SQLite reports affected rows. Errors are written to the console and passed to
 * PostException, and the method then returns false or null.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Repositories
{
    public class InstantMessageRepository : BaseRepository, IInstantMessageRepository
    {
        private SQLiteAsyncConnection conn;
        private static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        public InstantMessageRepository()
        {
            try
            {
                // In sqlite-net the true argument stores DateTime values as ticks.
                conn = new SQLiteAsyncConnection(Constants.DBFilePath, true);
                // If opening or creating fails, the exception is only reported and conn may stay
                // null; the delete methods then skip the query and return false.
                conn.CreateTableAsync<DBChatMessage>().Wait();
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        public async Task<bool> SaveChatMessageAsync(DBChatMessage message)
        {
            try
            {
                if (message == null)
                {
                    throw new Exception("Invalid chat message.");
                }
                // A null message is thrown and caught, so it returns false and is still reported.
                if (await conn.InsertAsync(message).ConfigureAwait(false) == 1)
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.StackTrace);
                PostException(exception);
                return false;
            }
            return false;
        }

        public async Task<bool> DeleteAllChatMessageAsync()
        {
            try
            {
                if (conn != null)
                {
                    // Returns false when the table was already empty, because ExecuteAsync then
                    // reports zero rows deleted.
                    if (await conn.ExecuteAsync("delete from DBChatMessage").ConfigureAwait(false) > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.StackTrace);
                PostException(exception);
                return false;
            }
            return false;
        }

        public async Task<bool> DeleteChatMessageAsync(DBChatMessage message)
        {
            try
            {
                if (conn != null)
                {
                    // DeleteAsync removes the row matching the message's primary key; no match
                    // gives 0 and false.
                    if (await conn.DeleteAsync(message).ConfigureAwait(false) > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.StackTrace);
                PostException(exception);
                return false;
            }
            return false;
        }

        public async Task<List<DBChatMessage>> GetAllChatMessageAsync()
        {
            try
            {
                // Returns null rather than an empty list when there are no rows. A null conn makes
                // the awaited task null, which throws inside the try and also yields null.
                if (await conn?.Table<DBChatMessage>()?.CountAsync() > 0)
                    return await conn?.Table<DBChatMessage>()?.ToListAsync();
                else
                    return null;
            }
            catch (Exception ex)
            {
                PostException(ex);
                return null;
            }
        }
    }
}
