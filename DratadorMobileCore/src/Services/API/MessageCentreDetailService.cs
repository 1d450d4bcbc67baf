/*
 * Fetches the detail of one message-centre message for a member. It builds the MessageDetails URL
 * from both ids and returns whatever the shared REST service's GetData call deserializes.
 */
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    public class MessageCentreDetailService : IMessageCentreDetailService
    {
        protected readonly IRESTService _restService;
        public MessageCentreDetailService(IRESTService restService)
        {
            _restService = restService;
        }

        public async Task<MessageCentreDetailResponse> GetMessageCentreDetail(int MessageId, string MemberId)
        {
     
            // MemberId is a string and is inserted unchanged. A null MemberId becomes an empty
            // value.
            string Url = string.Format("https://qaapi.patientportal.example/api/Message/MessageDetails?MessageId={0}&MemberId={1}", MessageId, MemberId);
            return await _restService.GetData<MessageCentreDetailResponse>(Url, false, false);
        }
    }
}
