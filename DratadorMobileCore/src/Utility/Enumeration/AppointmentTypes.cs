/*
 * Numeric codes for appointment types and some appointment states, which other enums borrow by
 * casting. Several names share a value, so comparing the integer cannot tell them apart, and
 * casting such a number back yields only one of its names.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum AppointmentTypes
    {
        Follow_Up_Visit = 1,
        New_Patient_Visit = 2,
        Nursing_only = 3,
        Urgent_Visit = 4,
        Rejected = 5,
        /// <summary>
        /// Shares 5 with Rejected, so a switch cannot hold case labels for both.
        /// </summary>
        Wellness_Exam = 5,
        Initial_Evaluation = 6,
        Surgery = 7,
        System_Generated = 8,
        /// <summary>
        /// Cancelled (18) and Checked_out (39) feed AppointmentStatus, and Completed and Cancelled
        /// feed DiagnosisStatusId, so changing them changes those values too.
        /// </summary>
        Cancelled = 18,
        Checked_out = 39,
        Completed = 9,
        Discharged = 28,
		/// <summary>
		/// Shares 9 with Completed, just as Osteopathic_Manipulation shares 18 with Cancelled.
		/// </summary>
		Physical_Therapy = 9,
		In_Office_Procedure = 10,
		Physical_Therapy_Initial_Evaluation = 11,
		Physical_Therapy_Evaluation = 12,
		Upper_EMG = 13,
		Lower_EMG = 14,
		Upper_NCV = 15,
		Lower_NCV = 16,
        ROM = 17,
        Osteopathic_Manipulation  = 18,
        Ultrasound_Guided_Injection = 19,
		X_Ray = 20,
		MRI = 21,
        Narrative_Report = 22,
        Permanency_Report =23,
        Post_Op_Visit = 24,
        Trigger_Point_Injection = 25,
        Urine_Screening = 26,
        Diagnostic_Ultrasound = 27,
        Peripheral_Joint_Injections = 28,
        PRP_Injections = 29,
        Admin_Request = 30,
        Other = 31,
        Consultation = 32,
        Physical_Therapy_ReEvaluation = 33,
        Surgery_Consultation = 34,
        Urgent_Doctor_Visit = 35,
        Scheduled_Loss_Of_Use = 36,
        IME = 37,
        Depo = 38,
        Emergency_Add_On = 39,
        Physical_Therapy_Follow_Up = 40,
        Life_Plan_Report = 41,
        Lower_EMG_and_Lower_NCV = 42,
        Lower_EMG_and_Upper_NCV = 43,
        Upper_EMG_and_Upper_NCV = 44,
        Upper_EMG_and_Lower_NCV = 45,
        Telemedicine_Follow_Up = 47,
        Discharged_from_PACU = 54,
        Discharged_from_Facility =55,
        /// <summary>
        /// Valued 111 though declared among the 50s; declaration order does not set explicit
        /// values.
        /// </summary>
        In_Transit_From_Surgery = 111,
        Telemedicine_Physical_Therapy_Visit = 57,
        Telemedicine_Post_Op_Follow_Up = 58,
        Telemedicine_Initial_Evaluation = 59,
        Telemedicine_COVID19_Pre_Screening = 60
    }
}
