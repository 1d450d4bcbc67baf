/*
 * Wraps the patient portal endpoints for a patient's own profile: the photo, insurance images,
 * social, medical, family, allergy and surgery history, vitals and health records. Each method
 * builds an absolute URL and hands it to the injected IRESTService, then returns the typed object
 * that service produces. Reads go through GetData, with their values placed in the query string.
 * Writes and deletes serialize the given model to JSON with Newtonsoft.Json and send it through
 * PostData. The class holds no state apart from the REST service reference, so no method depends
 * on another having run first.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Dratador.Mobile.Core.Services.API
{
    public class PatientProfileService : IPatientProfileService
    {
        /// <summary>
        /// Every method in the class reaches the network only through this reference; it is
        /// protected, so a derived class can issue its own calls through the same service.
        /// </summary>
        protected readonly IRESTService _restService;
        /// <summary>
        /// The service is stored as given and used by every later call.
        /// </summary>
        public PatientProfileService(IRESTService restService)
        {
            _restService = restService;
        }

        #region PatientInfo
        public async Task<PatientProfileDetails> GetPatientProfileDetails(long MemberId)
        {
            // MemberId is a non-nullable long, so the query always carries a number; for example,
            // 42 gives memberId=42.
            return await _restService.GetData<PatientProfileDetails>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetMemberPhotoAndDetail?memberId={0}", MemberId));
        }

        /// <summary>
        /// A null Filename is sent as an empty profilePhoto value rather than raising an exception;
        /// for example, 7 and "my photo.jpg" give memberId=7&amp;profilePhoto=my%20photo.jpg.
        /// </summary>
        public async Task<MemberPhoto> GetPatientProfileImage(long MemberId, string Filename)
        {
            // The file name is escaped, so names with spaces, ampersands or other reserved
            // characters reach the server whole.
            return await _restService.GetData<MemberPhoto>(string.Format("https://qaapi.patientportal.example/api/Account/DownloadMemberPhoto/?memberId={0}&profilePhoto={1}",
                MemberId, Uri.EscapeDataString(Filename ?? string.Empty)));
        }

        /// <summary>
        /// PatientId is nullable, and string.Format renders null as an empty string, so a missing
        /// id sends "PatientId=" with no value, while 15 sends PatientId=15. The same rule holds
        /// for every long? getter below.
        /// </summary>
        public async Task<PatientSocialHistoryDetails> GetPatientSocialHistory(long? PatientId)
        {
            return await _restService.GetData<PatientSocialHistoryDetails>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientSmokeAlcoholDrug?PatientId={0}",
                       PatientId));
        }

        public async Task<PatientAlcoholList> GetPatientAlcoholList()
        {
            // The URL has no placeholders, so string.Format returns it unchanged; GetHeightUnit
            // works the same way.
            return await _restService.GetData<PatientAlcoholList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientAlcoholList"));
        }

        public async Task<MemberPhoto> PostPatientProfileImage(MemberPhoto profilePhoto)
        {
            // The whole model is serialized with default Newtonsoft settings, so every public
            // property goes into the body, including those that are null.
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(profilePhoto);
            // Photo upload, photo removal, insurance upload and insurance image removal pass true
            // as the last PostData argument. The history, vitals and delete calls pass false
            // there. Both flags are forwarded unchanged.
            return await _restService.PostData<MemberPhoto>("https://qaapi.patientportal.example/api/Account/PostMemberPhotoData", _jsonData, false, true);
        }

        /// <summary>
        /// Removal posts the same MemberPhoto shape that upload sends, but the reply is read as a
        /// generic APIResponse rather than as a photo.
        /// </summary>
        public async Task<APIResponse> RemovePatientProfileImage(MemberPhoto profilePhoto)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(profilePhoto);
            return await _restService.PostData<APIResponse>("https://qaapi.patientportal.example/api/Account/DeleteMemberPhoto", _jsonData, false, true);
        }

        /// <summary>
        /// The reply is read as PatientInsuranceInfo, the same type returned by
        /// GetPatientInsuranceImageDetails and GetPatientInsuranceImageFileContent. One model
        /// therefore serves upload, lookup and content fetch.
        /// </summary>
        public async Task<PatientInsuranceInfo> PostPatientInsuranceDetails(PatientInsuranceInfo patientInsuranceInfo)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(patientInsuranceInfo);
            return await _restService.PostData<PatientInsuranceInfo>("https://qaapi.patientportal.example/api/PatientPortal/UploadPatientInsuranceImage", _jsonData, false, true);
        }

        public async Task<PatientInsuranceInfo> GetPatientInsuranceImageDetails(long PatientId)
        {
            return await _restService.GetData<PatientInsuranceInfo>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientInsuranceImage?PatientId={0}",
                PatientId));
        }

        /// <summary>
        /// The image name goes into the query escaped, like the photo file name above.
        /// </summary>
        public async Task<PatientInsuranceInfo> GetPatientInsuranceImageFileContent(string InsuranceImageName)
        {
            // A null image name is sent as "FileName=" with no value.
            return await _restService.GetData<PatientInsuranceInfo>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientInsuranceImageFileContent?FileName={0}",
                Uri.EscapeDataString(InsuranceImageName ?? string.Empty)));
        }

        /// <summary>
        /// Family history and medical history (GetPatientMedicalHistoryList) both deserialize into
        /// PatientConditionsList and differ only in their route.
        /// </summary>
        public async Task<PatientConditionsList> GetPatientFamilyHistoryList(long? PatientId)
        {
            return await _restService.GetData<PatientConditionsList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientFamilyHistoryConditions?PatientId={0}",
                       PatientId));
        }

        public async Task<PatientAllergiesList> GetPatientAllergiesList(long? PatientId)
        {
            return await _restService.GetData<PatientAllergiesList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientAllergies?PatientId={0}",
                       PatientId));
        }

        public async Task<PatientSurgeryList> GetPatientSurgeriesList(long? PatientId)
        {
            return await _restService.GetData<PatientSurgeryList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientSurgeries?PatientId={0}",
                       PatientId));
        }

        #endregion

        #region PatientPortal Vitals
        public async Task<HeightUnitList> GetHeightUnit()
        {
            return await _restService.GetData<HeightUnitList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetHeightUnit"));
        }

        public async Task<PatientPortalVitals> PostPatientPortalVitals(PatientPortalVitals patientPortalVitals)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(patientPortalVitals);
            // The reply is deserialized as PatientPortalVitals, the same type that
            // GetPatientPortalVitals reads.
            return await _restService.PostData<PatientPortalVitals>("https://qaapi.patientportal.example/api/PatientPortal/InsUpdPatientPortalVitals", _jsonData, false, false);
        }

        public async Task<EpisodeDocumentList> GetPatientHealthRecords(long EpisodeId, int? DocumentTypeId)
        {
            // EpisodeId always appears as a number, but a null DocumentTypeId leaves DocumentType
            // empty; for example, 9 and null give EpisodeId=9&DocumentType=.
            return await _restService.GetData<EpisodeDocumentList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetHealthRecords?EpisodeId={0}&DocumentType={1}",
                       EpisodeId, DocumentTypeId));
        }

        public async Task<PatientSocialHistoryDetails> PostPatientSocialHistory(PatientSocialHistoryDetails patientSocialHistoryDetails)
        {
            var _jsonData = JsonConvert.SerializeObject(patientSocialHistoryDetails);
            return await _restService.PostData<PatientSocialHistoryDetails>("https://qaapi.patientportal.example/api/PatientPortal/InsertUpdatePatientSmokeAlcoholDrug", _jsonData, false, false);
        }

        public async Task<PatientSurgery> PostPatientSurgeryHistoryCondition(PatientSurgery patientSurgeryHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientSurgeryHistoryCondition);
            return await _restService.PostData<PatientSurgery>("https://qaapi.patientportal.example/api/PatientPortal/InsertUpdatePatientSurgery", _jsonData, false, false);
        }

        public async Task<PatientAllergies> PostPatientAllergyyHistoryCondition(PatientAllergies patientAllergyyHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientAllergyyHistoryCondition);
            // The reply is read as PatientAllergies, the same type that DeletePatientAllergyItem
            // takes as input.
            return await _restService.PostData<PatientAllergies>("https://qaapi.patientportal.example/api/PatientPortal/UpdatePatientAllergies", _jsonData, false, false);
        }

        public async Task<PatientConditions> PostPatientMedicalHistoryCondition(PatientConditions patientMedicalHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientMedicalHistoryCondition);
            return await _restService.PostData<PatientConditions>("https://qaapi.patientportal.example/api/PatientPortal/UpdatePatientCondition", _jsonData, false, false);
        }

        /// <summary>
        /// Insurance image removal reads back a PatientInsuranceInfo, whereas photo removal reads
        /// an APIResponse.
        /// </summary>
        public async Task<PatientInsuranceInfo> RemovePatientInsuranceImage(PatientInsuranceInfo patientInsuranceInfo)
        {
            var _jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(patientInsuranceInfo);
            return await _restService.PostData<PatientInsuranceInfo>("https://qaapi.patientportal.example/api/PatientPortal/DeleteInsuranceImage", _jsonData, false, true);
        }

        public async Task<PatientConditionsList> GetPatientMedicalHistoryList(long? PatientId)
        {
            return await _restService.GetData<PatientConditionsList>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientConditions?PatientId={0}",
                       PatientId));
        }

        /// <summary>
        /// This method posts a PatientConditions exactly as PostPatientMedicalHistoryCondition
        /// does; the two differ only in the route they post to.
        /// </summary>
        public async Task<PatientConditions> PostPatientFamilyHistoryCondition(PatientConditions patientFamilyHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientFamilyHistoryCondition);
            return await _restService.PostData<PatientConditions>("https://qaapi.patientportal.example/api/PatientPortal/UpdatePatientFHCondition", _jsonData, false, false);
        }

        /// <summary>
        /// Each delete method sends the full serialized item rather than just an id, and reads back
        /// an APIResponse.
        /// </summary>
        public async Task<APIResponse> DeletePatientMedicalHistoryItem(PatientConditions patientMedicalHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientMedicalHistoryCondition);
            return await _restService.PostData<APIResponse>("https://qaapi.patientportal.example/api/PatientPortal/DeletePatientConditions", _jsonData, false, false);
        }

        public async Task<APIResponse> DeletePatientSurgeryHistoryItem(PatientSurgery patientSurgeryHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientSurgeryHistoryCondition);
            return await _restService.PostData<APIResponse>("https://qaapi.patientportal.example/api/PatientPortal/DeletePatientSurgery", _jsonData, false, false);
        }
        public async Task<APIResponse> DeletePatientAllergyItem(PatientAllergies patientAllergyyHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(patientAllergyyHistoryCondition);
            return await _restService.PostData<APIResponse>("https://qaapi.patientportal.example/api/PatientPortal/DeletePatientAllergies", _jsonData, false, false);
        }
        public async Task<APIResponse> DeletePatientFamilyHistoryItem(PatientConditions PatientFamilyHistoryCondition)
        {
            var _jsonData = JsonConvert.SerializeObject(PatientFamilyHistoryCondition);
            return await _restService.PostData<APIResponse>("https://qaapi.patientportal.example/api/PatientPortal/DeletePatientFHConditions", _jsonData, false, false);
        }

        /// <summary>
        /// PatientId is a non-nullable long here, unlike the history getters, which take long?, so
        /// a number is always sent.
        /// </summary>
        public async Task<PatientPortalVitals> GetPatientPortalVitals(long PatientId)
        {
            return await _restService.GetData<PatientPortalVitals>(string.Format("https://qaapi.patientportal.example/api/PatientPortal/GetPatientPortalVitalsForWeb?PatientId={0}",
                PatientId));
        }

        #endregion
    }
}
