using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SupBillPatientDemographics class implements the Response model.
    /// This holds the list of Superbill Patient demographics.
    /// </summary>
    public class SupBillPatientDemographics : APIResponse
    {
        /// <summary>
        /// Memo and payer lists start empty, so a patient with neither still shows two empty lists.
        /// </summary>
        public SupBillPatientDemographics()
        {
            // One string per memo line about the patient's case.
            CaseManagementMemo = new List<string>();
            // One entry per payer; PriorityId and PriorityName give each payer's rank.
            PatientPayers = new List<SupBillPayers>();
        }


        /// <summary>
        /// Property that holds the checked in time.
        /// </summary>
        public DateTime? CheckedInTime { get; set; }

        /// <summary>
        /// Property that holds the appointmentstart time.
        /// </summary>
        public DateTime? AppointmentStartTime { get; set; }

        /// <summary>
        /// Property that holds the provider name.
        /// </summary>
        public string ProvoiderName { get; set; }

       
        /// <summary>
        /// Property that holds the SV Provider name.
        /// </summary>
        public string SVProvoiderName { get; set; }

        /// <summary>
        /// Property that holds the appointmenttypeid.
        /// </summary>
        public long? AppointmentTypeId { get; set; }

        /// <summary>
        /// Property that holds the appointmenttypename.
        /// </summary>
        public string AppointmentTypeName { get; set; }

        /// <summary>
        /// Property that holds the patient name.
        /// </summary>
        public string PatientName { get; set; }

        /// <summary>
        /// Property that holds the patient account number.
        /// </summary>
        public string PatAccNum { get; set; }

        /// <summary>
        /// Property that holds the lynxid.
        /// </summary>
        public string LynxId { get; set; }

        /// <summary>
        /// Property that holds the phonenumber.
        /// </summary>
        public string PhoneNumber { get; set; }
        
        /// <summary>
        /// Property that holds the DOB.
        /// </summary>
        public string DOB { get; set; }

        /// <summary>
        /// Property that holds the patient age.
        /// </summary>
        public int? Age { get; set; }

        /// <summary>
        /// Property that holds the accident date.
        /// </summary>
        public DateTime? AccidentDate { get; set; }

        /// <summary>
        /// Property that holds the primary carrier.
        /// </summary>
        public string PrimaryCarrier { get; set; }

        /// <summary>
        /// Property that holds the epsiode status.
        /// </summary>
        public string EpisodeStatusName { get; set; }

        /// <summary>
        /// Property that holds the copay amount.
        /// </summary>
        public double? CoPay { get; set; }

        /// <summary>
        /// Property that holds the last fup details.
        /// </summary>
        public DateTime? LastFUP { get; set; }

        /// <summary>
        /// Property that holds the ptappointment count.
        /// </summary>
        public string PTAppointments { get; set; }

        /// <summary>
        /// Property that holds the fup appointments count.
        /// </summary>
        public string FUPAppointments { get; set; }

        /// <summary>
        /// Property that holds the case type.
        /// </summary>
        public string CaseTypeName { get; set; }

        /// <summary>
        /// Property that holds the provider signature.
        /// </summary>
        public string ProviderSignature { get; set; }

        /// <summary>
        /// Property that holds the episodeId.
        /// </summary>
        public int? EpisodeId { get; set; }

        /// <summary>
        /// Property that holds the practice logo.
        /// </summary>
        public string PracticeLogo { get; set; }

        /// <summary>
        /// Property that holds the list of more details against the corresponding patient.
        /// </summary>
        public List<string> CaseManagementMemo { get; set; }

        /// <summary>
        /// Property that holds the financial status of the patient.
        /// </summary>
        public string FinancialStatus { get; set; }

        /// <summary>
        /// Property that holds the timezone offset.
        /// </summary>
        public int? TimeZoneOffset { get; set; }

        /// <summary>
        /// Property that holds the practice name.
        /// </summary>
        public string PracticeName { get; set; }

        /// <summary>
        /// Property that holds the location name.
        /// </summary>
        public string LocationName { get; set; }

        /// <summary>
        /// Property that holds the location address.
        /// </summary>
        public string LocationAddress { get; set; }

        /// <summary>
        /// Property that holds the location city.
        /// </summary>
        public string LocationCity { get; set; }

        /// <summary>
        /// Property that holds the location state.
        /// </summary>
        public string LocationState { get; set; }

        /// <summary>
        /// Property that holds the location zipcode.
        /// </summary>
        public string LocationZipcode { get; set; }

        /// <summary>
        /// Property that holds the location phone number.
        /// </summary>
        public string LocationPhoneNumber { get; set; }

        /// <summary>
        /// Property that holds the location fax.
        /// </summary>
        public string LocationFax { get; set; }

        /// <summary>
        /// Property that holds the compliance name.
        /// </summary>
        public string Compliance { get; set; }

        /// <summary>
        /// Property that holds the patient payers.
        /// </summary>
        public List<SupBillPayers> PatientPayers { get; set; }

        /// <summary>
        /// Property that holds the next fup appointment.
        /// </summary>
        public DateTime? NextFUP { get; set; }

        /// <summary>
        /// Property that holds the Auth Counts
        /// </summary>
        public string AuthCounts { get; set; }
    }

    /// <summary>
    /// SupBillPayers class 
    /// </summary>
    public class SupBillPayers : APIResponse
    {
        /// <summary>
        /// Property that holds the payer id.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Property that holds the carrier name.
        /// </summary>
        public string Carrier { get; set; }

        /// <summary>
        /// Property that holds the balance amount.
        /// </summary>
        public double? BalanceAmount { get; set; }

        /// <summary>
        /// Property that holds the priority id.
        /// </summary>
        public int? PriorityId { get; set; }

        /// <summary>
        /// Property that holds the priority name.
        /// </summary>
        public string PriorityName { get; set; }
    }
}
