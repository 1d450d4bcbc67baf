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
            accounts.RemoveAll(a => a.Username == account.Username);
            accounts.Add(account);

            var json = JsonConvert.SerializeObject(accounts);
            await SecureStorage.SetAsync(serviceId, json);
        }

        static public async Task<List<Account>> FindAccountsForServiceAsync(string serviceId)
        {
            var json = await SecureStorage.GetAsync(serviceId);

            List<Account> accts;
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

            await SecureStorage.SetAsync("XamarinAuthAccountStoreMigrated", "1");


            await FindAccountsForServiceAsync(serviceId);


            await SecureStorage.SetAsync("UserName", accountStore?.Properties["UserName"]);
            await SecureStorage.SetAsync("Password", accountStore?.Properties["Password"]);
            await SecureStorage.SetAsync("Token", accountStore?.Properties["Token"]);
            await SecureStorage.SetAsync("LoginPIN", accountStore?.Properties["LoginPIN"]);
            await SecureStorage.SetAsync("PINCreationSkipped", accountStore?.Properties["PINCreationSkipped"]);
            await SecureStorage.SetAsync("MemberId", accountStore?.Properties["MemberId"]);
            await SecureStorage.SetAsync("TouchAuth", accountStore?.Properties["TouchAuth"]);
            await SecureStorage.SetAsync("AppPhoneNo", accountStore?.Properties["AppPhoneNo"]);
        }
    }
}
