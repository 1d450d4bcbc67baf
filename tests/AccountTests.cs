using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using Xunit;

namespace Dratador.Tests
{
    public class AccountTests : AppTestBase
    {
        public AccountTests(StandInFixture fixture) : base(fixture) { }

        /// <summary>Waits until the given screen is visible (a first request may take a while).</summary>
        async Task WaitFor(string screen)
        {
            for (var i = 0; i < 100 && Screen != screen; i++)
                await Task.Delay(100);
            await Session.SettleAsync();
        }

        /// <summary>Runs a command and waits for the alert it shows.</summary>
        async Task<string> AlertOf(string command)
        {
            var before = Session.Setup.Dialogs.Shown.Count;
            await Session.Run(command);
            for (var i = 0; i < 100 && Session.Setup.Dialogs.Shown.Count == before; i++)
                await Task.Delay(100);
            return LastAlert;
        }

        async Task SignUp(string firstName = "Sam", string lastName = "Lee", string countryCode = "+1", string phone = "5550100404", string email = null)
        {
            Session.Set("IsLoginOrSignUp", "true");
            Session.Set("FirstName", firstName);
            Session.Set("LastName", lastName);
            Session.Set("CountryCode", countryCode);
            Session.Set("PhoneNumber", phone);
            Session.Set("EmailID", email ?? "null");
            await Session.Run("LoginCommand");
        }

        async Task<bool> SubmitOtp(string code)
        {
            for (var i = 0; i < 4; i++)
                Session.Set("Code" + (i + 1), code.Length > i ? code[i].ToString() : "null");
            return (bool)await Session.Call("SubmitWithOTPDetails");
        }

        async Task SignUpAndVerify()
        {
            await StartApp();
            await SignUp();
            await WaitFor("UserOTPViewModel");
            Assert.True(await SubmitOtp("1234"));
            await WaitFor("ScheduleViewModel");
        }

        async Task SignInToHome(string user = "drsmith")
        {
            await SignInSkippingPin(user);
            await Session.Back();
        }

        static List<string> Titles(object items) => ((IEnumerable<MenuItem>)items).Select(m => m.Title).ToList();

        [Fact]
        public async Task SignUpSendsTheFormAndTheOtpOpensTheHome()
        {
            await StartApp();
            await SignUp(email: "sam.lee@example.com");
            await WaitFor("UserOTPViewModel");
            var sent = Api.Received.Single(r => r.Path == "/api/Account/SignUp");
            Assert.Contains("\"AppPhoneNo\":\"5550100404\"", sent.Body);
            Assert.Contains("\"Email\":\"sam.lee@example.com\"", sent.Body);
            Assert.Equal("5550100404", Session.Get("AppPhoneNumber"));

            Assert.True((bool)await Session.Call("ResendOtp"));
            Assert.Equal("OTP Request has been sent successfully.", LastAlert);
            Assert.Contains(Api.Received, r => r.Path == "/api/Account/ResendOTP" && r.QueryString.Contains("memberId=2002"));

            Assert.True(await SubmitOtp("1234"));
            await WaitFor("ScheduleViewModel");
            Assert.Contains(Session.Setup.Presenter.Stack, v => v is MainViewModel);
            Assert.Equal("2002", UserAccount.MemberId);
            Assert.Equal("", UserAccount.UserName);
        }

        [Fact]
        public async Task SignUpChecksNamePhoneAndEmail()
        {
            await StartApp();
            var mistakes = new[]
            {
                (new[] { "", "Lee", "+1", "5550100404", null }, "Please enter the FirstName"),
                (new[] { "Sam", " ", "+1", "5550100404", null }, "Please enter the LastName"),
                (new[] { "Sam", "Lee", "", "5550100404", null }, "Please enter the CountryCode"),
                (new[] { "Sam", "Lee", "+1", "", null }, "Please enter the PhoneNumber"),
                (new[] { "Sam", "Lee", "+1", "55501", null }, "Please enter the 10 digit PhoneNumber"),
                (new[] { "Sam", "Lee", "+1", "0000000000", null }, "Please enter the valid PhoneNumber"),
                (new[] { "Sam", "Lee", "+1", "5550100404", "sam.lee@example" }, "Please enter the valid Email"),
            };
            foreach (var (form, alert) in mistakes)
            {
                await SignUp(form[0], form[1], form[2], form[3], form[4]);
                Assert.Equal(alert, LastAlert);
            }
            Assert.Equal("LoginViewModel", Screen);
            Assert.DoesNotContain(Api.Received, r => r.Path == "/api/Account/SignUp");
        }

