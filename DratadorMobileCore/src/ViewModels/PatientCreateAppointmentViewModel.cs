/*
 * Holds the provider, location, speciality, body-part and reason choices carried in from the
 * previous screen, loads the time slots a patient can pick, and forwards the choices plus the
 * picked slot to the appointment summary screen. MvvmCross calls Prepare with the navigation
 * parameter before Initialize, so _providerListModelParams is set by the time Initialize copies it
 * into bindable properties and then awaits GetAppointmentTimeSlots. Constants.IsPatientOnline
 * decides whether the slots come from a fixed local list or from the appointment service.
 * NavigateToAppointmentSummaryViewModel builds a fresh parameter object from the current property
 * values rather than passing the incoming one on.
 */
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using MvvmCross.Navigation;


namespace Dratador.Mobile.Core.ViewModels
{
    public class PatientCreateAppointmentViewModel : BaseViewModelT<ProviderListModelParams>, IPatientCreateAppointmentViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly Contracts.Services.IDialogService _dialogService;
        private readonly IConnectionService _connectionService;

        private IPatientAppointmentService _patientAppointmentService;

        /// <summary>
        /// Set only in Prepare. It stays null if navigation supplied no parameter, and Initialize
        /// then skips the copy, so every bound property keeps its default.
        /// </summary>
        private ProviderListModelParams _providerListModelParams;

        /// <summary>
        /// Scratch list filled by GetLocalAppointmentTimeSlots. GetAppointmentTimeSlots hands this
        /// same list instance to AppointmentTimeSlots.
        /// </summary>
        List<string> providerTimeSlots;
        private List<string> _appointmentTimeSlots;
        private string _bodyPartIds;
        private string _bodyPartsNames;
        private string _locationName;
        private int? _locationId;
        private string _specialityIds;
        private string _specialityNames;
        private string _providerName;
        private string _reasonForAppointment;
        private int? _providerId;
        private Member _member;
        private List<AppointmentDateTime> _appointmentDateTimeList;
        private string _appointmentDate;
        private string _appointmentTime;
        private string _appointmentTimeSlot;


        public PatientCreateAppointmentViewModel(IMvxMessenger messenger,
            IConnectionService connectionService,
            IMvxNavigationService mvxNavigationService,
            Contracts.Services.IDialogService dialogService,
            IPatientAppointmentService patientAppointmentService) : base(messenger)
        {

            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }


        public override void Prepare(ProviderListModelParams parameter)
        {
            base.Prepare(parameter);
            _providerListModelParams = parameter;

        }
        
        public override async Task Initialize()
        {
            await base.Initialize();
            // Without a parameter the slot lookup below still runs, with ProviderId and LocationId
            // null.
            if (_providerListModelParams != null)
            {
                LocationName = _providerListModelParams.LocationName;
                LocationId = _providerListModelParams.LocationId;
                SpecialityIds = _providerListModelParams.SpecialityIds;
                // The speciality name, display name and provider id come from Member, not from the
                // parameter's own fields, so these three lines need Member to be non-null on the
                // incoming parameter.
                SpecialityNames = _providerListModelParams.Member.SpecialityName;
                BodyPartIds = _providerListModelParams.BodyPartIds;
                BodyPartsNames = _providerListModelParams.BodyPartsNames;
                Member = _providerListModelParams.Member;
                ProviderName = _providerListModelParams.Member.DisplayName;
                ProviderId = _providerListModelParams.Member.MemberId;
                ReasonForAppointment = _providerListModelParams.ReasonForAppointment;
            }
            // Runs after the copy so that ProviderId and LocationId are already filled for the
            // service call.
            await GetAppointmentTimeSlots();
        }

        public async Task GetAppointmentTimeSlots()
        {
            try
            {
                // When the flag is true, no service call is made and AppointmentDate is left
                // untouched.
                if (Constants.IsPatientOnline)
                {
                    GetLocalAppointmentTimeSlots();
                    // Each call assigns a new list instance, so SetProperty sees a different
                    // reference and raises a change notification even though the contents are the
                    // same.
                    AppointmentTimeSlots = providerTimeSlots;
                    return;
                }

                // Defaults to today only when no date has been chosen. A date that is already set
                // is sent as is.
                if (string.IsNullOrEmpty(AppointmentDate))
                {
                    // Invariant culture keeps slashes as the separators whatever the device locale
                    // is. The result is a four-digit year, a two-digit month and a two-digit day.
                    AppointmentDate = DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                }

                // A LocationId of 0 is sent as null, and a null LocationId stays null, so both
                // cases reach the service the same way. Convert.ToInt32 turns a null ProviderId
                // into 0 instead of throwing.
                var appointmentAvailableScheduleDetails = await _patientAppointmentService.GetProviderAppointmentTimeSlots(LocationId == 0 ? null : LocationId, Convert.ToInt32(ProviderId), AppointmentDate);
                // A null response leaves AppointmentTimeSlots with whatever it held before, which
                // is null on the first load.
                if (appointmentAvailableScheduleDetails != null)
                {
                    AppointmentTimeSlots = appointmentAvailableScheduleDetails.TimeSlots;
                }

            }
            catch (Exception ex)
            {
                // Errors from either branch are passed to PostException and not rethrown, so
                // Initialize completes even when the lookup fails.
                PostException(ex);

            }
        }

