using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Member profile service.
    /// </summary>
    public interface IMemberProfileService
    {
        /// <summary>
        /// Profile data uses the same MemberSignUp model as sign-up.
        /// </summary>
        Task<MemberSignUp> GetMemberProfileInfo(long MemberId);
        Task<MemberSignUp> PostMemberProfileInfo(MemberSignUp Member);
        /// <summary>
        /// Returns the photo model sent back by the server.
        /// </summary>
        Task<MemberPhoto> PostMemberProfilePic(MemberPhoto Member);
        /// <summary>
        /// Takes the device info and returns a DeviceInfo.
        /// </summary>
        Task<DeviceInfo> MemberDeleteAccount(DeviceInfo deviceInfo);
        /// <summary>
        /// Identifies the photo to delete through the MemberPhoto model.
        /// </summary>
        Task<APIResponse> DeleteMemberProfilePhoto(MemberPhoto Member);

        /// <summary>
        /// Updates the password.
        /// </summary>
        /// <returns>The password.</returns>
        /// <param name="updatePasswordInfo">Update password info.</param>
        Task<APIResponse> UpdatePassword(UpdatePassword updatePasswordInfo);

        /// <summary>
        /// Returns the dashboard view model for one episode.
        /// </summary>
        Task<Model.App.PatientPortalDashboardViewModel> GetPatientHealthDetails(long EpisodeId);
        /// <summary>
        /// Looks up the document by its physical file name.
        /// </summary>
        Task<EpisodeDocument> GetPatientDiagnosticTestDocumentFile(string PhysicalFileName);
        /// <summary>
        /// Lists the lab report documents for one diagnostic test.
        /// </summary>
        Task<EpisodeDocumentList> GetPatientLabReportList(long EpisodeDiagnosticTestId);
        /// <summary>
        /// The appointment date is a string; the member and transcription ids are optional.
        /// </summary>
        Task<EpisodeDocument> GetPatientAppointmentDocuments(int episodeId, int patientId, string appointmentDate, int? memberId, int? episodeAudioTranscriptionId);

        /// <summary>
        /// Posts the update patient portal demographics.
        /// </summary>
        /// <returns>The update patient portal demographics.</returns>
        /// <param name="patient">Patient.</param>
        Task<Patient> PostUpdatePatientPortalDemographics(Patient patient);
        /// <summary>
        /// Looks up demographics by member id, not by patient id.
        /// </summary>
        Task<PatientProfileModel> GetPatientDemographicsDetails(long MemberId);
        /// <summary>
        /// Looks up payers by patient id.
        /// </summary>
        Task<PatientPayers> GetPatientInsuranceDetails(long PatientId);

        /// <summary>
        /// Gets the appointment assesments.
        /// </summary>
        /// <returns>The appointment assesments.</returns>
        /// <param name="episodeId">Episode identifier.</param>
        /// <param name="episodeAppointmentId">Episode appointment identifier.</param>
        Task<Model.App.PatientPortalDashboardViewModel> GetAppointmentAssesments(long? episodeId, int? episodeAppointmentId);
    }
}