        [Fact]
        public async Task OtpRefusesAnEmptyOrWrongCodeAndWarnsOnTheThirdMiss()
        {
            await StartApp();
            await SignUp();
            await WaitFor("UserOTPViewModel");

            Assert.False(await SubmitOtp(""));
            Assert.Equal("Please enter OTP", LastAlert);
            Assert.False(await SubmitOtp("9999"));
            Assert.Equal("Please enter a valid OTP", LastAlert);
            Assert.Null(Session.Get("Code1"));
            await SubmitOtp("9998");
            Assert.False(await SubmitOtp("9997"));
            Assert.Equal("You enter invalid OTP 3 times please enter resend button", LastAlert);
            Assert.Equal("UserOTPViewModel", Screen);
        }

        [Fact]
        public async Task AfterThreeMissesAResentOtpOpensTheHome()
        {
            await StartApp();
            await SignUp();
            await WaitFor("UserOTPViewModel");
            await SubmitOtp("9999");
            await SubmitOtp("9998");
            await SubmitOtp("9997");
            Assert.True((bool)await Session.Call("ResendOtp"));
            Assert.True(await SubmitOtp("1234"));
            await WaitFor("ScheduleViewModel");
        }

        [Fact]
        public async Task APhoneRegisteredSessionResumesWithANewToken()
        {
            await SignUpAndVerify();
            Assert.DoesNotContain(Api.Received, r => r.Path == "/api/Account/GetUserToken");
            await StartApp();
            await WaitFor("ScheduleViewModel");
            Assert.Contains(Session.Setup.Presenter.Stack, v => v is MainViewModel);
            Assert.Contains(Api.Received, r => r.Path == "/api/Account/GetUserToken" && r.QueryString.Contains("MemberId=2002") && r.QueryString.Contains("AppPhoneNo=5550100404"));
        }

        [Fact]
        public async Task SideMenuShowsThePhotoOpensMessageCentreAndLogsOut()
        {
            await StartApp();
            await SignIn();
            await WaitFor("PinEntryViewModel");
            await EnterPin("1234");
            await EnterPin("1234");
            await WaitFor("DashboardViewModel");
            await Session.Back();
            await Session.Call("ShowMenu");
            Assert.Equal("MenuViewModel", Screen);
            Assert.Equal(new[] { "Dashboard", "Schedules", "Billing Claims", "Instant Message", "Message Centre", "Manual Dictation", "External Attachment", "Logout" }, Titles(Session.Get("MenuItems")));

            await Session.Call("LoadMemberProfilePhoto");
            Assert.Equal("drsmith.png", Session.Get("ProfilePhotoName"));
            Assert.NotNull(Session.Get("ProfilePhotoContent"));
            Assert.Contains(Api.Received, r => r.Path == "/api/Account/DownloadMemberPhoto/" && r.QueryString.Contains("memberId=1001"));

            await Session.Run("MenuItemSelectCommand", "MenuItems[4]");
            Assert.Equal(new[] { "Inbox", "Sent", "Drafts" }, Titles(Session.Get("MenuItems")).Skip(5).Take(3));

            await Session.Run("MenuItemSelectCommand", "MenuItems[10]");
            await WaitFor("LoginViewModel");
            Assert.Equal("LoginViewModel", Screen);
            await StartApp();
            Assert.Equal("PinEntryViewModel", Screen);
        }

        [Fact]
        public async Task SettingsLogoutForgetsAPhoneRegisteredAccount()
        {
            await SignUpAndVerify();
            await Session.Back();
            await Session.Call("ShowSettingsMenu");
            Assert.Equal("SettingsViewModel", Screen);
            await Session.Call("LogoutMenuCliked");
            Assert.Equal("LoginViewModel", Screen);
            Assert.Null(UserAccount.LoginAccount);
            Assert.Null(UserAccount.MemberId);
        }

