using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Interface of user data operations
    /// </summary>
    public interface IUserDataService
    {
        /// <summary>
        /// Method which search user
        /// </summary>
        /// <param name="userName">user name of the user</param>
        /// <returns>User object</returns>
        Task<User> SearchUser(string userName);

        /// <summary>
        /// Login method to which authenticate the given user
        /// </summary>
        /// <param name="userName">user name of the user</param>
        /// <param name="password">password of the user</param>
        Task<User> Login(string userName, string password);

        /// <summary>
        /// Method which gets the active user
        /// </summary>
        User GetActiveUser();
    }
}
