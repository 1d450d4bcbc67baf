/*
 * Shows a provider's view of one patient. Prepare copies the patient record from the navigation
 * parameter into bindable display strings. Blank contact fields become "N/A", and gender, DOB and
 * age are joined into one summary line. NavigateToPatientCaseDetailsViewModel fetches the case
 * details for a chosen episode and, on status 200, opens the case details screen with them.
 * LoadErxUrl asks the eRx service for a frame URL for PatientID and the signed-in member, and
 * NavigateToErxViewmodel then passes that URL on. Service failures show a retry alert, and
 * exceptions go to PostException.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Mvx = MvvmCross;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Typed on ProviderPatientListViewModelParams, which is also the parameter type this class
    /// sends on to the case details screen, there with providerPatient left null.
    /// </summary>
    public class ProviderPatientOverviewViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientOverviewViewModel
    {
        #region District - Private Variable Declarations
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        /// <summary>
        /// Holds the parameter Prepare received, which may be null.
        /// </summary>
        public ProviderPatientListViewModelParams _viewModelParams;
        private IProviderPatientListService _IProviderPatientListService;
        protected readonly IErxService _erxService;
        #endregion
        #region District - Constructors
        public ProviderPatientOverviewViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService,
                                                IProviderPatientListService providerPatientListService, IErxService erxService)
            : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _IProviderPatientListService = providerPatientListService;
            _erxService = erxService;
        }
        #endregion
        #region District - Methods
        /// <summary>
        /// Runs before the view binds, so all display strings are fixed here. Any exception goes
        /// to PostException and leaves the fields set so far.
        /// </summary>
        public override void Prepare(ProviderPatientListViewModelParams parameter)
        {
            base.Prepare(parameter);
            try
            {
                _viewModelParams = parameter;
                // A null parameter or a null providerPatient skips every assignment, so all
                // display properties keep their defaults and PatientID stays null.
                if (_viewModelParams != null && _viewModelParams.providerPatient != null)
                {
                    PatientName = _viewModelParams.providerPatient.PatientName;
                    PatientDob = _viewModelParams.providerPatient.DOB;
                    // Only a positive Age is shown. Age 34 gives "34", while 0 or a negative value
                    // gives an empty string, which later drops the "(age)" suffix from the summary
                    // line.
                    PatientAge = _viewModelParams.providerPatient.Age > 0 ? _viewModelParams.providerPatient.Age.ToString() : "";
                    // Whitespace is ignored only for the emptiness test; the untrimmed value is what
                    // gets shown. A null or blank ContactNumber shows "N/A", and the same holds for
                    // Email and Adderess below.
                    PatientPhoneNumber = string.IsNullOrWhiteSpace(_viewModelParams.providerPatient.ContactNumber) ? "N/A" : _viewModelParams.providerPatient.ContactNumber;
                    PatientEmail = string.IsNullOrWhiteSpace(_viewModelParams.providerPatient.Email) ? "N/A" : _viewModelParams.providerPatient.Email;
                    PatientAddress = string.IsNullOrWhiteSpace(_viewModelParams.providerPatient.Adderess) ? "N/A" : _viewModelParams.providerPatient.Adderess;
                    // Only the exact text "NA" is blanked; any other value, including null or
                    // "na", is kept as it is.
                    PatientGender = _viewModelParams.providerPatient.Gender == "NA" ? "" : _viewModelParams.providerPatient.Gender;
                    ProviderPatientEpisodeList = _viewModelParams.providerPatient.Epsiodes;
                    // PatientID is the value LoadErxUrl later sends to the eRx service.
                    PatientID = _viewModelParams.providerPatient.PatientId;
                    // PatientGender is rebuilt into one summary line of gender, DOB and age. For
                    // Gender "F", a non-empty DOB d and Age 5 it becomes "F d(5)". With an empty
                    // gender it is "d(5)". With no gender and no positive age the else branch
                    // empties it, so a DOB alone never appears in this line, though PatientDob
                    // itself keeps it.
                    if (!string.IsNullOrEmpty(PatientGender) || !string.IsNullOrEmpty(PatientAge))
                    {
                        // The separating space is added when gender is followed by a DOB or an age.
                        if (!string.IsNullOrEmpty(PatientGender) && (!string.IsNullOrEmpty(PatientAge) || !string.IsNullOrEmpty(PatientDob)))
                        {
                            PatientGender = PatientGender + " ";
                        }
                        if (!string.IsNullOrEmpty(PatientDob))
                        {
                            PatientGender = PatientGender + PatientDob;
                        }
                        if (!string.IsNullOrEmpty(PatientAge))
                        {
                            PatientGender = PatientGender + "(" + PatientAge + ")";
                        }
                    }
                    else
                    {
                        PatientGender = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
        public async Task NavigateToPatientCaseDetailsViewModel(ProviderPatientEpisode providerPatientEpisode)
        {
            try
            {
                // The episode must be non-null. Its EpisodeId and the signed-in member's id,
                // converted to long, select the case. A null episode or a failed conversion ends
                // in the catch below.
                ProviderPatientCaseDetails _details = await _IProviderPatientListService.GetCaseDetails(providerPatientEpisode.EpisodeId, Convert.ToInt64(UserAccount.MemberId));
                if (_details != null && _details.Header != null)
                {
                    // Only status 200 counts as success. Any other status, like a null result or a
                    // null header, gets the same retry alert and no navigation.
                    if (_details.Header.StatusCode.Equals(200))
                    {
                        // The details are stored on this view model before navigating, and the
                        // case details screen receives them with providerPatient set to null.
                        ProviderPatientCaseDetails = _details;
                        await _mvxNavigationService.Navigate<ProviderPatientCaseDetailsViewModel, ProviderPatientListViewModelParams>(new ProviderPatientListViewModelParams() { providerPatient = null, providerPatientCaseDetails = ProviderPatientCaseDetails });
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync("Please try again.", "Alert!", "OK");
                    }
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again.", "Alert!", "OK");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the service call or the navigation show no alert here; they only
                // go to PostException.
                PostException(ex);
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Last case details fetched with status 200; a failed fetch leaves the earlier value in
        /// place.
        /// </summary>
        ProviderPatientCaseDetails _providerPatientCaseDetails;
        public ProviderPatientCaseDetails ProviderPatientCaseDetails
        {
            get
            {
                return _providerPatientCaseDetails;
            }
            set
            {
                SetProperty(ref _providerPatientCaseDetails, value);
            }
        }
        string _patientName;
        public string PatientName
        {
            get
            {
                return _patientName;
            }
            set
            {
                SetProperty(ref _patientName, value);
            }
        }
        string _patientDob;
        public string PatientDob
        {
            get
            {
                return _patientDob;
            }
            set
            {
                SetProperty(ref _patientDob, value);
            }
        }
        string _patientAge;
        public string PatientAge
        {
            get
            {
                return _patientAge;
            }
            set
            {
                SetProperty(ref _patientAge, value);
            }
        }
        string _patientPhoneNumber;
        public string PatientPhoneNumber
        {
            get
            {
                return _patientPhoneNumber;
            }
            set
            {
                SetProperty(ref _patientPhoneNumber, value);
            }
        }
        string _patientEmail;
        public string PatientEmail
        {
            get
            {
                return _patientEmail;
            }
            set
            {
                SetProperty(ref _patientEmail, value);
            }
        }
        string _patientAddress;
        public string PatientAddress
        {
            get
            {
                return _patientAddress;
            }
            set
            {
                SetProperty(ref _patientAddress, value);
            }
        }
        string _patientGender;
        public string PatientGender
        {
            get
            {
                return _patientGender;
            }
            set
            {
                SetProperty(ref _patientGender, value);
            }
        }
        string _dateOfAccident;
        public string DateOfAccident
        {
            get
            {
                return _dateOfAccident;
            }
            set
            {
                SetProperty(ref _dateOfAccident, value);
            }
        }
        List<ProviderPatientEpisode> _providerPatientEpisodeList;
        public List<ProviderPatientEpisode> ProviderPatientEpisodeList
        {
            get
            {
                return _providerPatientEpisodeList;
            }
            set
            {
                SetProperty(ref _providerPatientEpisodeList, value);
            }
        }
        /// <summary>
        /// Nullable; it stays null when Prepare got no patient.
        /// </summary>
        long? _patientid;
        public long? PatientID
        {
            get
            {
                return _patientid;
            }
            set
            {
                SetProperty(ref _patientid, value);
            }
        }
        public async Task<bool> LoadErxUrl()
        {
            try
            {
                // Both ids are narrowed to int. A null PatientID reaches Convert.ToInt32 as a null
                // object and becomes 0. An id outside the int range throws OverflowException,
                // which the catch turns into a false result.
                ErxModel erxModel = await _erxService.GetPatientAddEazyMedication(Convert.ToInt32(PatientID), Convert.ToInt32(UserAccount.MemberId));
                if (erxModel != null && erxModel.Header != null)
                {
                    if (erxModel.Header.StatusCode.Equals(200))
                    {
                        // The URL is assigned before the emptiness test, so an empty answer also
                        // clears any URL left by an earlier call.
                        IFrameUrl = erxModel.IFrameURL;
                        // True is returned only for status 200 with a non-empty URL, and it means
                        // IFrameUrl now holds the URL NavigateToErxViewmodel will pass on.
                        if (!string.IsNullOrEmpty(IFrameUrl))
                        {
                            return true;
                        }
                        else
                        {
                            // This case shows no alert. The service's message is only stored in
                            // Errormessage, and false is returned.
                            Errormessage = erxModel.ErrorMessage;
                            return false;
                        }
                    }
                    else
                    {
                        // A non-200 status and a missing response or header share one retry alert
                        // and a false result.
                        await _dialogService.ShowAlertAsync("Please try again.", "Alert!", "OK");
                        return false;
                    }
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again.", "Alert!", "OK");
                    return false;
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
                return false;
            }
        }
        string _iFrameUrl;
        public string IFrameUrl
        {
            get
            {
                return _iFrameUrl;
            }
            set
            {
                SetProperty(ref _iFrameUrl, value);
            }
        }
        string _errormessage;
        public string Errormessage
        {
            get
            {
                return _errormessage;
            }
            set
            {
                SetProperty(ref _errormessage, value);
            }
        }
        #endregion

        /// <summary>
        /// Sends whatever IFrameUrl holds at call time, so it relies on an earlier LoadErxUrl
        /// having returned true; otherwise the URL passed is null or empty. Callers cannot await it
        /// because it returns void.
        /// </summary>
        public async void NavigateToErxViewmodel()
        {
          await  _mvxNavigationService.Navigate<ERXViewModel, ErxViewModelParams>(new ErxViewModelParams
            {
                IFrameUrl = IFrameUrl
            });
        }
    }
}
