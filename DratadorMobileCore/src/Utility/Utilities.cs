/*
 * Helpers for going to the login screen, checking connectivity, polling it on a timer and testing
 * the user's roles. RedirectToLoginPage picks PIN entry or the login view from what UserAccount
 * has stored; the timer publishes connectivity through PublishMessage and clears the processing
 * state kept in Constants.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Services.General;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Utility
{
    public class Utilities
    {
        /// <summary>
        /// Opens PIN entry in login mode only when a user name and a PIN are both stored, e.g. user
        /// "ann" with PIN "1234"; a stored user with no PIN, or no user at all, goes to
        /// LoginViewModel. LoginAccount and UserName read the same key, so the two checks differ
        /// only for an empty name.
        /// </summary>
        public async Task RedirectToLoginPage()
        {
            if (UserAccount.LoginAccount != null)
            {
                if (!string.IsNullOrEmpty(UserAccount.UserName))
                {
                    if (!string.IsNullOrEmpty(UserAccount.LoginPIN))
                    {
                        await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PINEntryViewModelParams>(typeof(PinEntryViewModel), new PINEntryViewModelParams { PINScreenType = PINScreenType.Login });
                    }
                    else
                    {
                        await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<LoginViewModel>();
                    }
                }
                else
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(typeof(LoginViewModel));
                }
            }
            else
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(typeof(LoginViewModel));
            }
        }

        /// <summary>
        /// Uses a new ConnectionService on each call rather than one from the IoC container.
        /// </summary>
        public static async Task<bool> IsNetworkConnected()
        {
            return await new ConnectionService().CheckOnline();
        }

        static System.Threading.Timer timer;
        /// <summary>
        /// Disposes any earlier timer so repeated starts leave one running; the first tick comes
        /// after 10 s, then one every 10 s.
        /// </summary>
        public static void StartInternetConnectivityTimer()
        {
            timer?.Dispose();
            timer = new System.Threading.Timer((state) =>
            {
                // The connectivity check runs on its own task and isn't awaited, so the counter
                // logic below runs in the same tick without waiting for it; going offline clears
                // IsContiniousProcessing and publishes a processing-stopped message.
                System.Threading.Tasks.Task.Run(async () =>
                {
                    var onLine = await IsNetworkConnected();
                    new PublishMessage().PublishInternetConnectivityStateChangedMessage(onLine);
                    if (!onLine)
                    {
                        Constants.IsContiniousProcessing = false;
                        new PublishMessage().PublishRequestProcessingChangedMessage(false, "", ToastMessageType.Progress, 3000, false, true, ProgressBarType.LinearProgressBar);
                    }
                });
                // When the counter reaches 6 it is reset to 0 and the increment below makes it 1;
                // a still-set IsContiniousProcessing is then cleared and a processing-stopped
                // message published.
                if (Constants.ProcessingTime.Equals(6)) //check every 60 sec 
                {
                    Constants.ProcessingTime=0;
                    if (Constants.IsContiniousProcessing)
                    {
                        Constants.IsContiniousProcessing = false;
                        new PublishMessage().PublishRequestProcessingChangedMessage(false, "", ToastMessageType.Progress, 3000, false, true, ProgressBarType.LinearProgressBar);

                    }
                }
                Constants.ProcessingTime++;

            }, null, 10000, 10000); // request gets execute every 10 sec

        }

        public static void StopInternetConnectivityTimer()
        {
            timer?.Dispose();
        }

        /// <summary>
        /// Needs UserAccount.User and its Roles to be set; returns true when any role has RoleId 2,
        /// 34, 1 or 56, and false for an empty role list.
        /// </summary>
        public static bool IsAdministartiveRoles()
        {
            if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(2) ||
                  s.RoleId.Equals(34) || s.RoleId.Equals(1) || s.RoleId.Equals(56)).Count() > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