        /// <summary>
        /// Rebuilds the list from scratch on every call. It holds 25 half-hour slots from 06:00 AM
        /// through 06:00 PM: 12 hours times 2 gives 24, plus the closing 06:00 PM slot.
        /// </summary>
        private void GetLocalAppointmentTimeSlots()
        {
            providerTimeSlots = new List<string>();

            providerTimeSlots.Add("06:00 AM");
            providerTimeSlots.Add("06:30 AM");
            providerTimeSlots.Add("07:00 AM");
            providerTimeSlots.Add("07:30 AM");
            providerTimeSlots.Add("08:00 AM");
            providerTimeSlots.Add("08:30 AM");
            providerTimeSlots.Add("09:00 AM");
            providerTimeSlots.Add("09:30 AM");
            providerTimeSlots.Add("10:00 AM");
            providerTimeSlots.Add("10:30 AM");
            providerTimeSlots.Add("11:00 AM");
            providerTimeSlots.Add("11:30 AM");
            providerTimeSlots.Add("12:00 PM");
            providerTimeSlots.Add("12:30 PM");
            providerTimeSlots.Add("01:00 PM");
            providerTimeSlots.Add("01:30 PM");
            providerTimeSlots.Add("02:00 PM");
            providerTimeSlots.Add("02:30 PM");
            providerTimeSlots.Add("03:00 PM");
            providerTimeSlots.Add("03:30 PM");
            providerTimeSlots.Add("04:00 PM");
            providerTimeSlots.Add("04:30 PM");
            providerTimeSlots.Add("05:00 PM");
            providerTimeSlots.Add("05:30 PM");
            providerTimeSlots.Add("06:00 PM");
        }

        public List<string> AppointmentTimeSlots
        {
            get { return _appointmentTimeSlots; }
            set { SetProperty(ref _appointmentTimeSlots, value); }
        }
        public string BodyPartIds
        {
            get { return _bodyPartIds; }
            set { SetProperty(ref _bodyPartIds, value); }
        }
        public string BodyPartsNames
        {
            get { return _bodyPartsNames; }
            set { SetProperty(ref _bodyPartsNames, value); }
        }
        public string LocationName
        {
            get { return _locationName; }
            set { SetProperty(ref _locationName, value); }
        }
        public int? LocationId
        {
            get { return _locationId; }
            set { SetProperty(ref _locationId, value); }
        }
        public string SpecialityIds
        {
            get { return _specialityIds; }
            set { SetProperty(ref _specialityIds, value); }
        }
        public string SpecialityNames
        {
            get { return _specialityNames; }
            set { SetProperty(ref _specialityNames, value); }
        }
        public string ProviderName
        {
            get { return _providerName; }
            set { SetProperty(ref _providerName, value); }
        }
        public string ReasonForAppointment
        {
            get { return _reasonForAppointment; }
            set { SetProperty(ref _reasonForAppointment, value); }
        }
        public int? ProviderId
        {
            get { return _providerId; }
            set { SetProperty(ref _providerId, value); }
        }
        public Member Member
        {
            get { return _member; }
            set { SetProperty(ref _member, value); }
        }
        public List<AppointmentDateTime> AppointmentDateTimeList
        {
            get { return _appointmentDateTimeList; }
            set { SetProperty(ref _appointmentDateTimeList, value); }
        }

        /// <summary>
        /// Carries every selection forward except ProviderName, ProviderId, AppointmentTime and
        /// AppointmentDateTimeList; the provider still travels inside Member. The date and the
        /// start and end times come from the arguments. AppointmentTimeSlot is read from the
        /// property at call time, so it carries whatever was last assigned to it.
        /// </summary>
        public async Task NavigateToAppointmentSummaryViewModel(string appointmentDate, string appointmentStartTime,string appointmentEndTime)
        {
            try
            {
                await _mvxNavigationService.Navigate<AppointmentSummaryViewModel, ProviderListModelParams>(new ProviderListModelParams
                {
                    LocationName = LocationName,
                    LocationId = LocationId,
                    SpecialityIds = SpecialityIds,
                    SpecialityNames = SpecialityNames,
                    BodyPartIds = BodyPartIds,
                    BodyPartsNames = BodyPartsNames,
                    Member = Member,
                    ReasonForAppointment = ReasonForAppointment,
                    AppointmentDate=appointmentDate,
                    AppointmentStartTime=appointmentStartTime,
                    AppointmentEndTime=appointmentEndTime,
                    AppointmentTimeSlot=AppointmentTimeSlot

                });
            }
            catch (Exception ex)
            {
                // Navigation failures go to PostException instead of propagating to the view.
                PostException(ex);
            }
        }

        /// <summary>
        /// GetAppointmentTimeSlots sends this value as the date to the service. Setting it does not
        /// reload the slots by itself.
        /// </summary>
        public string AppointmentDate
        {
            get { return _appointmentDate; }
            set
            {
                SetProperty(ref _appointmentDate, value);

            }
        }

        public string AppointmentTime
        {
            get { return _appointmentTime; }
            set
            {
                SetProperty(ref _appointmentTime, value);

            }
        }

        public string AppointmentTimeSlot
        {
            get { return _appointmentTimeSlot; }
            set
            {
                SetProperty(ref _appointmentTimeSlot, value);

            }
        }

    }
}
