/*
 * Lets a patient pick a practice location for a new appointment. Prepare keeps the navigation
 * parameter. Initialize copies the body parts, the reference coordinates and the appointment
 * reason from it, then loads the nearest locations. Every change of
 * PatientLocationNameSearchString runs the same location query again in the background, and only
 * the answer for the current text is kept. NavigateToScheduleAnAppointment requires a positive
 * LocationId and forwards the collected values, plus the original Member, to the scheduling
 * screen.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model.App;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
namespace Dratador.Mobile.Core.ViewModels
{
    public class ProviderSearchLocationViewModel : BaseViewModelT<ProviderListModelParams>, IProviderSearchLocationViewModel
    {
        #region District - Private Variable Declarations
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        /// <summary>
        /// Set in Prepare and may be null. In that case Initialize skips the copy, and
        /// NavigateToScheduleAnAppointment sends a null Member.
        /// </summary>
        private ProviderListModelParams _providerListModelParams;
        #endregion
        #region District - Constructors
        public ProviderSearchLocationViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, 
            IDialogService dialogService, IPatientAppointmentService patientAppointmentService)
            : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }
        #endregion
        #region District - Methods
        public override void Prepare(ProviderListModelParams parameter)
        {
            base.Prepare(parameter);
            _providerListModelParams = parameter;
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            // With a null parameter the coordinates stay 0 and the reason stays null, yet the
            // location query below still runs.
            if(_providerListModelParams !=null)
            {
                BodyPartIds = _providerListModelParams.BodyPartIds;
                BodyPartsNames = _providerListModelParams.BodyPartsNames;
                LocationName = _providerListModelParams.LocationName;
                LocationLatitude = _providerListModelParams.LocationLatitude;
                LocationLongitude = _providerListModelParams.LocationLongitude;
                // The reason is carried here as NotesForAppointment and handed back as
                // ReasonForAppointment when navigating on.
                NotesForAppointment = _providerListModelParams.ReasonForAppointment;
            }
            // Initialize awaits this first load, so an exception from it propagates to the caller
            // instead of going to PostException.
            await GetProviderLocations();
        }
        /// <summary>
        /// Replaces Locations completely on each call; this can run from Initialize and again from
        /// every search-text change. An answer is kept only while its search text is still the
        /// current one, so a slower answer to an older search cannot replace a newer one.
        /// </summary>
        public async Task GetProviderLocations()
        {
            // Example: typing "Ma" then "Mar" starts two queries. If the "Ma" answer arrives after
            // the text became "Mar", its saved text no longer matches and Locations is left alone.
            // Until the setter first runs, the search text is null.
            var searchText = PatientLocationNameSearchString;
            var locations = await _patientAppointmentService.GetPatientNearestLocations(LocationLatitude, LocationLongitude, searchText);
            if (searchText == PatientLocationNameSearchString)
                Locations = locations;
        }
        #endregion
        #region Public Properties
        string _bodyPartIds;
        public string BodyPartIds
        {
            get
            {
                return _bodyPartIds;
            }
            set
            {
                SetProperty(ref _bodyPartIds, value);
            }
        }
        string _bodyPartsNames;
        public string BodyPartsNames
        {
            get
            {
                return _bodyPartsNames;
            }
            set
            {
                SetProperty(ref _bodyPartsNames, value);
            }
        }
        Locations _locations;
        public Locations Locations
        {
            get
            {
                return _locations;
            }
            set
            {
                SetProperty(ref _locations, value);
            }
        }
        /// <summary>
        /// Zero, the default, means no location has been chosen; NavigateToScheduleAnAppointment
        /// will not go on until this is above zero.
        /// </summary>
        int _locationId;
        public int LocationId
        {
            get
            {
                return _locationId;
            }
            set
            {
                SetProperty(ref _locationId, value);
            }
        }
        string _locationName;
        public string LocationName
        {
            get
            {
                return _locationName;
            }
            set
            {
                SetProperty(ref _locationName, value);
            }
        }
        double _locationLatitude;
        public double LocationLatitude
        {
            get
            {
                return _locationLatitude;
            }
            set
            {
                SetProperty(ref _locationLatitude, value);
            }
        }
        double _locationLongitude;
        public double LocationLongitude
        {
            get
            {
                return _locationLongitude;
            }
            set
            {
                SetProperty(ref _locationLongitude, value);
            }
        }
        string _notesForAppointment;
        public string NotesForAppointment
        {
            get
            {
                return _notesForAppointment;
            }
            set
            {
                SetProperty(ref _notesForAppointment, value);
            }
        }
        string _patientLocationNameSearchString;
        public string PatientLocationNameSearchString
        {
            get
            {
                return _patientLocationNameSearchString;
            }
            set
            {
                // The result of SetProperty is not checked, so the query below starts even when
                // the new text equals the old one.
                SetProperty(ref _patientLocationNameSearchString, value);
                // Each keystroke starts a separate background query with no cancel or debounce.
                // Only the response for the latest search text is applied, and a failed query
                // goes to PostException.
                Task.Run(async () =>
                {
                    try
                    {
                        await GetProviderLocations();
                    }
                    catch (Exception ex)
                    {
                        PostException(ex);
                    }
                });
            }
        }
        int? _practiceLocationId;
        public int? PracticeLocationId
        {
            get
            {
                return _practiceLocationId;
            }
            set
            {
                SetProperty(ref _practiceLocationId, value);
            }
        }
        #endregion
        public void NavigateToScheduleAnAppointment()
        {
            // Only a positive LocationId proceeds; zero and negative ids both get the alert.
            if (LocationId > 0)
            {
                // The navigation is not awaited, so this method returns before the next screen
                // opens. Member comes from the original parameter and is null when Prepare got
                // none.
                _mvxNavigationService.Navigate<ScheduleAnAppointmentViewModel, ProviderListModelParams>(new ProviderListModelParams
                {
                    LocationName = this.LocationName,
                    LocationId = this.LocationId,
                    BodyPartIds = BodyPartIds,
                    BodyPartsNames = BodyPartsNames,
                    PracticeLocationId = PracticeLocationId,
                    ReasonForAppointment = NotesForAppointment,
                    Member = _providerListModelParams?.Member
                });
            }
            else
            {
                // The alert is not awaited either; the method returns as soon as it is shown.
                _dialogService.ShowAlertAsync("Please Select Location", "Alert!", "OK");
            }
        }
    }
}
