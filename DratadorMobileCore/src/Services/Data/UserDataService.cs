/*
 * Forwards user lookups and logins to IUserRepository and remembers the user from the latest Login
 * call. GetActiveUser returns that cached user. It is null before any Login, and also after a
 * login that the repository answered with null.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.Data
{
    public class UserDataService : IUserDataService
    {
        private readonly IUserRepository _userRepository;
        /// <summary>
        /// Overwritten on every Login, including failed ones.
        /// </summary>
        private User _activeUser;

        public UserDataService(IUserRepository userRepository)
        {
            _userRepository = userRepository;
        }

        public async Task<User> SearchUser(string userName)
        {
            return await _userRepository.SearchUser(userName);
        }

        public async Task<User> Login(string userName, string password)
        {
            _activeUser = await _userRepository.Login(userName, password);
            return _activeUser;
        }

        public User GetActiveUser()
        {
            return _activeUser;
        }
    }
}
