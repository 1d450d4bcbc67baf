/*
 * Shows clinical details for one appointment: demographics, appointment counts, assessments,
 * upcoming and past appointments, allergy, medication and case memo data, and the provider and
 * appointment-type lists used as filters. MvvmCross calls Prepare first, which stores the
 * navigation parameters and sets AppointmentId. Initialize then runs each loader in turn, and
 * every loader reads AppointmentId. Each loader calls the service and sets its bindable property
 * only when the reply has a header with status 200. Otherwise the loader reports any exception
 * through PostException and leaves the property as it was, so one failed call does not stop the
 * loads after it.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// Takes VideoChatViewModelParams as its navigation parameter, the same type it builds when it
    /// navigates to the document upload screen.
    /// </summary>
    public class ClinicalPatientDemographicsViewModel : BaseViewModelT<VideoChatViewModelParams>, IClinicalPatientDemographicsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IClinicalPatientDemographicsService _IClinicalPatientDemographicsService;
        /// <summary>
        /// Keeps the full parameter object so later navigation can reuse its SessionId as well as
        /// its AppointmentId.
        /// </summary>
        private VideoChatViewModelParams _viewModelParams;
        private ClinicalDemographics _patientClinicalDemographics;
        /// <summary>
        /// Read by every service call below and sent as the key for all of the clinical data.
        /// </summary>
        private long? _appointmentId;
        /// <summary>
        /// Filter values for the upcoming and past appointment lists; nothing in this class sets
        /// them, so they stay null unless a caller sets them.
        /// </summary>
        private long? _appointmentTypeId;
        private long? _providerId;
        private ClinicalAppointmentCountList _clinicalAppointmentCounts;
        private ClinicalAllergyMedicationCaseMemo _clinicalAllergyMedicationCaseMemo;
        private ClinicalAssesmentsDetailList _clinicalAssesmentsDetailList;
        private ClinicalAppointmentList _clinicalPastAppointmentList;
        private ClinicalAppointmentList _clinicalUpcomingAppointmentList;
        private AppointmentTypeModel _AppointmentTypeList;
        private Providers _providersTypeList;
        private string _assesmentstring;
        public ClinicalPatientDemographicsViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IClinicalPatientDemographicsService IClinicalPatientDemographicsService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _IClinicalPatientDemographicsService = IClinicalPatientDemographicsService;

        }
        /// <summary>
        /// Runs before Initialize, so AppointmentId is already set when the loaders run.
        /// </summary>
        public override void Prepare(VideoChatViewModelParams parameter)
        {
            base.Prepare(parameter);
            _viewModelParams = parameter;
            AppointmentId = _viewModelParams.AppointmentId;
        }

        /// <summary>
        /// Awaits each load one after another rather than in parallel. Each loader handles its own
        /// exceptions, so the whole sequence always reaches the filter lists.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            // Appointment lists load before the filter lists, so they first run with whatever
            // ProviderId and AppointmentTypeId hold at this point.
            await GetClinicalPatientDemographicsDetails();
            await GetClinicalAppointmentCount();
            await GetClinicalAssesmentsDetails();
            await GetClinicalUpcomingApoointmentDetails();
            await GetClinicalPastApoointmentDetails();
            await GetClinicalAllergyMedicationCaseMemo();
            await GetClinicalProviderTypesForFilter();
            await GetClinicalAppointmentTypesForFilter();
        }
        protected async Task GetClinicalPatientDemographicsDetails()
        {
            try
            {
                // Sets the property only on a 200 status; a null reply, a missing header or any
                // other status leaves the earlier value, which is null at first.
                var response = await _IClinicalPatientDemographicsService.GetClinicalPatientDemoGraphics(AppointmentId);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        PatientClinicalDemographics = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }
        private async Task GetClinicalAppointmentCount()
        {
            try
            {
                // This reply type exposes its header as lowercase header, unlike most of the other
                // replies, but it gets the same 200 check.
                var response = await _IClinicalPatientDemographicsService.GetClinicalAppointmentCount(AppointmentId);
                if (response != null && response.header != null)
                {
                    if (response.header.StatusCode.Equals(200))
                    {
                        ClinicalAppointmentCounts = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }
        private async Task GetClinicalAllergyMedicationCaseMemo()
        {
            try
            {
                // Same pattern as the counts call; on failure the memo property keeps its earlier
                // value.
                var response = await _IClinicalPatientDemographicsService.GetClinicalAllergyMedicationCaseMemo(AppointmentId);
                if (response != null && response.header != null)
                {
                    if (response.header.StatusCode.Equals(200))
                    {
                        ClinicalAllergyMedicationCaseMemo = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }
        private async Task GetClinicalAssesmentsDetails()
        {
            try
            {
                var response = await _IClinicalPatientDemographicsService.GetClinicalAssesmentsDetails(AppointmentId);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        ClinicalAssesmentsDetailList = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }

        /// <summary>
        /// Public so a view can run it again after changing ProviderId or AppointmentTypeId; the
        /// service gets both as filters along with AppointmentId.
        /// </summary>
        public async Task GetClinicalUpcomingApoointmentDetails()
        {

            try
            {
                // A null filter is passed through unchanged; this class does not decide what the
                // service does with it.
                var response = await _IClinicalPatientDemographicsService.GetClinicalUpcomingAppointmentDetails(AppointmentId, ProviderId, AppointmentTypeId);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        ClinicalUpcomingAppointmentList = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }

        /// <summary>
        /// Mirrors the upcoming loader with the same three arguments and the same 200 check; only
        /// the service method and the target property differ.
        /// </summary>
        public async Task GetClinicalPastApoointmentDetails()
        {
            try
            {
                var response = await _IClinicalPatientDemographicsService.GetClinicalPastAppointmentDetails(AppointmentId, ProviderId, AppointmentTypeId);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        ClinicalPastAppointmentList = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }

        /// <summary>
        /// Loads the appointment types that a view can offer as choices for AppointmentTypeId.
        /// </summary>
        protected async Task GetClinicalAppointmentTypesForFilter()
        {
            try
            {
                var response = await _IClinicalPatientDemographicsService.GetClinicalAppointmentTypesForFilter(AppointmentId);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        AppointmentTypeList = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }

        /// <summary>
        /// Loads the providers that a view can offer as choices for ProviderId.
        /// </summary>
        protected async Task GetClinicalProviderTypesForFilter()
        {
            try
            {
                var response = await _IClinicalPatientDemographicsService.GetClinicalProviderFilter(AppointmentId);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        ProvidersTypeList = response;
                    }
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }

        /// <summary>
        /// Passes the call straight to the service with no try/catch, so unlike the loaders, any
        /// exception reaches the caller. The AppointmentId parameter hides the property of the same
        /// name inside this method.
        /// </summary>
        public async Task<Attachment> GetClinicalAppointmentReport(long? AppointmentId, int? ReportTypeId, string FileName)
        {
            return await _IClinicalPatientDemographicsService.GetClinicalAppointmentReport(AppointmentId, ReportTypeId, FileName);
        }

        /// <summary>
        /// Returns true only when the service returns a non-empty string. A null or empty result
        /// returns false but still overwrites Assesmentstring. An exception also returns false but
        /// leaves the earlier value in place.
        /// </summary>
        public async Task<bool> LoadAssesmentDetails(string EpisodeTreatmentEncryptedId)
        {
            try
            {
                Assesmentstring = await _IClinicalPatientDemographicsService.GetAssesmentDetails(EpisodeTreatmentEncryptedId);
                if (!string.IsNullOrEmpty(Assesmentstring))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);

            }
            return false;
        }

        /// <summary>
        /// Like the other properties here, it sets its value through SetProperty, which raises a
        /// change notice so bound views refresh when a loader assigns a reply.
        /// </summary>
        public ClinicalDemographics PatientClinicalDemographics
        {
            get { return _patientClinicalDemographics; }
            set { SetProperty(ref _patientClinicalDemographics, value); }
        }

        public long? AppointmentId
        {
            get { return _appointmentId; }
            set { SetProperty(ref _appointmentId, value); }
        }
        public long? AppointmentTypeId
        {
            get { return _appointmentTypeId; }
            set { SetProperty(ref _appointmentTypeId, value); }
        }
        public long? ProviderId
        {
            get { return _providerId; }
            set { SetProperty(ref _providerId, value); }
        }

        public ClinicalAppointmentCountList ClinicalAppointmentCounts
        {
            get { return _clinicalAppointmentCounts; }
            set { SetProperty(ref _clinicalAppointmentCounts, value); }
        }
        public ClinicalAllergyMedicationCaseMemo ClinicalAllergyMedicationCaseMemo
        {
            get { return _clinicalAllergyMedicationCaseMemo; }
            set { SetProperty(ref _clinicalAllergyMedicationCaseMemo, value); }
        }

        public ClinicalAssesmentsDetailList ClinicalAssesmentsDetailList
        {
            get { return _clinicalAssesmentsDetailList; }
            set { SetProperty(ref _clinicalAssesmentsDetailList, value); }
        }

        public ClinicalAppointmentList ClinicalPastAppointmentList
        {
            get { return _clinicalPastAppointmentList; }
            set { SetProperty(ref _clinicalPastAppointmentList, value); }
        }
        public ClinicalAppointmentList ClinicalUpcomingAppointmentList
        {
            get { return _clinicalUpcomingAppointmentList; }
            set { SetProperty(ref _clinicalUpcomingAppointmentList, value); }
        }

        public AppointmentTypeModel AppointmentTypeList
        {
            get { return _AppointmentTypeList; }
            set { SetProperty(ref _AppointmentTypeList, value); }
        }

        public Providers ProvidersTypeList
        {
            get { return _providersTypeList; }
            set { SetProperty(ref _providersTypeList, value); }
        }

        public string Assesmentstring
        {
            get { return _assesmentstring; }
            set { SetProperty(ref _assesmentstring, value); }
        }

        /// <summary>
        /// Because this is async void, the caller cannot await it or catch its errors, so the
        /// method catches everything itself and sends it to PostException.
        /// </summary>
        public async void NavigateToDocumentUploadViewModel()
        {
            try
            {
                // When offline, shows an alert and returns without navigating.
                var internetconnection = await _connectionService.CheckOnline();

                if (!internetconnection)
                {
                    await _dialogService.ShowAlertAsync("No internet connection.", "Alert!", "OK");
                    return;
                }
                // Takes AppointmentId and SessionId from the stored Prepare parameters, not from
                // the AppointmentId property. Prepare must have run first; otherwise the resulting
                // exception lands in the catch below.
                await _mvxNavigationService.Navigate<VideoCallDocumentUploadViewModel, VideoChatViewModelParams>(new VideoChatViewModelParams
                {
                    AppointmentId = _viewModelParams.AppointmentId,
                    SessionId = _viewModelParams.SessionId,
                });
            }
            catch (Exception ex)
            {
                //Not handling on purpose.
                PostException(ex);
            }
        }



    }
}
