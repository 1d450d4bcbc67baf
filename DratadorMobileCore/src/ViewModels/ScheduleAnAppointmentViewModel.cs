using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    //This view model is for all the create and schedule an appointment steps.
    // The reason being the title, body text and button names for all 4 viewmodels
    // should remain same for each step i.e 
    //Step 1: PatientSearchForBodyParts = "Chief Complaint"
    //Step 2: PatientSelectDoctorForAppointment = "Provider Type"
    //Step 3:PatientSelectProviderTimeSlots  = "Provider Type", "Date & Time Search"
    //Step 4:PatientCreateAppointment = "Provider Type", "Preview & Confirmation"


    public class ScheduleAnAppointmentViewModel : BaseViewModelT<ProviderListModelParams>, IScheduleAnAppointmentViewModel
    {
        #region Private members
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        ProviderListModelParams _viewModelParameters;
        private Member _member;
        private ChiefComplaintBodyPartList _bodyPartList;
        private string _bodyPartId;
        private string _bodyPartName;
        //Proivder type
        private string _providerName;
        private string _locationName;
        private int? _locationId;
        private string _specialityIds;
        private string _specialityNames;
        private int? _providerId;
        private string _notesForAppointment;
        private int? _practiceLocationId;
        #endregion Private members

        #region Public Members       

        public ScheduleAnAppointmentViewModel(IMvxMessenger messenger,
            IConnectionService connectionService,
            IMvxNavigationService mvxNavigationService,
            IDialogService dialogService,
            IPatientAppointmentService patientAppointmentService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;

        }

        /// <summary>
        /// Prepare runs before Initialize and only stores the parameters. The properties are filled
        /// from them in Initialize.
        /// </summary>
        public override void Prepare(ProviderListModelParams parameter)
        {
            base.Prepare(parameter);
            // This may be null, and Initialize then skips copying any values.
            _viewModelParameters = parameter;

        }

        //Load the Chief complaints list
        public async override Task Initialize()
        {
            await base.Initialize();

            if (_viewModelParameters != null)
            {
                try
                {
                    // Empty strings from the parameters are stored as null, so the later
                    // string.IsNullOrEmpty checks treat "" and a missing value the same way.
                    BodyPartName = !string.IsNullOrEmpty(_viewModelParameters.BodyPartsNames) ? _viewModelParameters.BodyPartsNames : null;
                    BodyPartId = !string.IsNullOrEmpty(_viewModelParameters.BodyPartIds) ? _viewModelParameters.BodyPartIds : null;
                    NotesForAppointment = !string.IsNullOrEmpty(_viewModelParameters.ReasonForAppointment) ? _viewModelParameters.ReasonForAppointment : null;

                    LocationName = !string.IsNullOrEmpty(_viewModelParameters.LocationName) ? _viewModelParameters.LocationName : null;
                    LocationId = _viewModelParameters.LocationId != null ? _viewModelParameters.LocationId : null;

                    Member = _viewModelParameters.Member != null ? _viewModelParameters.Member : null;
                    // Provider name, id and speciality names are only set when a Member was
                    // passed. Otherwise they keep their current values, which are null on a fresh
                    // view model.
                    if(Member != null)
                    {
                        ProviderName = !string.IsNullOrEmpty(_viewModelParameters.Member.DisplayName) ? _viewModelParameters.Member.DisplayName : null;
                        ProviderId = _viewModelParameters.Member.MemberId != null ? _viewModelParameters.Member.MemberId : null;
                        SpecialityNames = !string.IsNullOrEmpty(_viewModelParameters.Member.SpecialityName) ? _viewModelParameters.Member.SpecialityName : null;

                    }
                   
                    // SpecialityIds is read from the parameters themselves, not from Member, so it
                    // can be set even when no provider was chosen.
                    SpecialityIds = !string.IsNullOrEmpty(_viewModelParameters.SpecialityIds) ? _viewModelParameters.SpecialityIds : null;

                    PracticeLocationId = _viewModelParameters.PracticeLocationId != null ? _viewModelParameters.PracticeLocationId : null;
                }
                catch(Exception ex)
                {
                    PostException(ex);
                }
            }

            //In all the 4 viewmodels fetch the chief complaints list
            await GetChiefComplaintBodyParts();
        }

        //Get the chief complaints list
        public async Task GetChiefComplaintBodyParts()
        {
            // The list is fetched only while it is still null. A failed or null result leaves it
            // null, so the next Initialize call will fetch again.
            if (BodyPartList == null)
            {
                BodyPartList = await _patientAppointmentService.GetBodyRange();
            }
        }
        #endregion

        #region Public Properties

        public Member Member
        {
            get => _member;
            set => SetProperty(ref _member, value);
        }

        // Chief complaint body parts
        public ChiefComplaintBodyPartList BodyPartList
        {
            get => _bodyPartList;
            set => SetProperty(ref _bodyPartList, value);
        }

        //contains the list of chief complaints selected.
        public string BodyPartId
        {
            get => _bodyPartId;
            set => SetProperty(ref _bodyPartId, value);
        }

        //contains the list of chief complaint body part names.
        public string BodyPartName
        {
            get => _bodyPartName;
            set => SetProperty(ref _bodyPartName, value);
        }

        //contains the provider selected
        public string ProviderName
        {
            get => _providerName;
            set => SetProperty(ref _providerName, value);
        }

        //the location name selected
        public string LocationName
        {
            get => _locationName;
            set => SetProperty(ref _locationName, value);
        }

        //location Id
        public int? LocationId
        {
            get => _locationId;
            set => SetProperty(ref _locationId, value);
        }

        //comma sepearated speciality ids selected
        public string SpecialityIds
        {
            get => _specialityIds;
            set => SetProperty(ref _specialityIds, value);
        }

        //all the specialities. If user has to search for all kind of specialities
        public string SpecialityNames
        {
            get => _specialityNames;
            set => SetProperty(ref _specialityNames, value);
        }

        //provider Id. selected provider Id.
        public int? ProviderId
        {
            get => _providerId;
            set => SetProperty(ref _providerId, value);
        }

        //additional notes on the reason for appointment
        public string NotesForAppointment
        {
            get => _notesForAppointment;
            set => SetProperty(ref _notesForAppointment, value);
        }

        /// <summary>
        /// Which practice location selected ?
        /// </summary>
        public int? PracticeLocationId
        {
            get => _practiceLocationId;
            set => SetProperty(ref _practiceLocationId, value);
        }
        #endregion

        #region Public Commands         
        /////Navigate to Choose the doctor flow screen.
        public async void NavigateToSelectDoctorForAppointment()
        {
            // Both step checks run in this order, so the alert names the first missing choice:
            // body part, then online or in person, then (for the calendar step) provider. Only one
            // alert is shown per tap.
            if (string.IsNullOrEmpty(BodyPartName))
            {
                await _dialogService.ShowAlertAsync("Please select a Body part.", "", "");
            }
            else if (!Constants.IsPatientInPerson && !Constants.IsPatientOnline)
            {
                await _dialogService.ShowAlertAsync("Please select online or in person.", "", "");
            }
            else
            {
                // Only the complaint, location, notes and practice location are carried forward.
                // Speciality and provider values are not passed, so the doctor list starts without
                // a provider choice.
                await _mvxNavigationService.Navigate<ExistingProviderListViewModel, ProviderListModelParams>(new ProviderListModelParams
                {
                    LocationName = LocationName,
                    LocationId = LocationId,
                    BodyPartIds = BodyPartId,
                    BodyPartsNames = BodyPartName,
                    ReasonForAppointment = NotesForAppointment,
                    PracticeLocationId = PracticeLocationId
                    //Navigate to doctor list
                });
            }  
                 

        }

        //Navigate from the select doctor flow to the Calendar screen
        public async void NavigateToSelectProviderTimeSlots()
        {
            if (string.IsNullOrEmpty(BodyPartName))
            {
                await _dialogService.ShowAlertAsync("Please select a Body part.", "", "");
            }
            else if (!Constants.IsPatientInPerson && !Constants.IsPatientOnline)
            {
                await _dialogService.ShowAlertAsync("Please select online or in person.", "", "");
            }
            else if (string.IsNullOrEmpty(ProviderName))
            {
                await _dialogService.ShowAlertAsync("Please select a Provider.", "", "");
            }
            else
            {
                // PracticeLocationId, Member, SpecialityIds and SpecialityNames are passed to the
                // date and time step. Any value the next screen needs must be
                // added to this object, since each step rebuilds its state only from these
                // parameters.
                await _mvxNavigationService.Navigate<PatientCreateAppointmentViewModel, ProviderListModelParams>(new ProviderListModelParams
                {
                    LocationName = LocationName,
                    LocationId = LocationId,
                    SpecialityIds = SpecialityIds,
                    SpecialityNames = SpecialityNames,
                    BodyPartIds = BodyPartId,
                    BodyPartsNames = BodyPartName,
                    Member = Member,
                    ReasonForAppointment = NotesForAppointment,
                    PracticeLocationId = PracticeLocationId
                }); //Navigate to the View Date and Time Screen
            }
        }
        
        /// <summary>
        /// Go to the provider location search screen.
        /// </summary>
        public void NavigateToLocationForAppointment(double locationLatitude, double locationLongitude)
        {
         
            // The result of Navigate is not awaited, so this method returns before navigation
            // finishes and any exception from it is not observed here. Provider, speciality and
            // location values are not passed on; only the complaint, notes and the given
            // coordinates are.
            _mvxNavigationService.Navigate<ProviderSearchLocationViewModel, ProviderListModelParams>(new ProviderListModelParams
            {
                BodyPartIds = BodyPartId,
                BodyPartsNames = BodyPartName,
                LocationLatitude = locationLatitude,
                LocationLongitude = locationLongitude,
                ReasonForAppointment = NotesForAppointment
            });

        }
        #endregion

    }
}
