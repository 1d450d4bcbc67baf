/*
 * Presents a patient's profile menu and manages the patient's profile photo. The constructor fills
 * MenuItems once with five entries, each pairing a title with a view model type and a
 * ProfileMenuOption. Selecting an entry maps that type back to a typed navigation call. The photo
 * methods read the member id and current photo name from UserAccount and call
 * IPatientProfileService, counting a response as successful only when it, its Header and a
 * matching status code are all present. A successful load or upload writes the photo name back to
 * UserAccount.User.ProfilePhoto, and that is the name the next upload or removal sends.
 */
using ModernHttpClient;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using Dratador.Mobile.Core.Model;
using System.Collections.ObjectModel;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Contracts.Services;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.ViewModel;
using System.Net.Http;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility.Enumeration;
using System.Net;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientProfileMenuViewModel : BaseViewModel, IPatientProfileMenuViewModel
    {
        private readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IPatientProfileService _patientProfileService;
        /// <summary>
        /// Each read of this property builds a new MvxCommand bound to OnProfileMenuEntrySelect, so
        /// a binding that reads it more than once holds separate command instances.
        /// </summary>
        public MvxCommand<MenuItem> ProfileMenuItemSelectCommand
        {
            get
            {
                return new MvxCommand<MenuItem>(OnProfileMenuEntrySelect);
            }
        }
        public ObservableCollection<MenuItem> MenuItems { get; }
        public PatientProfileMenuViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _patientProfileService = patientProfileService;
            // The collection is created before CreateProfileMenuItems runs, because that method
            // clears it and adds to it.
            MenuItems = new ObservableCollection<MenuItem>();
            CreateProfileMenuItems();
        }

        public override async Task Initialize()
        {

            await base.Initialize();
        }

        /// <summary>
        /// Clearing first means a repeated call rebuilds exactly the five entries instead of
        /// appending duplicates. All entries start with IsSelected false and appear in the order
        /// they are added.
        /// </summary>
        private void CreateProfileMenuItems()
        {
            MenuItems.Clear();
            MenuItems.Add(new MenuItem { Title = "Body Measurements", ViewModelType = typeof(BodyMeasurementsViewModel), ProfileMenuOption = ProfileMenuOption.BodyMeasurements, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Demographic Information", ViewModelType = typeof(PatientDemographicsViewModel), ProfileMenuOption = ProfileMenuOption.DemographicInformation, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "History", ViewModelType = typeof(PatientProfileHistoryViewModel), ProfileMenuOption = ProfileMenuOption.History, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Insurance", ViewModelType = typeof(PatientInsuranceInfoViewModel), ProfileMenuOption = ProfileMenuOption.Insurance, IsSelected = false });
            MenuItems.Add(new MenuItem { Title = "Records", ViewModelType = typeof(PatientHealthRecordsViewModel), ProfileMenuOption = ProfileMenuOption.Records, IsSelected = false });
        }

        /// <summary>
        /// Compares item.ViewModelType with each known type and calls the matching Navigate; a type
        /// that matches none of the five falls through and nothing happens. Both item and its
        /// ViewModelType are dereferenced without checks, so neither may be null.
        /// </summary>
        public void OnProfileMenuEntrySelect(MenuItem item)
        {
            if (item.ViewModelType.Equals(typeof(PatientDemographicsViewModel)))
            {
                _mvxNavigationService.Navigate<PatientDemographicsViewModel>();
            }
            else if (item.ViewModelType.Equals(typeof(PatientInsuranceInfoViewModel)))
            {
                _mvxNavigationService.Navigate<PatientInsuranceInfoViewModel>();
            }
            else if (item.ViewModelType.Equals(typeof(PatientProfileHistoryViewModel)))
            {
                _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
            }
            else if (item.ViewModelType.Equals(typeof(PatientHealthRecordsViewModel)))
            {
                _mvxNavigationService.Navigate<PatientHealthRecordsViewModel>();
            }
            else if (item.ViewModelType.Equals(typeof(BodyMeasurementsViewModel)))
            {
                _mvxNavigationService.Navigate<BodyMeasurementsViewModel>();
            }
        }
        #region Private fields
        private string _profilePhotoName;
        private string _profilePhotoContent;
        #endregion
        #region Public properties

        public string ProfilePhotoName
        {
            get
            {
                return _profilePhotoName;
            }
            set
            {
                SetProperty(ref _profilePhotoName, value);
            }
        }

        public string ProfilePhotoContent
        {
            get
            {
                return _profilePhotoContent;
            }
            set
            {
                SetProperty(ref _profilePhotoContent, value);
            }
        }

        #endregion

        #region PublicMethods
        /// <summary>
        /// Sets ProfilePhotoName and ProfilePhotoContent only when the service returns a photo
        /// whose header status equals HttpStatusCode.OK, which converts to 200. A null result, a
        /// null header or any other status leaves these properties and UserAccount unchanged.
        /// </summary>
        public async Task GetPatientProfileImageContent()
        {
            MemberPhoto profileInfo = await _patientProfileService.GetPatientProfileImage(Convert.ToInt32(UserAccount.MemberId), UserAccount.User.ProfilePhoto);
            if (profileInfo != null)
            {
                if (profileInfo.Header != null)
                {
                    if (profileInfo.Header.StatusCode.Equals(Convert.ToInt32(System.Net.HttpStatusCode.OK)))
                    {
                        ProfilePhotoName = profileInfo.Name;
                        ProfilePhotoContent = profileInfo.Content;
                        // Storing the returned name here makes it the Name that
                        // PostPatientProfileImage and RemovePatientProfileImage send for this
                        // member.
                        UserAccount.User.ProfilePhoto = profileInfo.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the base64 content under the photo name currently held in UserAccount. The result
        /// is true only for a non-null response with a header and status 200; in that case the
        /// alert is awaited before the stored name is replaced with the name the service returned.
        /// </summary>
        public async Task<bool> PostPatientProfileImage(string FileBase64String)
        {
            MemberPhoto memberPhoto = new MemberPhoto()
            {
                Content = FileBase64String,
                Name = UserAccount.User.ProfilePhoto,
                MemberId = Convert.ToInt64(UserAccount.MemberId)
            };
            MemberPhoto apiRes = await _patientProfileService.PostPatientProfileImage(memberPhoto);

            if (apiRes != null)
            {
                if (apiRes.Header != null)
                {
                    if (apiRes.Header.StatusCode.Equals(200))
                    {
                        await _dialogService.ShowAlertAsync("Profile Photo Updated.", "Alert!", "OK");
                        UserAccount.User.ProfilePhoto = apiRes.Name;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the response, its header and a status equal to
        /// HttpStatusCodes.Success are all present. This method changes neither the photo
        /// properties nor UserAccount.User.ProfilePhoto, so it reports the outcome only through its
        /// return value.
        /// </summary>
        public async Task<bool> RemovePatientProfileImage()
        {
            MemberPhoto memberPhoto = new MemberPhoto()
            {
                MemberId = Convert.ToInt64(UserAccount.MemberId),
                Name = UserAccount.User.ProfilePhoto,
            };
            APIResponse apiRes = await _patientProfileService.RemovePatientProfileImage(memberPhoto);
            if (apiRes != null && apiRes.Header != null && apiRes.Header.StatusCode == (int)HttpStatusCodes.Success)
            {
                return true;
            }
            return false;
        }
        #endregion

    }
}