        [Fact]
        public async Task ChangePasswordChecksTheEntriesAndSendsTheNewOne()
        {
            await SignInToHome();
            await Session.Call("ShowSettingsMenu");
            await Session.Run("SettingMenuItemSelectCommand", "MenuItems[0]");
            Assert.Equal("UpdatePasswordViewModel", Screen);

            var mistakes = new[]
            {
                ("", "", "Please enter the Password"),
                ("Passw0rd!2", "Passw0rd!3", "Password and Confirm Password does not match."),
                ("Pa0!", "Pa0!", "Password should contains 8 characters."),
                ("passw0rd!2", "passw0rd!2", "Please check the instruction for the password."),
            };
            foreach (var (password, confirm, alert) in mistakes)
            {
                Session.Set("Password", password);
                Session.Set("ConfirmPassword", confirm);
                Assert.False((bool)await Session.Call("UpdatePassword"));
                Assert.Equal(alert, LastAlert);
            }

            Session.Set("Password", " Passw0rd!2 ");
            Session.Set("ConfirmPassword", "Passw0rd!2");
            Assert.True((bool)await Session.Call("UpdatePassword"));
            var sent = Api.Received.Single(r => r.Path == "/api/Account/UpdateProfilePassword");
            Assert.Contains("\"MemberId\":1001", sent.Body);
            Assert.Contains("\"Password\":\"Passw0rd!2\"", sent.Body);
            Assert.Contains("Password updated successfully", Session.Setup.Dialogs.Shown);
            Assert.Equal("LoginViewModel", Screen);
        }

        [Fact]
        public async Task ChangePinNeedsFourDigitsRefusesAReusedPinAndStoresTheNewOne()
        {
            await SignInToHome();
            await Session.Call("ShowSettingsMenu");
            await Session.Run("SettingMenuItemSelectCommand", "MenuItems[1]");
            Assert.Equal("UpdatePinViewModel", Screen);

            Session.Set("Code1", "5");
            Assert.Equal("Please enter the pin", await AlertOf("UpdatePinCommand"));

            foreach (var (i, d) in new[] { (1, "1"), (2, "1"), (3, "1"), (4, "1") })
                Session.Set("Code" + i, d);
            Assert.Equal("Latest PIN should not be same as last three pin.", await AlertOf("UpdatePinCommand"));
            Assert.Null(Session.Get("Code4"));

            foreach (var (i, d) in new[] { (1, "1"), (2, "2"), (3, "3"), (4, "4") })
                Session.Set("Code" + i, d);
            Assert.Equal("Pin updated successfully.", await AlertOf("UpdatePinCommand"));
            Assert.Equal("PinEntryViewModel", Screen);
            Assert.Contains(Api.Received, r => r.Path == "/api/Account/GenerateMemberPin" && r.Body.Contains("\"Pin\":\"1234\""));
            // the fingerprint sign-in sends the stored PIN
            await Session.Call("ValidateFingerPrint");
            await WaitFor("DashboardViewModel");
            Assert.Equal("DashboardViewModel", Screen);
            Assert.Contains("Pin=1234&IsFingerPrintValidation=True", Query("/api/Account/ValidatePin"));
        }

