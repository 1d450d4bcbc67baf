/*
 * Stores the signed-in user's credentials and login settings in Xamarin.Essentials SecureStorage,
 * one key per property-name constant, and keeps the User profile in memory only. Getters block on
 * SecureStorage.GetAsync(...).Result and return null for a key that was never written; setters
 * start SetAsync without waiting for it. Flags are stored as "True" or "False" and read back with
 * Convert.ToBoolean, which turns a missing value into false. Add clears the stored set when a user
 * name is present and writes each value again, and MigrateToSecureStorage carries accounts over
 * from the Xamarin.Auth account store.
 */
using System;
using System.Linq;
using MvvmCross;
using MvvmCross.Navigation;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Utility
{
    public class UserAccount
    {
        #region Properties

        public const string propertyUserName = "UserName";
        public const string propertyPassword = "Password";
        public const string propertyToken = "Token";
        public const string propertyLoginPIN = "LoginPIN";
        public const string propertyPINCreationSkipped = "PINCreationSkipped";
        public const string propertyMemberId = "MemberId";
        public const string propertyTouchAuth = "TouchAuth";
        public const string propertyAppPhoneNo = "AppPhoneNo";
        public const string propertyDeviceToken = "DeviceToken";
        public const string propertyPatientId = "PatientId";
        /// <summary>
        /// Backing field for User; it lives only in memory, so DeleteCredentials doesn't clear it.
        /// </summary>
        public static User _user;
        #endregion


        #region Secure storage

        /// <summary>
        /// Migrates to secure storage.
        /// </summary>
        public static async void MigrateToSecureStorage()
        {
            // Takes the first account saved under the service name, or null when there is none,
            // and hands it to the migration.
            var Account_Store = Xamarin.Auth.AccountStore.Create();
            var account = Account_Store.FindAccountsForService("Dratador").FirstOrDefault();
            await SecureStorageAccountStore.MigrateAllAccountsAsync("Dratador", account);
        }
        #endregion
        /// <summary>
        /// Add the specified MemberId, UserName, Password, Token, PIN, AppPhoneNo and PINCreationSkipped.
        /// </summary>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="UserName">User name.</param>
        /// <param name="Password">Password.</param>
        /// <param name="Token">Token.</param>
        /// <param name="PIN">PIN.</param>
        /// <param name="AppPhoneNo">App phone no.</param>
        /// <param name="PINCreationSkipped">If set to <c>true</c> PIN creation skipped.</param>
        public static async void Add(string MemberId, string UserName, string Password, string Token, string PIN = "", string AppPhoneNo = "", bool PINCreationSkipped = false, bool TouchAuth = false, string PatientId = null)
        {
            // Being async void, Add returns to its caller at the first pending await and can't be
            // awaited, so a read right after it may not see the new values. The clear runs only
            // when a user name is stored; without one, keys not rewritten below, such as
            // PatientId, keep earlier values, and when it runs it also drops keys Add never
            // writes, such as DeviceToken.
            DeleteCredentials();
            
            await SecureStorage.SetAsync(propertyUserName, UserName);
            await SecureStorage.SetAsync(propertyPassword, Password);
            await SecureStorage.SetAsync(propertyToken, Token);
            await SecureStorage.SetAsync(propertyLoginPIN, PIN);
            // Convert.ToString gives "True" or "False", the text the bool getters parse.
            await SecureStorage.SetAsync(propertyPINCreationSkipped, Convert.ToString(PINCreationSkipped));
            await SecureStorage.SetAsync(propertyMemberId, MemberId);
            await SecureStorage.SetAsync(propertyTouchAuth, Convert.ToString(TouchAuth));
            await SecureStorage.SetAsync(propertyAppPhoneNo, AppPhoneNo);
            // Skipped when null, so PatientId reads back as null only if the clear above ran.
            if (PatientId != null)
                await SecureStorage.SetAsync(propertyPatientId, PatientId);

        }

        /// <summary>
        /// Updates the value.
        /// </summary>
        /// <param name="PropertyName">Property name.</param>
        /// <param name="PropertyValue">Property value.</param>
        static void UpdateValue(string PropertyName, string PropertyValue)
        {
            SecureStorage.SetAsync(PropertyName, PropertyValue);
        }


       /// <summary>
       /// Deletes the credentials.
       /// </summary>
        public static void DeleteCredentials()
        {
            // LoginAccount reads the user-name key, so nothing is removed when no user name is
            // stored; otherwise RemoveAll clears every key the app saved in secure storage, not
            // only the ones named here.
            if (LoginAccount != null)
            {
                SecureStorage.RemoveAll();
            }
        }


        /// <summary>
        /// Reads the same key as UserName and serves as the check for whether any user is stored.
        /// </summary>
        public static string LoginAccount
        {
            get
            {
                return SecureStorage.GetAsync(propertyUserName).Result;
            }
        }

        public static string MemberId
        {
            get
            {
                return SecureStorage.GetAsync(propertyMemberId).Result;
            }
            set
            {
                SecureStorage.SetAsync(propertyMemberId, value);
            }
        }

        public static string PatientId
        {
            get
            {
                return SecureStorage.GetAsync(propertyPatientId).Result;
            }
            set
            {
                SecureStorage.SetAsync(propertyPatientId, value);
            }
		}
        public static string UserName
        {
            get
            {
                return SecureStorage.GetAsync(propertyUserName).Result;
            }
        }
        public static string Password
        {
            get
            {
                return SecureStorage.GetAsync(propertyPassword).Result;
            }
        }

        public static string LoginPIN
        {
            get
            {
                return SecureStorage.GetAsync(propertyLoginPIN).Result;
            }
            set
            {
                SecureStorage.SetAsync(propertyLoginPIN, value);
            }
        }

        public static string Token
        {
            get
            {
                return SecureStorage.GetAsync(propertyToken).Result;
            }
            set
            {
                SecureStorage.SetAsync(propertyToken, value);
            }
        }

        /// <summary>
        /// A missing value gives false; text other than "True" or "False" (in any letter case)
        /// makes Convert.ToBoolean throw FormatException.
        /// </summary>
        public static bool PINCreationSkipped
        {
            get
            {
                return Convert.ToBoolean(SecureStorage.GetAsync(propertyPINCreationSkipped).Result);
            }
        }

        public static string AppPhoneNo
        {
            get
            {
                return SecureStorage.GetAsync(propertyAppPhoneNo).Result;
            }
        }

        public static bool TouchAuth
        {
            get
            {
                return Convert.ToBoolean(SecureStorage.GetAsync(propertyTouchAuth).Result);
            }
            set
            {
                // Writes the same text Convert.ToString(bool) produces in Add, so the getter
                // parses values from either path.
                SecureStorage.SetAsync(propertyTouchAuth, value ? "True" : "False");
            }
        }

        public static User User
        {
            get { return _user; }
            set { _user = value; }
		}
    }
}
