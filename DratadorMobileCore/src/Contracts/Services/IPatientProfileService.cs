using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Patient profile service interface
    /// </summary>
    public interface IPatientProfileService
    {
        /// <summary>
        /// Gets the patient profile details.
        /// </summary>
        /// <returns>The patient profile details.</returns>
        /// <param name="memberId">Member identifier.</param>
        Task<PatientProfileDetails> GetPatientProfileDetails(long memberId);
        /// <summary>
        /// Gets the patient profile image.
        /// </summary>
        /// <returns>The patient profile image.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="Filename">Filename.</param>
        Task<MemberPhoto> GetPatientProfileImage(long MemberId, string Filename);
        /// <summary>
        /// Gets the patient social history.
        /// </summary>
        /// <returns>The patient social history.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientSocialHistoryDetails> GetPatientSocialHistory(long? PatientId);
        /// <summary>
        /// Gets the patient alcohol list.
        /// </summary>
        /// <returns>The patient alcohol list.</returns>
        Task<PatientAlcoholList> GetPatientAlcoholList();
        /// <summary>
        /// Posts the patient profile image.
        /// </summary>
        /// <returns>The patient profile image.</returns>
        /// <param name="profilePhoto">Profile photo.</param>
        Task<MemberPhoto> PostPatientProfileImage(MemberPhoto profilePhoto);
        /// <summary>
        /// Removes the patient profile image.
        /// </summary>
        /// <returns>The patient profile image.</returns>
        /// <param name="profilePhoto">Profile photo.</param>
        Task<APIResponse> RemovePatientProfileImage(MemberPhoto profilePhoto);
        /// <summary>
        /// Posts the patient insurance details.
        /// </summary>
        /// <returns>The patient insurance details.</returns>
        /// <param name="patientInsuranceInfo">Patient insurance info.</param>
        Task<PatientInsuranceInfo> PostPatientInsuranceDetails(PatientInsuranceInfo patientInsuranceInfo);
        /// <summary>
        /// Gets the patient insurance image details.
        /// </summary>
        /// <returns>The patient insurance image details.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientInsuranceInfo> GetPatientInsuranceImageDetails(long PatientId);
        /// <summary>
        /// Gets the patient insurance image file content.
        /// </summary>
        /// <returns>The patient insurance image file content.</returns>
        /// <param name="InsuranceImageName">Insurance image name.</param>
        Task<PatientInsuranceInfo> GetPatientInsuranceImageFileContent(string InsuranceImageName);
        /// <summary>
        /// Gets the patient family history list.
        /// </summary>
        /// <returns>The patient family history list.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientConditionsList> GetPatientFamilyHistoryList(long? PatientId);
        /// <summary>
        /// Gets the patient allergies list.
        /// </summary>
        /// <returns>The patient allergies list.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientAllergiesList> GetPatientAllergiesList(long? PatientId);
        /// <summary>
        /// Gets the patient surgeries list.
        /// </summary>
        /// <returns>The patient surgeries list.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientSurgeryList> GetPatientSurgeriesList(long? PatientId);
        /// <summary>
        /// Gets the height unit.
        /// </summary>
        /// <returns>The height unit.</returns>
        Task<HeightUnitList> GetHeightUnit();
        /// <summary>
        /// Posts the patient portal vitals.
        /// </summary>
        /// <returns>The patient portal vitals.</returns>
        /// <param name="patientPortalVitals">Patient portal vitals.</param>
        Task<PatientPortalVitals> PostPatientPortalVitals(PatientPortalVitals patientPortalVitals);
        /// <summary>
        /// Gets the patient health records.
        /// </summary>
        /// <returns>The patient health records.</returns>
        /// <param name="EpisodeId">Episode identifier.</param>
        /// <param name="DocumentTypeId">Document type identifier.</param>
        Task<EpisodeDocumentList> GetPatientHealthRecords(long EpisodeId, int? DocumentTypeId);
        /// <summary>
        /// Posts the patient social history.
        /// </summary>
        /// <returns>The patient social history.</returns>
        /// <param name="patientSocialHistoryDetails">Patient social history details.</param>
        Task<PatientSocialHistoryDetails> PostPatientSocialHistory(PatientSocialHistoryDetails patientSocialHistoryDetails);
        /// <summary>
        /// Posts the patient surgery history condition.
        /// </summary>
        /// <returns>The patient surgery history condition.</returns>
        /// <param name="patientSurgeryHistoryCondition">Patient surgery history condition.</param>
        Task<PatientSurgery> PostPatientSurgeryHistoryCondition(PatientSurgery patientSurgeryHistoryCondition);
        /// <summary>
        /// Posts the patient allergyy history condition.
        /// </summary>
        /// <returns>The patient allergyy history condition.</returns>
        /// <param name="patientAllergyyHistoryCondition">Patient allergyy history condition.</param>
        Task<PatientAllergies> PostPatientAllergyyHistoryCondition(PatientAllergies patientAllergyyHistoryCondition);
        /// <summary>
        /// Posts the patient medical history condition.
        /// </summary>
        /// <returns>The patient medical history condition.</returns>
        /// <param name="patientMedicalHistoryCondition">Patient medical history condition.</param>
        Task<PatientConditions> PostPatientMedicalHistoryCondition(PatientConditions patientMedicalHistoryCondition);
        /// <summary>
        /// Posts the patient family history condition.
        /// </summary>
        /// <returns>The patient family history condition.</returns>
        /// <param name="patientFamilyHistoryCondition">Patient family history condition.</param>
        Task<PatientConditions> PostPatientFamilyHistoryCondition(PatientConditions patientFamilyHistoryCondition);
        /// <summary>
        /// Removes the patient insurance image.
        /// </summary>
        /// <returns>The patient insurance image.</returns>
        /// <param name="patientInsuranceInfo">Patient insurance info.</param>
        Task<PatientInsuranceInfo> RemovePatientInsuranceImage(PatientInsuranceInfo patientInsuranceInfo);
        /// <summary>
        /// Gets the patient medical history list.
        /// </summary>
        /// <returns>The patient medical history list.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientConditionsList> GetPatientMedicalHistoryList(long? PatientId);
        /// <summary>
        /// Deletes the patient medical history item.
        /// </summary>
        /// <returns>The patient medical history item.</returns>
        /// <param name="patientMedicalHistoryCondition">Patient medical history condition.</param>
        Task<APIResponse> DeletePatientMedicalHistoryItem(PatientConditions patientMedicalHistoryCondition);
        /// <summary>
        /// Deletes the patient surgery history item.
        /// </summary>
        /// <returns>The patient surgery history item.</returns>
        /// <param name="patientSurgicalHistoryCondition">Patient surgical history condition.</param>
        Task<APIResponse> DeletePatientSurgeryHistoryItem(PatientSurgery patientSurgicalHistoryCondition);
        /// <summary>
        /// Deletes the patient allergy item.
        /// </summary>
        /// <returns>The patient allergy item.</returns>
        /// <param name="patientAllergyyHistoryCondition">Patient allergyy history condition.</param>
        Task<APIResponse> DeletePatientAllergyItem(PatientAllergies patientAllergyyHistoryCondition);
        /// <summary>
        /// Deletes the patient family history item.
        /// </summary>
        /// <returns>The patient family history item.</returns>
        /// <param name="patientFamilyHistoryCondition">Patient family history condition.</param>
        Task<APIResponse> DeletePatientFamilyHistoryItem(PatientConditions patientFamilyHistoryCondition);
        /// <summary>
        /// Gets the patient portal vitals.
        /// </summary>
        /// <returns>The patient portal vitals.</returns>
        /// <param name="PatientId">Patient identifier.</param>
        Task<PatientPortalVitals> GetPatientPortalVitals(long PatientId);
    }
}