        [Fact]
        public async Task MemberProfileLoadsSavesThePhotoAndDeletesTheAccount()
        {
            await SignInToHome();
            await Session.Call("ShowMenu");
            await Session.Call("ProfileImagelClick");
            Assert.Equal("MemberProfileViewModel", Screen);
            var profile = (MemberSignUp)Session.Get("MemberProfileInfo");
            Assert.Equal("John", profile.FirstName);

            profile.FirstName = "Johnny";
            await Session.Call("SubmitUserDetailsAsync");
            Assert.Equal("Profile details saved successfully", LastAlert);
            Assert.Contains("\"FirstName\":\"Johnny\"", Api.Received.Single(r => r.Path == "/api/Account/PostMemberProfileInfo").Body);

            await Session.Call("SubmitUserProfilePhoto", "iVBORw0KGgo=", "Johnny-1.png");
            var photo = Api.Received.Single(r => r.Path == "/api/Account/PostMemberPhotoData").Body;
            Assert.Contains("\"Content\":\"iVBORw0KGgo=\"", photo);
            Assert.Contains("\"MemberId\":1001", photo);
            Assert.True((bool)await Session.Call("RemoveUserProfilePhoto"));
            Assert.Contains("Johnny-1.png", Api.Received.Single(r => r.Path == "/api/Account/DeleteMemberPhoto").Body);

            Assert.True((bool)await Session.Call("RemoveUserAccount"));
            Assert.Contains("\"MemberId\":1001", Api.Received.Single(r => r.Path == "/api/Account/DeleteAccount").Body);
            Assert.Equal("LoginViewModel", Screen);
            Assert.Null(UserAccount.LoginAccount);
        }

        [Fact]
        public async Task SettingsMenusOpenTheirScreensAndTheTabOrderIsSaved()
        {
            await SignInToHome();
            await Session.Call("ShowSettingsMenu");
            Assert.Equal(new[] { "Change Password", "Change Pin", "Menu Configuration" }, Titles(Session.Get("MenuItems")));
            await Session.Run("SettingMenuItemSelectCommand", "MenuItems[2]");
            Assert.Equal("TabMenuViewModel", Screen);
            var tabs = (List<TabMenuItem>)Session.Get("TabMenuList");
            Assert.Equal(new[] { "Home", "My_Schedule", "TeleMedicine", "Patients", "Claims" }, tabs.Take(5).Select(t => t.MenuName));
            Assert.Equal(1000, tabs[4].SelectedOrderNo);

            var chosen = new[] { tabs[4], tabs[0], tabs[1], tabs[2] }.ToList();
            Assert.True(await ((TabMenuViewModel)Session.Current).PostTabMenuItems(chosen));
            var sent = Api.Received.Single(r => r.Path == "/api/Admin/PostTabMenuItems").Body;
            Assert.Contains("\"MemberId\":1001", sent);
            Assert.Contains("\"MenuName\":\"Claims\"", sent);
            Assert.DoesNotContain("\"MenuName\":\"Patients\"", sent);

            await Open<ProviderSettingsViewModel>();
            var screens = new Dictionary<int, string>
            {
                [0] = "AccountSettingsViewModel", [1] = "NotificationSettingsViewModel", [2] = "SecuritySettingsViewModel",
                [3] = "LocationServicesViewModel", [4] = "TabMenuViewModel", [5] = "LegalViewModel", [6] = "ContactUsViewModel",
            };
            foreach (var item in screens)
            {
                await Session.Run("SettingMenuItemSelectCommand", $"MenuItems[{item.Key}]");
                Assert.Equal(item.Value, Screen);
                if (item.Value == "SecuritySettingsViewModel")
                {
                    await Session.Run("SettingMenuItemSelectCommand", "MenuItems[1]");
                    Assert.Equal("CurrentPasswordViewModel", Screen);
                    await Session.Call("OnSelectAccountSettingsNavigation");
                    Assert.Equal("AccountSettingsViewModel", Screen);
                    await Session.Back();
                    await Session.Back();
                    await Session.Run("SettingMenuItemSelectCommand", "MenuItems[2]");
                    Assert.Equal("UpdatePinViewModel", Screen);
                    await Session.Back();
                }
                if (item.Value == "LocationServicesViewModel")
                {
                    await Session.Call("OnSelectAccountSettingsNavigation");
                    Assert.Equal("AccountSettingsViewModel", Screen);
                    await Session.Back();
                }
                if (item.Value == "ContactUsViewModel")
                {
                    await Session.Run("ContactUsMenuItemSelectCommand", "MenuItems[1]");
                    Assert.Equal("MessageUsViewModel", Screen);
                    await Session.Back();
                }
                await Session.Back();
                Assert.Equal("ProviderSettingsViewModel", Screen);
            }
        }
    }
}
