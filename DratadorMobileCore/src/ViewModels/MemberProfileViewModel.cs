/*
 * Loads, edits and removes the signed-in member's profile. Initialize fetches the profile into
 * MemberProfileInfo, which the view binds and edits, and SubmitUserDetailsAsync posts that same
 * object back. A loaded flag makes the fetch happen at most once per view model. Photo upload,
 * photo removal and account deletion each send the stored member id and treat only the generic
 * success code as success. A successful account deletion clears stored credentials and returns to
 * the login screen.
 */
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class MemberProfileViewModel : BaseViewModel, IMemberProfileViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMemberProfileService _memberProfileService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        /// <summary>
        /// Set once a fetch returns a non-null profile; after that GetMemberProfileDeails does
        /// nothing.
        /// </summary>
        private bool _isMemberProfileInfoLoaded;
        private MemberSignUp _memberProfileInfo;

        public MemberProfileViewModel(IMvxMessenger messenger, IDialogService dialogService, IMemberProfileService memberProfileService, IMvxNavigationService mvxNavigationService)
            : base(messenger)
        {
            _dialogService = dialogService;
            _memberProfileService = memberProfileService;
            _mvxNavigationService = mvxNavigationService;
        }

        public async override Task Initialize()
        {
            await base.InitializeAsync();

            await GetMemberProfileDeails();
        }

        #region Public Methods

        /// <summary>
        /// Method to fetch Member Profile Details
        /// </summary>
        public async Task GetMemberProfileDeails()
        {
            try
            {
                // Ensures MemberProfileInfo is non-null while the request is in flight.
                if(MemberProfileInfo == null)
                {
                    MemberProfileInfo = new MemberSignUp();
                }

                if (_isMemberProfileInfoLoaded == false)
                {
                    // If the service returns null, the property becomes null again and the loaded
                    // flag stays false, so the next call fetches again.
                    MemberProfileInfo = await _memberProfileService.GetMemberProfileInfo(Convert.ToInt32(UserAccount.MemberId));

                    if (MemberProfileInfo != null)
                    {
                        _isMemberProfileInfoLoaded = true;
                    }
                }
            }
            catch(Exception ex)
            {
                PostException(ex);
            }
        }

        public MemberSignUp MemberProfileInfo
        {
            get { return _memberProfileInfo; }
            set { SetProperty(ref _memberProfileInfo, value); }
        }
        #endregion

        /// <summary>
        /// Submit the new changed user profile information
        /// </summary>
        /// <returns></returns>
        public async Task SubmitUserDetailsAsync()
        {
            // Nothing is sent when no profile is loaded.
            if (MemberProfileInfo == null)
            {
                return;
            }
            // The member id is overwritten from UserAccount, so the post always targets the
            // signed-in member whatever the bound object held. Exceptions are not caught in this
            // method.
            MemberProfileInfo.MemberId = Convert.ToInt32(UserAccount.MemberId);
            var response = await _memberProfileService.PostMemberProfileInfo(MemberProfileInfo);
            if (response != null)
            {
                if (response.Header != null)
                {
                    if (response.Header.StatusCode == APIStaticErrorCodes.GENERIC_STATIC_API_SUCCESS_OK)
                    {
                        // The alert appears only on success; every other outcome returns silently.
                        await _dialogService.ShowAlertAsync("Profile details saved successfully", " ", " ");
                    }
                }
            }
        }

        /// <summary>
        /// Submit Profile Photo
        /// </summary>
        /// <param name="FileBase64String"></param>
        /// <returns></returns>
        public async Task<MemberPhoto> SubmitUserProfilePhoto(string FileBase64String, string name)
        {
            // The service result is returned unchanged so the caller can inspect it.
            MemberPhoto memberPhoto = new MemberPhoto();
            memberPhoto.Content = FileBase64String;
            memberPhoto.Name = name;
            // MemberId is the stored member id, the same one the removal call uses.
            memberPhoto.MemberId = Convert.ToInt64(UserAccount.MemberId);

            // The local photo name is updated only after the upload succeeds.
            var result = await _memberProfileService.PostMemberProfilePic(memberPhoto);
            // Success requires a non-null result, a non-null header and the generic OK code.
            if (result != null && result.Header != null && result.Header.StatusCode == APIStaticErrorCodes.GENERIC_STATIC_API_SUCCESS_OK)
            {
                UserAccount.User.ProfilePhoto = name;
            }
            return result;
        }

        public async Task<bool> RemoveUserAccount()
        {
            // The device token is sent along with the member id.
            DeviceInfo deviceInfo = new DeviceInfo()
            {
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                DeviceToken = Constants.DeviceToken
            };

            var response = await _memberProfileService.MemberDeleteAccount(deviceInfo);
            if (response != null && response.Header != null)
            {
                // On success the credentials are deleted before navigating to login; any other
                // response returns false and leaves the session as it was.
                if (response.Header.StatusCode.Equals(APIStaticErrorCodes.GENERIC_STATIC_API_SUCCESS_OK))
                {
                    //Delete the credentials
                    UserAccount.DeleteCredentials();

                    //After Deleting, redirect users to login view model
                    await _mvxNavigationService.Navigate<LoginViewModel>();

                    return true;
                }
            }
            return false;
        }

        public async Task<bool> RemoveUserProfilePhoto()
        {
            // Sends the photo name currently stored on the user.
            MemberPhoto memberPhoto = new MemberPhoto()
            {
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                Name = UserAccount.User.ProfilePhoto
            };

            var response = await _memberProfileService.DeleteMemberProfilePhoto(memberPhoto);
            if (response != null)
            {
                if (response.Header != null)
                {
                    // Returns true only for the generic success code;
                    // UserAccount.User.ProfilePhoto is not changed by this method.
                    if (response.Header.StatusCode == APIStaticErrorCodes.GENERIC_STATIC_API_SUCCESS_OK)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public async Task NavigateToUpdatePasswordViewModel()
        {
            await _mvxNavigationService.Navigate<UpdatePasswordViewModel>();
        }

    }
}
