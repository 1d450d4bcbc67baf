using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SupBill PlannedAppointments class implements the Response class.
    /// This holds the list of Superbill planned appointments for the auto save.
    /// </summary>
    public class SupBillPlannedAppointments : APIResponse
    {
        /// <summary>
        /// Both lists start empty; the list holds entries of this same type, so one object can
        /// carry several planned appointments.
        /// </summary>
        public SupBillPlannedAppointments()
        {
            // Entries of the same type; each can hold its own nested lists too.
            PlannedAppointments = new List<SupBillPlannedAppointments>();
            // Referrals sent with the planned appointments.
            SpecialistReferral = new List<SpecialistReferral>();
        }

        /// <summary>
        /// Property that holds the id.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Property that holds the superbill details id.
        /// </summary>
        public int? SuperBilldetailsId { get; set; }

        /// <summary>
        /// Property that holds the appointmenttypeid.
        /// </summary>
        public int? AppointmentTypeId { get; set; }

        /// <summary>
        /// Property that holds the number of appointments per week.
        /// </summary>
        public int? NumberOfAppointmentsPerWeek { get; set; }

        /// <summary>
        /// Property that holds the number of weeks.
        /// </summary>
        public int? NumberOfWeeks { get; set; }

        /// <summary>
        /// Property that holds the created By details.
        /// </summary>
        public long  CreatedBy { get; set; }

        /// <summary>
        /// Property that holds the created on details.
        /// </summary>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Property that holds the modified by details.
        /// </summary>
        public int? ModifiedBy { get; set; }

        /// <summary>
        /// Property that holds the modified on.
        /// </summary>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Property that holds the planned appointments in an xml format.
        /// </summary>
        public string SupBillPlannedAppointmentsXML { get; set; }

        /// <summary>
        /// Property that holds the specialist details.
        /// </summary>
        public string SupBillSpecialistReferralsXML { get; set; }

        /// <summary>
        /// Property that holds the speciality id.
        /// </summary>
        public int? SpecialityId { get; set; }

        /// <summary>
        /// Property that holds the speciality name.
        /// </summary>
        public string Speciality { get; set; }

        /// <summary>
        /// Display name of the referred member, shown with the speciality.
        /// </summary>
        public string Membername { get; set; }

        /// <summary>
        /// Property that holds the planned appointment.
        /// </summary>
        public List<SupBillPlannedAppointments> PlannedAppointments { get; set; }

        /// <summary>
        /// Property that holds the List of Specialist referral.
        /// </summary>
        public List<SpecialistReferral> SpecialistReferral { get; set; }

    }
}
