/*
 * Validates a new password and its confirmation, typed into the bound Password and ConfirmPassword
 * properties, and sends the change to the member profile service for the signed-in member.
 * UpdatePasswordCommand runs UpdatePassword, which trims both fields and then checks, in this
 * order, that they are non-empty, that they are equal, that the password has at least eight
 * characters and that it fits the pattern, before it posts the change. Each failed check shows an
 * alert and returns false, and any exception goes to PostException and also returns false. On a
 * success status the view model sets IsLogOutSelected, shows a confirmation and navigates to the
 * login screen.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.ViewModels
{
    public class UpdatePasswordViewModel : BaseViewModel, IUpdatePasswordViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMemberProfileService _memberProfileService;
        private IMvxCommand _updatePasswordCommand;
        private string _newPassword, _confirmPassword;

        public UpdatePasswordViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService, IMemberProfileService memberProfileService)
            : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _memberProfileService = memberProfileService;
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        public virtual IMvxCommand UpdatePasswordCommand
        {
            get
            {
                // The command is built on first read and then cached, so the view always binds to
                // one instance. Because the lambda is async, Execute returns before UpdatePassword
                // finishes, and the bool result is dropped.
                _updatePasswordCommand = _updatePasswordCommand ?? new MvxCommand(async () =>await UpdatePassword());
                return _updatePasswordCommand;
            }
        }
        
        public async Task<bool> UpdatePassword()
        {
            try
            {
                // Trimming writes back through the setters, so the bound fields show the trimmed
                // text. Input of only spaces becomes empty and fails the emptiness check below.
                if (Password != null)
                    Password = Password.Trim();
                if (ConfirmPassword != null)
                    ConfirmPassword = ConfirmPassword.Trim();
                if (!string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(ConfirmPassword))
                {
                    // String.Equals here is an ordinal, case-sensitive comparison, so "Abc" and
                    // "abc" do not match.
                    if (!Password.Equals(ConfirmPassword))
                    {
                        await _dialogService.ShowAlertAsync("Password and Confirm Password does not match.", "Alert!", "OK");
                        return false;
                    }
                    if (Password.Length >= 8)
                    {
                        var password = Password.Trim();
                        // The lookahead needs 8 to 16 characters with no whitespace. Either
                        // alternative then needs a digit, an uppercase letter and a character that
                        // is neither a word character nor whitespace. The second alternative
                        // leaves out the lowercase test, so a lowercase letter is not required.
                        // For example, "Abcdefg1!" matches and "Abcdefgh1" fails because it has no
                        // symbol. A 17-character password passes the length check above but fails
                        // here. An underscore counts as a word character, so it does not meet the
                        // symbol rule.
                        var r  = new System.Text.RegularExpressions.Regex(@"(?=^[^\s]{8,16}$)((?=.*\d)(?=.*[A-Z])(?=.*[^\w\d\s])(?=.*?[a-z])|(?=.*\d)(?=.*[A-Z])(?=.*[^\w\d\s]))^.*");

                        if (!r.IsMatch(password))
                        {
                            await _dialogService.ShowAlertAsync("Please check the instruction for the password.", "Alert!", "OK");
                            return false;
                        }
                      
                        UpdatePassword p = new UpdatePassword();  
                        // A member id that Convert cannot turn into an Int32 throws, and the catch
                        // below then returns false.
                        p.MemberId = Convert.ToInt32(UserAccount.MemberId);
                        p.Password = Password;
                        var response = await _memberProfileService.UpdatePassword(p);
                       // Any response that does not have a header whose status equals
                       // HttpStatusCodes.Success falls through to the generic failure alert.
                       if(response!=null && response.Header!=null && response.Header.StatusCode==(int)HttpStatusCodes.Success)
                        {
                            IsLogOutSelected = true;
                            await _dialogService.ShowAlertAsync("Password updated successfully", " ", " ");
                            await _mvxNavigationService.Navigate<LoginViewModel>();
                            return true;
                        }
                       

                        await _dialogService.ShowAlertAsync("Something went wrong, try after sometimes ", " ", " ");
                        return false;
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync("Password should contains 8 characters.", "Alert!", "OK");
                        return false;
                    }
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please enter the Password", "Alert!", "OK");
                    return false;
                }

            }
            catch (Exception ex)
            {
                PostException(ex);
                return false;
            }
        }

        public string Password
        {
            get { return _newPassword; }
            set
            {
                SetProperty(ref _newPassword, value);
            }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                SetProperty(ref _confirmPassword, value);
            }
        }


        public bool IsLogOutSelected { get; set; }
    }
}
