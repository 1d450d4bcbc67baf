using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Newtonsoft.Json;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// REST calls of the telemedicine visit list: the schedules, the visit link to the patient and
    /// the virtual visit statuses.
    /// </summary>
    public class TelemedicineService : ITelemedicineService
    {
        protected readonly IRESTService _restService;
        public TelemedicineService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// param is the search model as JSON; it goes into the query escaped, like the other
        /// SearchModelJson calls.
        /// </summary>
        public async Task<TelMedScheduleSearchModel> GetTelemedicineAppointmentList(string param)
        {
            return await _restService.GetData<TelMedScheduleSearchModel>(string.Format(UrlConstants.GetTelemedicineAppointmentListApi, System.Uri.EscapeDataString(param ?? string.Empty)));
        }

        public async Task<SendPatientMailSMSPostData> PostSendPatientMailORSMS(SendPatientMailSMSPostData postSendPatientMailORSMS)
        {
            string requestString = JsonConvert.SerializeObject(postSendPatientMailORSMS);
            return await _restService.PostData<SendPatientMailSMSPostData>(UrlConstants.PostSendPatientMailORSMSApi, requestString);
        }

        public async Task<Statuses> GetVirtualVisitStatusesList()
        {
            return await _restService.GetData<Statuses>(UrlConstants.GetVirtualVisitStatusesListApi);
        }
    }
}
