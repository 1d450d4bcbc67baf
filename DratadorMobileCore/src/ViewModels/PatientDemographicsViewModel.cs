/*
 * Loads the signed-in patient's demographic profile when the screen initializes and lets the
 * patient save an edited address. Initialize awaits GetPatientDemographicsDetails, which stores
 * the service response in PatientProfileInfo only. The individual Patient* properties are separate
 * bindable values, and this class does not fill them from that response. PostPatientDemographics
 * first awaits ValidateUserDeatils, then builds a Patient from the current address properties and
 * the ids on UserAccount, and posts it. Failures in either service call are passed to
 * PostException, and a successful save is confirmed with an alert.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientDemographicsViewModel : BaseViewModel, IPatientDemographicsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly Contracts.Services.IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IMemberProfileService _memberProfileService;
        private string _patientaddressLine1;

        public string PatientAddressLine1
        {
            get { return _patientaddressLine1; }
            set { SetProperty(ref _patientaddressLine1, value); }
        }

        private string _patientCity;

        public string PatientCity
        {
            get { return _patientCity; }
            set { SetProperty(ref _patientCity, value); }
        }

        private string _patientZip;

        public string PatientZip
        {
            get { return _patientZip; }
            set { SetProperty(ref _patientZip, value); }
        }

        private string _patientState;

        public string PatientState
        {
            get { return _patientState; }
            set { SetProperty(ref _patientState, value); }
        }

        private string _patientFirstName;

        public string PatientFirstName
        {
            get { return _patientFirstName; }
            set { SetProperty(ref _patientFirstName, value); }
        }

        private string _patientMiddleName;

        public string PatientMiddleName
        {
            get { return _patientMiddleName; }
            set { SetProperty(ref _patientMiddleName, value); }
        }

        private string _patientLastName;

        public string PatientLastName
        {
            get { return _patientLastName; }
            set { SetProperty(ref _patientLastName, value); }
        }

        private string _patientDOB;

        public string PatientDOB
        {
            get { return _patientDOB; }
            set { SetProperty(ref _patientDOB, value); }
        }

        private string _gender;
        public string Gender
        {
            get { return _gender; }
            set { SetProperty(ref _gender, value); }
        }

        private string _patientEmail;

        public string PatientEmail
        {
            get { return _patientEmail; }
            set { SetProperty(ref _patientEmail, value); }
        }

        private string _patientLoggedInName;

        public string PatientLoggedInName
        {
            get { return _patientLoggedInName; }
            set { SetProperty(ref _patientLoggedInName, value); }
        }

        private string _patientaddressLine2;
        public string PatientAddressLine2
        {
            get { return _patientaddressLine2; }
            set { SetProperty(ref _patientaddressLine2, value); }
        }

        private string _patientWorkPhoneNnumber;

        public string PatientWorkPhoneNnumber
        {
            get { return _patientWorkPhoneNnumber; }
            set { SetProperty(ref _patientWorkPhoneNnumber, value); }
        }

        private string _patientWorkPhoneExtn;

        public string PatientWorkPhoneExtn
        {
            get { return _patientWorkPhoneExtn; }
            set { SetProperty(ref _patientWorkPhoneExtn, value); }
        }

        private string _patientPhoneNumber;

        public string PatientPhoneNumber
        {
            get { return _patientPhoneNumber; }
            set { SetProperty(ref _patientPhoneNumber, value); }
        }

        /// <summary>
        /// Holds the whole response object from the demographics call. It is replaced only on a 200
        /// status, so a failed reload keeps the profile loaded earlier.
        /// </summary>
        private PatientProfileModel _patientProfileInfo;

        public PatientProfileModel PatientProfileInfo
        {
            get { return _patientProfileInfo; }
            set
            {
                SetProperty(ref _patientProfileInfo, value);
            }
        }

        public PatientDemographicsViewModel(IMvxMessenger messenger,
           IConnectionService connectionService,
           IMvxNavigationService mvxNavigationService,
           Contracts.Services.IDialogService dialogService, IMemberProfileService memberProfileService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _memberProfileService = memberProfileService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetPatientDemographicsDetails();
        }

        protected async Task GetPatientDemographicsDetails()
        {
            try
            {
                // Convert.ToInt64 accepts the member id in whatever form UserAccount stores it,
                // and it turns a null into 0.
                var patientDemographicsDetails = await _memberProfileService.GetPatientDemographicsDetails(Convert.ToInt64(UserAccount.MemberId));
                // A null response, a missing Header or any status other than 200 leaves
                // PatientProfileInfo unchanged and shows nothing to the user.
                if (patientDemographicsDetails != null && patientDemographicsDetails.Header != null)
                {
                    if (patientDemographicsDetails.Header.StatusCode.Equals(200))
                    {
                        PatientProfileInfo = patientDemographicsDetails;
                    }

                }
            }
            catch (Exception ex)
            {
                PostException(ex);

            }
        }

        /// <summary>
        /// Sends only the address fields (line 1, city, state, postal code) with the patient and
        /// member ids, once ValidateUserDeatils passes. The other bound fields are not included.
        /// </summary>
        public async Task PostPatientDemographics()
        {
            // Validation shows its own alert when it fails, so returning here needs no further
            // message.
            if (!await ValidateUserDeatils())
                return;
            try
            {
                var patientProfile = new Patient();
                // ID comes from the user's patient id, while MemberId and ModifiedBy both take the
                // member id. Convert.ToInt32 turns a null into 0 and throws for values outside the
                // Int32 range, and the catch below reports that.
                patientProfile.ID = Convert.ToInt32(UserAccount.User.PatientId);
                patientProfile.MemberId = Convert.ToInt32(UserAccount.MemberId);
                patientProfile.ModifiedBy = Convert.ToInt32(UserAccount.MemberId);
                patientProfile.AddressLine1 = PatientAddressLine1;
                patientProfile.City = PatientCity;
                patientProfile.State = PatientState;
                patientProfile.PostalCode = PatientZip;
                var postUpdatePatientDemographics = await _memberProfileService.PostUpdatePatientPortalDemographics(patientProfile);
                // Only a 200 status produces the confirmation. Other statuses and a null response
                // end silently.
                if (postUpdatePatientDemographics != null && postUpdatePatientDemographics.Header != null)
                {
                    if (postUpdatePatientDemographics.Header.StatusCode.Equals(200))
                    {
                        await _dialogService.ShowAlertAsync("Saved Successfully", "Cancel", "Ok");
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);

            }
        }

        /// <summary>
        /// Rejects only when all four address fields are null or empty, and one filled field is
        /// enough to pass. For example, with only PatientCity set, the second test is false, so the
        /// whole &amp;&amp; chain is false and the method returns true. The save then goes ahead
        /// with the other three fields empty.
        /// </summary>
        private async Task<bool> ValidateUserDeatils()
        {
            if (string.IsNullOrEmpty(PatientAddressLine1) && string.IsNullOrEmpty(PatientCity) &&
             string.IsNullOrEmpty(PatientState) && string.IsNullOrEmpty(PatientZip))
            {
                await _dialogService.ShowAlertAsync("Please update profile info", "Alert!", "OK");
                return false;
            }
            return true;
        }

    }
}
