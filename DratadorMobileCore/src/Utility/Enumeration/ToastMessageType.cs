/*
 * Groups the app's enumerations, and most of them fix each member to an explicit number so that
 * casting a stored or received integer gives the matching member. Many enums add alias names that
 * share a value with a main member, so Enum.Parse accepts either spelling and the number stays the
 * same. For a value shared by several names, ToString or Enum.GetName may return any of those
 * names. One enum takes its numbers from another enum's members.
 */
using System;

namespace Dratador.Mobile.Core.Utility.Enumeration
{
   /// <summary>
   /// No explicit values, so Toast is 0 and Progress is 1, and Toast is also
   /// default(ToastMessageType).
   /// </summary>
   public enum ToastMessageType
   {
      Toast,
       Progress
   } 

    public enum ProgressBarType
    {
        LinearProgressBar,
        CircularProgressBar
    }
    public enum SuperBillingSectionList
    {
        PatientInfo = 1,
        Diagnosis = 2,
        RecommendedTreatmentPlan = 3,
        DiagnosticTest = 4,
        WorkStatus = 5,
        VisitActivityTreatmentSummary = 6,
        XRay = 7,
        ExistingWorkStatus = 8,
        ExistingDiagnosisCodes = 9,
        ExistingDiagnosisandProgress=10,
        TreatmentPlan = RecommendedTreatmentPlan, Diagnostictest = DiagnosticTest, VisitActivity = VisitActivityTreatmentSummary, ExistingDiagnosisAndProgress = ExistingDiagnosisandProgress,
        /// <summary>
        /// Sits well outside the 1 to 10 range used by the other sections.
        /// </summary>
        Notes = 9999
    }
    public enum PatientConditions
    {
        MedicalConditions = 1,
        SurgicalConditions = 2,
        FamilyConditions = 3,
        AllergiesConditions = 4,
        /// <summary>
        /// The snake-case and alternate names resolve to the same four values, so Enum.Parse of
        /// "family_history" and of "FamilyHistory" both give 3.
        /// </summary>
        medical_condition = MedicalConditions, MedicalHistory = MedicalConditions,
        surgical_condition = SurgicalConditions, Surgery = SurgicalConditions,
        family_history = FamilyConditions, FamilyHistory = FamilyConditions,
        allergies = AllergiesConditions, Allergies = AllergiesConditions
    }
    public enum PatientDocumentType
    {
        PatientImaging = 1,
        PatientLab = 2
    }
    public enum MemberRoles
    {
        Admin = 1,
        Physician = 2,
        Surgeon = 19,
        MedicalAssistant = 20,
        PhysicianAssistant = 34,
        Anesthesiologist = 56,
        Patient = 5,
        PracticeAdmin = 53,
        LocationAdmin = 36,
        Frontdesk = 12
    }
    public enum PatientInsuranceImageType
    {
        Front = 1,
        Back = 2
    }
    public enum PatientAllergieObserved
    {
        Chidhood = 1,
        Adulthood = 2,
        Unknown = 3,
        NA = Unknown,
        Current = Adulthood,
        Prior = Chidhood
    }
    public enum PatientGenderTypes
    {
        /// <summary>
        /// No member is 0, so default(PatientGenderTypes) matches no name, unlike GenderTypes,
        /// where 0 is Select.
        /// </summary>
        M = 1,
        F = 2,
        U = 3
    }
    public enum PINScreenType
    {
        Login,
        Create,
        CreateConfirm
    }
    public enum RecommendedTreatmentPlan
    {
        PhysicalTheropy=9,
        FUP=1,
    }
    public enum GenderTypes
    {
        Select = 0,
        Male = 1,
        Female = 2,
        Other = 3,
        MALE = Male,
        FEMALE = Female,
        OTHER = Other
    }
    public enum GeneralAppointmentTypes
    {
        Online = 1,
        Inperson = 2,
        Video = Online,
        CallMyOffice = Online
    }
    /// <summary>
    /// Statuses a provider sets on a patient's general appointment request (the PatientAppointmentStatus numbers).
    /// </summary>
    public enum GeneralAppointmentStatuses
    {
        /// <summary>
        /// Because these members are built from PatientAppointmentStatus, casting Complete to
        /// PatientAppointmentStatus gives Patient_Requested_For_Confirmation; reschedule (215) has
        /// no member here.
        /// </summary>
        Complete = PatientAppointmentStatus.Patient_Requested_For_Confirmation,
        Cancel = PatientAppointmentStatus.Patient_Requested_For_Cancellation
    }
    public enum PatientAppointmentStatus
    {
        Patient_Requested_For_Cancellation =214,
        Patient_Requested_For_Reschedule =215,
        Patient_Requested_For_Confirmation =197
    }
    public enum SpecialistSaveType
    {
        Spine = 1,
        Ortho = 2,
        Pain_Mgmt = 3,
        Podiatry = 8,
        Other = 9,
        SPINE = Spine, ORTHOPEDIC = Ortho, PAINMANAGEMENT = Pain_Mgmt, PODIATRY = Podiatry, OTHER = Other
    }
    /// <summary>
    /// Uses the same names as SpecialistSaveType but different numbers: Spine is 2 here and 1
    /// there, and Ortho is 1 here and 2 there. Convert between the two by name, because an integer
    /// cast of SpecialistSaveType.Spine gives Ortho here.
    /// </summary>
    public enum SpecialistType
    {
        Spine = 2,
        Ortho = 1,
        Pain_Mgmt = 3,
        Podiatry = 4,
        Other = 19,
        SPINE = Spine, ORTHOPEDIC = Ortho, PAINMANAGEMENT = Pain_Mgmt, Pain = Pain_Mgmt, PODIATRY = Podiatry, OTHER = Other
    }

    public enum TranscriptionStatus
    {
        InProgress = 17,
        Dictation_Completed = 107,
        Transcription_In_Progress= 117,
        Waiting_for_Transcription_QA_1 = 118,
        Waiting_for_Transcription_QA_2= 120,
        Transcription_QA_2_In_Progress= 121,
        Waiting_for_Provider_Approval= 122,
        Provider_Approved= 123,
        Provider_Rejected = 124,
        Transcription_QA_1_Rejected = 130,
        Provider_Approved_Manually = 131,
        /// <summary>
        /// Short aliases, so Approved equals 123 and Rejected equals 124 and they compare equal to
        /// the Provider_ members.
        /// </summary>
        Approved = Provider_Approved,
        Rejected = Provider_Rejected
    }

}
