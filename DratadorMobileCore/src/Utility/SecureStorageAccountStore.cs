/*
 * Keeps Xamarin.Auth accounts as a JSON list in Xamarin.Essentials SecureStorage, under one key
 * per service id. It also copies selected account properties into their own SecureStorage keys
 * once. SaveAsync reads the list through FindAccountsForServiceAsync, updates it and writes the
 * whole list back. MigrateAllAccountsAsync guards its copy with a stored flag.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Auth;
using Xamarin.Essentials;

namespace Dratador.Mobile.Core.Utility
{
    public class SecureStorageAccountStore
    {
        static public async Task SaveAsync(Account account, string serviceId)
        {
            var accounts = await FindAccountsForServiceAsync(serviceId);
            // Removes any account with the same Username so each user appears once, and the new
            // account is appended at the end.
            accounts.RemoveAll(a => a.Username == account.Username);
            accounts.Add(account);

            var json = JsonConvert.SerializeObject(accounts);
            await SecureStorage.SetAsync(serviceId, json);
        }

        static public async Task<List<Account>> FindAccountsForServiceAsync(string serviceId)
        {
            var json = await SecureStorage.GetAsync(serviceId);

            List<Account> accts;
            // Any exception from deserializing, such as one caused by malformed JSON, yields an
            // empty list instead.
            try
            {
                accts = JsonConvert.DeserializeObject<List<Account>>(json);
            }
            catch
            {
                accts = new List<Account>();
            }
            return accts;
        }

        static public async Task MigrateAllAccountsAsync(string serviceId, Account accountStore)
        {
            if (await SecureStorage.GetAsync("XamarinAuthAccountStoreMigrated") == "1")
            {
                return;
            }

            await FindAccountsForServiceAsync(serviceId);


            await SetIfPresentAsync(accountStore, "UserName");
            await SetIfPresentAsync(accountStore, "Password");
            await SetIfPresentAsync(accountStore, "Token");
            await SetIfPresentAsync(accountStore, "LoginPIN");
            await SetIfPresentAsync(accountStore, "PINCreationSkipped");
            await SetIfPresentAsync(accountStore, "MemberId");
            await SetIfPresentAsync(accountStore, "TouchAuth");
            await SetIfPresentAsync(accountStore, "AppPhoneNo");

            // The flag is written only after all copies, so a failure midway leaves it unset and
            // the next call repeats the migration.
            await SecureStorage.SetAsync("XamarinAuthAccountStoreMigrated", "1");
        }

        private static async Task SetIfPresentAsync(Account account, string key)
        {
            // Skips a null account, missing Properties, an absent key or a null value, so only
            // real values overwrite stored keys.
            if (account?.Properties != null && account.Properties.TryGetValue(key, out var value) && value != null)
            {
                await SecureStorage.SetAsync(key, value);
            }
        }
    }
}
