/*
 * Manages the two insurance-card photos of the signed-in patient. Initialize fetches the stored
 * front and back image names. The view supplies captured image content, and
 * PostPatientInsuranceDetails uploads both names with their content.
 * GetPatientInsuranceImageFileContent loads one image's content for display, and
 * RemoveInsuranceImage deletes one side and clears its local fields. Errors while loading or
 * removing go to the base class's PostException, errors while uploading propagate to the caller,
 * and IsInsuranceFrontImage is only ever set to false here, after a successful upload or removal.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientInsuranceDetailViewModel : BaseViewModel, IPatientInsuranceDetailViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        protected readonly IPatientProfileService _patientProfileService;
        public PatientInsuranceDetailViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
            _patientProfileService = patientProfileService;
        }
        /// <summary>
        /// Image names load as part of initialization; a failed or non-200 fetch leaves them at
        /// their previous values, which start as null.
        /// </summary>
        public async override Task Initialize()
        {
            await base.Initialize();
            await GetPatientInsuranceImageName();
        }

        private string _insuranceFrontImageName;
        public string InsuranceFrontImageName { get { return _insuranceFrontImageName; } set { SetProperty(ref _insuranceFrontImageName, value); } }

        private string _insuranceBackImageName;
        public string InsuranceBackImageName { get { return _insuranceBackImageName; } set { SetProperty(ref _insuranceBackImageName, value); } }

        private string _insuranceFrontImageContenet;
        public string InsuranceFrontImageContent { get { return _insuranceFrontImageContenet; } set { SetProperty(ref _insuranceFrontImageContenet, value); } }

        private string _insuranceBackImageContent;
        public string InsuranceBackImageContent { get { return _insuranceBackImageContent; } set { SetProperty(ref _insuranceBackImageContent, value); } }

        private string _insuranceImageContent;

        public string InsuranceImageContent { get { return _insuranceImageContent; } set { SetProperty(ref _insuranceImageContent, value); } }

        private bool _isInsuranceFrontImage;
        public bool IsInsuranceFrontImage { get { return _isInsuranceFrontImage; } set { SetProperty(ref _isInsuranceFrontImage, value); } }
        
        protected async Task GetPatientInsuranceImageName()
        {
            try
            {
                var recponse = await _patientProfileService.GetPatientInsuranceImageDetails(Convert.ToInt64(UserAccount.PatientId));
                // Only a 200 status overwrites the names. A null response, a null header or any
                // other status keeps them, and any exception goes to PostException instead of
                // being thrown.
                if (recponse != null && recponse.Header != null)
                {
                    if (recponse.Header.StatusCode.Equals(200))
                    {
                        InsuranceFrontImageName = recponse.FrontImage;
                        InsuranceBackImageName = recponse.BackImage;
                    }
                }
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
        }

        public async Task PostPatientInsuranceDetails()
        {
            try
            {
                // Both names must be non-empty before anything is sent. The content strings are
                // not checked, so a side whose name came from the server but was never captured
                // again is sent with whatever content is held, which may be null.
                if (!string.IsNullOrEmpty(InsuranceFrontImageName) && !string.IsNullOrEmpty(InsuranceBackImageName))
                {
                    PatientInsuranceInfo insuranceInfo = new PatientInsuranceInfo();
                    insuranceInfo.FrontImage = InsuranceFrontImageName;
                    insuranceInfo.InsuranceFrontContent = _insuranceFrontImageContenet;
                    insuranceInfo.BackImage = InsuranceBackImageName;
                    insuranceInfo.InsuranceBackContent = InsuranceBackImageContent;
                    insuranceInfo.PatientId = Convert.ToInt32(UserAccount.User.PatientId);
                    insuranceInfo.CreatedBy = Convert.ToInt32(UserAccount.MemberId);
                    var response = await _patientProfileService.PostPatientInsuranceDetails(insuranceInfo);
                    if (response != null && response.Header != null && response.Header.StatusCode.Equals(200))
                    {
                        //show response message
                        await _dialogService.ShowAlertAsync("Saved Successfully", "Cancel", "Ok");
                        // The flag is reset only after the success alert; a failed post leaves it
                        // as it was.
                        IsInsuranceFrontImage = false;
                    }
                    else
                    {
                        //show response message
                        await _dialogService.ShowAlertAsync("Please try again Image not Uploaded.", "Alert!", "OK");
                    }

                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please Capture Front and Back of Insurance card.", "Alert!", "OK");
                }
            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace, so callers must handle upload
                // exceptions themselves.
                throw;
            }
        }

        /// <summary>
        /// Fetches content for the given image name and stores it in InsuranceImageContent, always
        /// reading the response's InsuranceFrontContent field whichever side's name is passed. A
        /// non-200 reply leaves the previous content in place.
        /// </summary>
        public async Task GetPatientInsuranceImageFileContent(string insuarnceImageName)
        {
            try
            {
                var recponse = await _patientProfileService.GetPatientInsuranceImageFileContent(insuarnceImageName);
                if (recponse != null && recponse.Header != null)
                {
                    if (recponse.Header.StatusCode.Equals(200))
                    {
                        InsuranceImageContent = recponse.InsuranceFrontContent;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// insuranceImageType picks the side: 1 clears the front name and content, and any other
        /// value clears the back, so 2 clears InsuranceBackImageName and InsuranceBackImageContent.
        /// Both current names go in the request along with the type. A null response, a null header
        /// or a non-200 status shows no alert and changes nothing locally.
        /// </summary>
        public async Task RemoveInsuranceImage(int insuranceImageType)
        {
            try
            {
                PatientInsuranceInfo insuranceInfo = new PatientInsuranceInfo();
                insuranceInfo.FrontImage = InsuranceFrontImageName;
                insuranceInfo.BackImage = InsuranceBackImageName;
                insuranceInfo.PatientId = Convert.ToInt32(UserAccount.User.PatientId);
                insuranceInfo.CreatedBy = Convert.ToInt32(UserAccount.MemberId);
                insuranceInfo.RemovePhotoType = insuranceImageType;
                var recponse = await _patientProfileService.RemovePatientInsuranceImage(insuranceInfo);
                if (recponse != null && recponse.Header != null)
                {
                    if (recponse.Header.StatusCode.Equals(200))
                    {
                        await _dialogService.ShowAlertAsync("Insurance Image Removed Successfully.", "Cancel", "Ok");
                        // Branches on the value copied into the request, which equals the
                        // argument.
                        if (insuranceInfo.RemovePhotoType == 1)
                        {
                            InsuranceFrontImageName = string.Empty;
                            InsuranceFrontImageContent = string.Empty;
                        }
                        else
                        {
                            InsuranceBackImageName = string.Empty;
                            InsuranceBackImageContent = string.Empty;
                        }
                        IsInsuranceFrontImage = false;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
    }
}
