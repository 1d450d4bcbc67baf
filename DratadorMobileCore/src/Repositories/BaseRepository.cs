using System;
using SQLite;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Repositories
{
    /// <summary>
    /// Common base of the local repositories: one sqlite connection on the platform's database file.
    /// </summary>
    public class BaseRepository
    {
        protected SQLiteAsyncConnection repositoryConnection;

        public BaseRepository()
        {
            repositoryConnection = new SQLiteAsyncConnection(Constants.DBFilePath, true);
        }

        /// <summary>
        /// Reports the exception through the main service, as the view models do.
        /// </summary>
        public void PostException(Exception Message)
        {
            MvvmCross.Mvx.IoCProvider.Resolve<Dratador.Mobile.Core.Contracts.Services.IMainService>().PostExceptionInfo(Message);
        }
    }
}
