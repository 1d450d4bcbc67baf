/*
 * Makes a single read call: it formats PatientId and MemberId into the MobileServices.ErxService
 * template and returns the injected REST service's reply as an ErxModel.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;

using Newtonsoft.Json;
using Dratador.Mobile.Core.Model;


namespace Dratador.Mobile.Core.Services.API
{
    public class ErxService : IErxService
    {
        protected readonly IRESTService _restService;
        public ErxService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }

        public async Task<ErxModel> GetPatientAddEazyMedication(long PatientId, int? MemberId)
        {
            // A null MemberId is written into the URL as empty text.
            return await _restService.GetData<ErxModel>(string.Format(MobileServices.ErxService.GetPatientAddEazyMedication, PatientId, MemberId));
        }
    }
}
