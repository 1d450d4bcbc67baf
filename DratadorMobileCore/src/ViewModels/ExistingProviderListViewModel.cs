/*
 * Searches for providers a patient can book with and gathers the lists the booking screen needs.
 * Prepare stores the search parameters. Initialize copies them into bindable properties, then
 * fetches, in order, the matching providers, the specialities and the appointment time slots.
 * GetSearchedProviderList can be run again after the bound filters change.
 * NavigateToCreateAppointment forwards the chosen member, with the search context, to
 * ScheduleAnAppointmentViewModel.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using System.Linq;
using Newtonsoft.Json;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ExistingProviderListViewModel : BaseViewModelT<ProviderListModelParams>, IExistingProviderListViewModel
    {
        #region Fields

        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        /// <summary>
        /// Kept from Prepare until Initialize reads it. The null check in Initialize covers a
        /// navigation that arrives without a parameter.
        /// </summary>
        private ProviderListModelParams _providerListModelParams;

        #endregion

        #region Properties

        /// <summary>
        /// Starts as an empty MembersList, so bindings have a list before the first search returns.
        /// </summary>
        private MembersList _existingprovidersList = new MembersList();
        public MembersList ExistingProvidersList
        {
            get { return _existingprovidersList; }
            set { SetProperty(ref _existingprovidersList, value); }
        }

        private Specialities _providerSpecialities;
        public Specialities ProviderSpecialities
        {
            get { return _providerSpecialities; }
            set { SetProperty(ref _providerSpecialities, value); }
        }

        /// <summary>
        /// SpecialityIds, StartDateTime and EndDateTime are not filled from the navigation
        /// parameter. They hold only what the view binds into them, and they are sent as search
        /// filters.
        /// </summary>
        private string _specialityIds;
        public string SpecialityIds
        {
            get { return _specialityIds; }
            set { SetProperty(ref _specialityIds, value); }
        }

        private string _specialityNames;
        public string SpecialityNames
        {
            get { return _specialityNames; }
            set { SetProperty(ref _specialityNames, value); }
        }


        private string _bodyPartId;
        public string BodyPartId
        {
            get { return _bodyPartId; }
            set { SetProperty(ref _bodyPartId, value); }
        }

        private string _bodyPartName;
        public string BodyPartName
        {
            get { return _bodyPartName; }
            set { SetProperty(ref _bodyPartName, value); }
        }

        private string _locationName;
        public string LocationName
        {
            get { return _locationName; }
            set { SetProperty(ref _locationName, value); }
        }

        private int? _locationId;
        public int? LocationId
        {
            get { return _locationId; }
            set { SetProperty(ref _locationId, value); }
        }

        private string _notesForAppointment;
        public string NotesForAppointment
        {
            get { return _notesForAppointment; }
            set { SetProperty(ref _notesForAppointment, value); }
        }

        private string _startDateTime;
        public string StartDateTime
        {
            get { return _startDateTime; }
            set { SetProperty(ref _startDateTime, value); }
        }

        private string _endDateTime;
        public string EndDateTime
        {
            get { return _endDateTime; }
            set { SetProperty(ref _endDateTime, value); }
        }


        private List<AppointmentTimeSolt> _appointmentTimeSlots;
        public List<AppointmentTimeSolt> AppointmentTimeSlots
        {
            get { return _appointmentTimeSlots; }
            // Setting the slots rebuilds FromAppointmentTimeSlotsNames with a "Start Time" prompt
            // at index 0, so each position in the names list is one ahead of AppointmentTimeSlots.
            // Example: slots 09:00 and 09:30 give ["Start Time", "09:00", "09:30"]. A null list
            // gives null names.
            set
            {
                SetProperty(ref _appointmentTimeSlots, value);
                FromAppointmentTimeSlotsNames = _appointmentTimeSlots?.Select(p => p.Time).ToList();
                if (FromAppointmentTimeSlotsNames != null)
                    FromAppointmentTimeSlotsNames.Insert(0, "Start Time");
            }
        }

        private List<string> _fromAppointmentTimeSlotsNames;
        public List<string> FromAppointmentTimeSlotsNames
        {
            get { return _fromAppointmentTimeSlotsNames; }
            set { SetProperty(ref _fromAppointmentTimeSlotsNames, value); }
        }

        private int? _practiceLocationId;
        public int? PracticeLocationId
        {
            get { return _practiceLocationId; }
            set { SetProperty(ref _practiceLocationId, value); }
        }

        #endregion

        #region Constructors

        public ExistingProviderListViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IPatientAppointmentService patientAppointmentService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }

        #endregion

        #region Methods

        public override void Prepare(ProviderListModelParams parameter)
        {
            base.Prepare(parameter);
            _providerListModelParams = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Without a parameter the filter properties keep their defaults, and the provider
            // search still runs.
            if (_providerListModelParams != null)
            {
                BodyPartId = _providerListModelParams.BodyPartIds;
                BodyPartName = _providerListModelParams.BodyPartsNames;
                LocationName = _providerListModelParams.LocationName;
                LocationId = _providerListModelParams.LocationId;
                NotesForAppointment = _providerListModelParams.ReasonForAppointment;
                PracticeLocationId = _providerListModelParams.PracticeLocationId;

            }
            // The loads are awaited one after another. An exception from the provider search or
            // the speciality request leaves Initialize before the later loads run. Time-slot
            // failures are posted and not thrown.
            await GetSearchedProviderList();
            await GetProviderSpecialities();
            await GetAppointmentTimeSlots();
        }

        public async Task GetSearchedProviderList()
        {
            // The request carries the patient id converted to a 64-bit number plus the current
            // filter properties. It is sent to the service as a JSON string built by Json.NET.
            var providerSearchRequest = new AppMember()
            {
                PatientId = Convert.ToInt64(UserAccount.PatientId),
                BodyPartIds = this.BodyPartId,
                StartDateTime = this.StartDateTime == null ? null : StartDateTime,
                EndDateTime = this.EndDateTime == null ? null : EndDateTime,
                PracticeLocId = PracticeLocationId ,
                SpecialityIds = this.SpecialityIds
            };
            string searchProviderRequest = JsonConvert.SerializeObject(providerSearchRequest);
            ExistingProvidersList = await _patientAppointmentService.GetProvidersForRequestAppointment(searchProviderRequest);
        }

        public async Task GetProviderSpecialities()
        {
            // Specialities are fetched once per instance; later calls reuse the loaded value.
            if (ProviderSpecialities == null)
                ProviderSpecialities = await _patientAppointmentService.GetSpecialities();
        }

        public async Task GetAppointmentTimeSlots()
        {
            try
            {
                if (AppointmentTimeSlots == null)
                {
                    var TimeSlots = await _patientAppointmentService.GetAppointmentTimeSlots();
                    // If the response or its slot list is null, AppointmentTimeSlots stays null,
                    // so a later call requests the slots again.
                    if (TimeSlots != null)
                        AppointmentTimeSlots = TimeSlots?.AppointmentTimeSlots;
                }
            }
            catch (Exception ex)
            {
                this.PostException(ex);
            }
        }

        public void NavigateToSearchProviderViewModel()
        {
            _mvxNavigationService.Navigate<SearchProviderListViewModel>();    
        }

        /// <summary>
        /// Passes the selected member together with the location, body-part and reason values, so
        /// the scheduling screen opens with this search's context.
        /// </summary>
        public void NavigateToCreateAppointment(Member member)
        {
            _mvxNavigationService.Navigate<ScheduleAnAppointmentViewModel, ProviderListModelParams>(new ProviderListModelParams()
            {
                LocationName = LocationName,
                LocationId = LocationId,
                BodyPartsNames = BodyPartName,
                BodyPartIds = BodyPartId,
                Member = member,                
                ReasonForAppointment = NotesForAppointment
            });
        }

        #endregion
    }
}
