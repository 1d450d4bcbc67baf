/*
 * Collects a patient invite form, looks up provider locations as the user types, validates the
 * form and posts it as a general appointment request. Setting PatientLocationNameSearchString
 * starts GetProviderLocations in the background, and only a result that matches the latest search
 * text reaches Locations. SendInviteRequest runs ValidateForInviteReques first, which shows one
 * alert for the first failing field. Only a passing form is split into first and last name, packed
 * into a GeneralAppointmentRequest and posted. The choice between in-person and online is read
 * from the shared Constants flags, not from this view model.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System.Collections.Generic;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using System.Text.RegularExpressions;

namespace Dratador.Mobile.Core.ViewModels
{public class InviteViewModel : BaseViewModel,IInviteViewModel 
{
    protected readonly IMvxNavigationService _mvxNavigationService;
    private readonly IDialogService _dialogService; private readonly IConnectionService _connectionService; IInviteService _InviteService;
    string _patientName;
        string _patientLastName;
        string _patientDOB;
        string _patientEmail;
        string _patientPhoneNumber;
        string _comments;
        string _appointmentDate;
        int _locationId;
        double _locationLatitude;
        double _locationLongitude;
    string _patientLocationNameSearchString;
    string _locationName;
   public InviteViewModel(IMvxMessenger messenger,IConnectionService connectionService,IMvxNavigationService mvxNavigationService, IDialogService dialogService, IInviteService InviteService)
            : base(messenger)
        {
            _connectionService = connectionService; _mvxNavigationService = mvxNavigationService; _dialogService = dialogService; _InviteService = InviteService;

        }
    public override async Task Initialize()
    { await base.Initialize();
        
    }
    /// <summary>
    /// Reads the search text once before the call and compares it again after the await, so an
    /// older, slower lookup cannot overwrite a newer one. For example, the user types "Ce" and then
    /// "Cen". If the "Ce" lookup returns last, the check fails because the current text is "Cen",
    /// and Locations keeps the "Cen" result.
    /// </summary>
    public async Task GetProviderLocations() 
    {
            var searchString = PatientLocationNameSearchString;
            // The signed-in member id is converted to a 64-bit number. The captured copy of the
            // text is what gets sent, so the comparison below tests exactly the string that was
            // searched.
            var locations = await _InviteService.GetMemberLocationsForRequestAppointment(Convert.ToInt64(UserAccount.MemberId), searchString);
            if (searchString == PatientLocationNameSearchString)
                Locations = locations;
        }

        public string PatientName { get
            {
                return _patientName;
            } set {
                SetProperty(ref _patientName, value);
            } } 
        public string PatientLastName { get
            {
                return _patientLastName;
            } set {SetProperty(ref _patientLastName, value); } }
        public string PatientDOB { get
            {
                return _patientDOB;
            } set {
                SetProperty(ref _patientDOB, value);
            } } 
        public string PatientEmail { get
            {
                return _patientEmail;
            } set {  SetProperty(ref _patientEmail, value); } } 
        public string PatientPhoneNumber { get
            {
                return _patientPhoneNumber;
            } set {
                SetProperty(ref _patientPhoneNumber, value);
            } } 
        public string Comments { get
            {
                return _comments;
            } set {
                SetProperty(ref _comments, value);
            } } 
        /// <summary>
        /// AppointmentDate stays a string and is copied unchanged into StartDateTime of the single
        /// AppointmentDateTime that is sent; no parsing happens in this class.
        /// </summary>
        public string AppointmentDate { get
            {
                return _appointmentDate;
            } set {
                SetProperty(ref _appointmentDate, value);
            }
        }
        public Locations Locations {
            get { return _locations; }
            set { SetProperty(ref _locations, value); }
        }
        /// <summary>
        /// Holds the latest accepted lookup result and is replaced whole on each accepted lookup,
        /// never merged.
        /// </summary>
        Locations _locations;
        public int LocationId
        {
            get { return _locationId; }
            set { SetProperty(ref _locationId, value); }
        }
        public string LocationName { get { return _locationName; } set { SetProperty(ref _locationName, value); } }
        public double LocationLatitude
        {
            get { return _locationLatitude ; }
            set { SetProperty(ref _locationLatitude, value); }
        }
        public double LocationLongitude
        {
            get { return _locationLongitude; }
            set { SetProperty(ref _locationLongitude, value); }
        }
        List<Location> _location = new List<Location>();
        public List<Location> LocationList
        {
            get { return _location; }
            set { SetProperty(ref _location, value); }
        }
        /// <summary>
        /// Each change of the search text starts a location lookup on a background thread with
        /// nothing awaiting it. Two lookups in flight can finish in either order; a result is kept
        /// only if its search string is still the current one.
        /// </summary>
        public string PatientLocationNameSearchString
        {
            get { return _patientLocationNameSearchString; }
            set {SetProperty(ref _patientLocationNameSearchString, value);
                // A lookup starts on every assignment, even of an unchanged value, because the
                // result of SetProperty is ignored. Exceptions are caught inside the task and
                // handed to PostException, because nothing awaits this task to observe them.
                Task.Run(async () => { try { await GetProviderLocations(); } catch (Exception ex) { PostException(ex); } });
            }
        }
        /// <summary>
        /// Checks name, email, phone and appointment type in that order. It stops at the first
        /// failure after awaiting that field's alert, so each attempt shows one message. Last name,
        /// date of birth, appointment date, comments and location are not checked.
        /// </summary>
        public async Task<bool> ValidateForInviteReques() 
        {
            Regex BaseregExpression = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
            if (string.IsNullOrEmpty(PatientName))
            {
                await _dialogService.
                    ShowAlertAsync("Please Enter the Patient Name", "Alert", "OK");
                return false;
            }
            if (string.IsNullOrEmpty(PatientEmail))
            {
                await _dialogService.
                 ShowAlertAsync("Please enter  Email address.", "Alert!", "OK");
                return false;
            }
            else if (!BaseregExpression.Match(PatientEmail).Success)
            {
                await _dialogService.
                 ShowAlertAsync("Please enter the valid Email address.", "Alert!", "OK");
                return false;
            }
            if (string.IsNullOrEmpty(PatientPhoneNumber) || string.IsNullOrWhiteSpace(PatientPhoneNumber))
            {
                await _dialogService.
                 ShowAlertAsync("Please enter the PhoneNumber", "Alert!", "OK");
                return false;
            }
            // A value shorter than 10 characters, or with any character other than a digit, is
            // rejected here.
            if (PatientPhoneNumber.Length < 10 || !Regex.IsMatch(PatientPhoneNumber, @"^\d+$"))
            {
                await _dialogService.
                  ShowAlertAsync("Please enter the 10 digit PhoneNumber", "Alert!", "OK");
                return false;
            }
            // By this point the value is all digits and at least 10 long, so this check rejects
            // anything longer. Together the two checks accept exactly 10 digits, such as
            // "5551234567".
            if (PatientPhoneNumber.Length > 10)
            {

                await _dialogService.
                    ShowAlertAsync("Please enter only 10 digit PhoneNumber", "Alert!", "OK");
                return false;
            }
            // With exactly 10 digits, the only value that contains ten zeros is "0000000000"
            // itself.
            if (PatientPhoneNumber.Contains("0000000000"))
            {

                await _dialogService.
                    ShowAlertAsync("Please enter the valid PhoneNumber", "Alert!", "OK");
                return false;
            }
            // This check fails only when neither the in-person nor the online flag is set.
            if (!Constants.IsPatientInPerson && !Constants.IsPatientOnline) { 
                await _dialogService.
                    ShowAlertAsync("Please select the Online  or In Person", "Alert", "OK");
                return false;
                    }
            return true;
        }

        public List<AppointmentDateTime> AppointmentDateTimeList
        {
            get { return _appointmentDateTimeList; }
            set { SetProperty(ref _appointmentDateTimeList, value); }
        }
        List<AppointmentDateTime> _appointmentDateTimeList = new List<AppointmentDateTime>();
        /// <summary>
        /// Returns true only after a valid form is posted and the reply carries a header with
        /// status code 200. A failed validation returns false, with its field alert already shown.
        /// A bad or missing reply shows a retry alert, and an exception goes to PostException and
        /// returns false with no alert.
        /// </summary>
        public async Task<bool> SendInviteRequest() {
            try
            {
                if (await ValidateForInviteReques()) 
                {
                    // Only a name containing a space is split. The parts are written back into
                    // PatientName and PatientLastName, so the bound fields change on screen and
                    // any last name entered separately is replaced.
                    if (!string.IsNullOrEmpty(this.PatientName) && this.PatientName.Contains(" "))
                    {
                        // Runs of whitespace collapse to one space, and everything after the first
                        // space becomes the last name: "Ana  Maria Lopez" gives first "Ana" and
                        // last "Maria Lopez".
                        this.PatientName = Regex.Replace(this.PatientName, @"\s+", " ");
                        var splitModel = this.PatientName.Split(new[] { ' ' }, 2);
                        this.PatientName = splitModel[0];
                        this.PatientLastName = splitModel[1];
                    }

                    GeneralAppointmentRequest generalAppointmentRequest = new GeneralAppointmentRequest();
                    
                    generalAppointmentRequest.PatienFirstName = PatientName;
                    generalAppointmentRequest.PatientLastName = PatientLastName;

                    generalAppointmentRequest.PatientEmail = PatientEmail;
                    generalAppointmentRequest.Contact = PatientPhoneNumber;
                    generalAppointmentRequest.DOB = PatientDOB;

                    AppointmentDateTime appointmentDateTime = new AppointmentDateTime();
                    appointmentDateTime.StartDateTime = AppointmentDate;
                    // The list persists across calls, so it is cleared before the date is added
                    // and each send carries only the current date.
                    AppointmentDateTimeList.Clear();
                    AppointmentDateTimeList.Add(appointmentDateTime);

                    generalAppointmentRequest.AppointmentDateTimeList = AppointmentDateTimeList;

                    generalAppointmentRequest.ProviderId = Convert.ToInt64(UserAccount.MemberId);
                    generalAppointmentRequest.ChiefComplaint = Comments;
                    generalAppointmentRequest.LocationId = LocationId;
                    generalAppointmentRequest.EpisodeId = null;
                    generalAppointmentRequest.CreatedBy = Convert.ToInt32(UserAccount.MemberId);
                    
                    
                        
                        int generalAppointmentType;
                        // The online flag wins when both flags are set. The in-person type is used
                        // whenever the online flag is off, which after a passed validation means
                        // the in-person flag was set.
                        if (Constants.IsPatientOnline)
                        {
                            //patient has to be online type
                            generalAppointmentType = (int)GeneralAppointmentType.PatientOnline;
                        }
                        else
                        {
                            //patient has to be inperson type
                            generalAppointmentType = (int)GeneralAppointmentType.PatientInPerson;
                        }
                        generalAppointmentRequest.GeneralAppointmentType = generalAppointmentType;

                    GeneralAppointmentRequest response = await _InviteService.PostInviteAppointmentRequest(generalAppointmentRequest);
                    // Success needs a non-null reply, a non-null header and status code 200; any
                    // other reply falls through to the alert below.
                    if (response != null && response.Header != null)
                    {
                        if (response.Header.StatusCode.Equals((int)HttpStatusCode.OK))
                        {
                          return true;
                        }
                    }
                    await _dialogService.
                     ShowAlertAsync("Invite is not sent , Please try again.", "Alert!", "OK");
                    // The date list is cleared only on this failure path. After a success it still
                    // holds the sent date until the next send clears it.
                    AppointmentDateTimeList.Clear(); 
                        return false;
                }
                
            }
            catch (Exception ex)
            {
                var Message = ex.Message;
                PostException(ex);
            }
            return false;
        }
        public async Task NavigateToDashboard()
        {
            await _mvxNavigationService.Navigate<DashboardViewModel>();
        }
    }
}
