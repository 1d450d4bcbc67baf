/*
 * Looks up a member's locations that match a search text and posts a general appointment request.
 * Both calls go through the injected IRESTService using MobileServices.InviteServices templates.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;

using Newtonsoft.Json;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    public class InviteService : IInviteService
    {
        protected readonly IRESTService _restService;
        public InviteService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }

        /// <summary>
        /// A null MemberId formats as an empty value, and the search text is escaped before it is
        /// placed into the URL.
        /// </summary>
        public async Task<Locations> GetMemberLocationsForRequestAppointment(long? MemberId, string SearchLocationString)
        {
            return await _restService.GetData<Locations>(string.Format(MobileServices.InviteServices.GetMemberLocationsForRequestAppointment, MemberId, Uri.EscapeDataString(SearchLocationString ?? string.Empty)));
        }

        /// <summary>
        /// The request is serialized whole and posted to the SaveAppointmentRequestLatest endpoint.
        /// The reply is read back as the same request type.
        /// </summary>
        public async Task<GeneralAppointmentRequest> PostInviteAppointmentRequest(GeneralAppointmentRequest InviteappointmentRequest)
        {
            string requestString = JsonConvert.SerializeObject(InviteappointmentRequest);
            return await _restService.PostData<GeneralAppointmentRequest>(MobileServices.InviteServices.SaveAppointmentRequestLatest, requestString);

        }

    }
}
