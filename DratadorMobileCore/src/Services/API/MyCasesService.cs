/*
 * Fetches one page of a member's cases. Both the member id and the page come in as strings, are
 * formatted into the query, and are sent through the shared REST service's GetData.
 */
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    public class MyCasesService : IMyCasesService
    {
        protected readonly IRESTService _restService;
        public MyCasesService(IRESTService restService)
        {
            _restService = restService;
        }

        public async Task<MyCasesResponse> GetMyCases(string MemberId, string Page)
        {
     
            // Page is passed through as given. For example, MemberId "7" and Page "2" give
            // "?MemberId=7&page=2".
            string Url = string.Format("https://qaapi.patientportal.example/api/Patient/MyCasesForMember?MemberId={0}&page={1}", MemberId, Page);
            return await _restService.GetData<MyCasesResponse>(Url, false, false);
        }
    }
}
