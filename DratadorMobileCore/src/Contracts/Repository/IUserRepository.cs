/*
 * Declares an async user lookup by name and a login by name and password, both returning User.
 */
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// User repository.
    /// </summary>
    public interface IUserRepository
    {
        Task<User> SearchUser(string userName);
        Task<User> Login(string userName,string password);
    }
}
