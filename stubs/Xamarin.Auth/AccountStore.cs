// Stand-in for Xamarin.Auth's account store (the phone's old keychain): an empty store, so there
// is nothing to migrate on this machine.
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Auth
{
    public class Account
    {
        public string Username { get; set; }
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class AccountStore
    {
        public static AccountStore Create() => new AccountStore();

        public IEnumerable<Account> FindAccountsForService(string serviceId) => Enumerable.Empty<Account>();
    }
}
