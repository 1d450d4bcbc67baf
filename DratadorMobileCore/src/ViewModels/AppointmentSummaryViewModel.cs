/*
 * Shows a summary of an appointment the patient is about to request and sends it to the server.
 * Prepare keeps the ProviderListModelParams, and Initialize copies its location, specialities,
 * body parts, provider and reason into bindable properties. SaveAppointmentRequestForPatient
 * combines those properties with the signed-in user from UserAccount and the raw date and time
 * fields of the stored parameters into a GeneralAppointmentRequest. On a 200 status it opens
 * AppointmentSuccessViewModel with a new parameter object; any other outcome ends in an alert or
 * an exception report and returns false.
 */
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model.App;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class AppointmentSummaryViewModel : BaseViewModelT<ProviderListModelParams>, IAppointmentSummaryViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        /// <summary>
        /// Stored by Prepare and read by both Initialize and SaveAppointmentRequestForPatient, so
        /// both need Prepare to have received a non-null value.
        /// </summary>
        private ProviderListModelParams _providerListModelParams;

        private string _appointmentDate;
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

        /// <summary>
        /// Created at construction so that SaveAppointmentRequestForPatient can Add to it without a
        /// null check; the same list instance is sent in the request.
        /// </summary>
        private List<AppointmentDateTime> _appointmentDateTimeList = new List<AppointmentDateTime>();

        public AppointmentSummaryViewModel(
                IMvxMessenger messenger,
                IConnectionService connectionService,
                IMvxNavigationService mvxNavigationService,
                IDialogService dialogService,
                IPatientAppointmentService patientAppointmentService
            ) : base(messenger)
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

        public async override System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
            // When the parameter is present, its Member must be non-null, because SpecialityNames,
            // ProviderName and ProviderId are all read from it.
            if (_providerListModelParams != null)
            {
                LocationName = _providerListModelParams.LocationName;
                LocationId = _providerListModelParams.LocationId;
                SpecialityIds = _providerListModelParams.SpecialityIds;
                SpecialityNames = _providerListModelParams.Member.SpecialityName;
                BodyPartIds = _providerListModelParams.BodyPartIds;
                BodyPartsNames = _providerListModelParams.BodyPartsNames;
                Member = _providerListModelParams.Member;
                ProviderName = _providerListModelParams.Member.DisplayName;
                ProviderId = _providerListModelParams.Member.MemberId;
                ReasonForAppointment = _providerListModelParams.ReasonForAppointment;
                // The display date uses the time slot with five spaces between the parts. The
                // request built later uses the separate start and end times instead.
                AppointmentDate = _providerListModelParams.AppointmentDate + "     " + _providerListModelParams.AppointmentTimeSlot;
            }
        }

        public string AppointmentDate
        {
            get
            {
                return _appointmentDate;
            }
            set
            {
                SetProperty(ref _appointmentDate, value, nameof(AppointmentDate));
            }

        }

        public string BodyPartIds
        {
            get { return _bodyPartIds; }
            set
            {
                SetProperty(ref _bodyPartIds, value, nameof(BodyPartIds));
            }

        }

        public string BodyPartsNames
        {
            get { return _bodyPartsNames; }
            set
            {
                SetProperty(ref _bodyPartsNames, value, nameof(BodyPartsNames));
            }

        }

        public string LocationName
        {
            get { return _locationName; }
            set
            {
                SetProperty(ref _locationName, value, nameof(LocationName));
            }

        }

        public int? LocationId
        {
            get { return _locationId; }
            set
            {
                SetProperty(ref _locationId, value, nameof(LocationId));
            }

        }

        public string SpecialityIds
        {
            get { return _specialityIds; }
            set
            {
                SetProperty(ref _specialityIds, value, nameof(SpecialityIds));
            }

        }

        public string SpecialityNames
        {
            get { return _specialityNames; }
            set
            {
                SetProperty(ref _specialityNames, value, nameof(SpecialityNames));
            }

        }

        public string ProviderName
        {
            get { return _providerName; }
            set
            {
                SetProperty(ref _providerName, value, nameof(ProviderName));
            }

        }

        public string ReasonForAppointment
        {
            get { return _reasonForAppointment; }
            set
            {
                SetProperty(ref _reasonForAppointment, value, nameof(ReasonForAppointment));
            }

        }

        public int? ProviderId
        {
            get { return _providerId; }
            set
            {
                SetProperty(ref _providerId, value, nameof(ProviderId));
            }

        }

        public Member Member
        {
            get { return _member; }
            set
            {
                SetProperty(ref _member, value, nameof(Member));
            }

        }

        public List<AppointmentDateTime> AppointmentDateTimeList
        {
            get
            {
                return _appointmentDateTimeList;
            }
            set
            {
                SetProperty(ref _appointmentDateTimeList, value, nameof(AppointmentDateTimeList));
            }

        }

        /// <summary>
        /// Returns true only after the server answers with status 200 and the success screen has
        /// been opened. The request's patient name, e-mail, patient id, episode id and creator come
        /// from UserAccount, and everything else comes from this view model.
        /// </summary>
        public async Task<bool> SaveAppointmentRequestForPatient()
        {
            try
            {
                GeneralAppointmentRequest patientAppointmentRequest = new GeneralAppointmentRequest();
                patientAppointmentRequest.PatienFirstName = UserAccount.User.DisplayName;
                patientAppointmentRequest.PatientEmail = UserAccount.User.Email;

                AppointmentDateTime appointmentDateTime = new AppointmentDateTime();
                // Start and end are built as date plus one space plus time, e.g. "05/10/2024" and
                // "10:00" give "05/10/2024 10:00"; no parsing is done here.
                appointmentDateTime.StartDateTime = _providerListModelParams.AppointmentDate + " " + _providerListModelParams.AppointmentStartTime;
                appointmentDateTime.EndDateTime = _providerListModelParams.AppointmentDate + " " + _providerListModelParams.AppointmentEndTime;
                // The list is cleared on every failure path below. On success the entry stays in
                // the list.
                AppointmentDateTimeList.Add(appointmentDateTime);

                patientAppointmentRequest.AppointmentDateTimeList = AppointmentDateTimeList;
                // A null ProviderId stays null in the request; any other value is widened from int
                // to long.
                patientAppointmentRequest.ProviderId = (ProviderId == null) ? (long?)null : Convert.ToInt64(ProviderId);
                patientAppointmentRequest.PatientId = UserAccount.User.PatientId;
                patientAppointmentRequest.SpecialityIds = SpecialityIds;
                patientAppointmentRequest.BodyPartIds = BodyPartIds;
                patientAppointmentRequest.EpisodeId = Convert.ToInt64(UserAccount.User.EpisodeId);
                patientAppointmentRequest.ChiefComplaint = ReasonForAppointment;

                patientAppointmentRequest.LocationId = LocationId;
                patientAppointmentRequest.CreatedBy = Convert.ToInt32(UserAccount.MemberId);
                // GeneralAppointmentType is 1 when Constants.IsPatientOnline is set and 2
                // otherwise.
                if (Constants.IsPatientOnline)
                {
                    patientAppointmentRequest.GeneralAppointmentType = 1;
                }
                else
                {
                    patientAppointmentRequest.GeneralAppointmentType = 2;
                }
                var appointmentResponse = await _patientAppointmentService.SaveAppointmentRequest(patientAppointmentRequest);
                // A null response, a missing header or any status other than 200 all fall through
                // to the alert below.
                if (appointmentResponse != null && appointmentResponse.Header != null)
                {
                    if (appointmentResponse.Header.StatusCode.Equals(200))
                    {
                        // The success screen gets a new parameter object. The summary fields come
                        // from this view model's properties, and the date, start, end and slot
                        // come unchanged from the stored parameters.
                        await _mvxNavigationService.Navigate<AppointmentSuccessViewModel, ProviderListModelParams>
                                (new ProviderListModelParams
                                {
                                    LocationName = this.LocationName,
                                    LocationId = this.LocationId,
                                    SpecialityIds = this.SpecialityIds,
                                    SpecialityNames = this.SpecialityNames,
                                    BodyPartIds = this.BodyPartIds,
                                    BodyPartsNames = this.BodyPartsNames,
                                    Member = this.Member,
                                    ReasonForAppointment = this.ReasonForAppointment,
                                    AppointmentDate = _providerListModelParams.AppointmentDate,
                                    AppointmentStartTime = _providerListModelParams.AppointmentStartTime,
                                    AppointmentEndTime = _providerListModelParams.AppointmentEndTime,
                                    AppointmentTimeSlot = _providerListModelParams.AppointmentTimeSlot
                                });

                        return true;
                    }
                }
                await _dialogService.ShowAlertAsync("Appointment is not created, Please try again.", "Alert!", "OK");
                AppointmentDateTimeList.Clear();
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions are reported, the slot list is cleared and false is returned.
                PostException(ex);
                AppointmentDateTimeList.Clear();
            }
            // Reached only after the catch block has run.
            return false;
        }

        public async Task NavigateToScheduleAnAppointment()
        {
            await _mvxNavigationService.Navigate<ScheduleAnAppointmentViewModel>();
        }

    }
}
