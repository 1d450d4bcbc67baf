using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// The three folder calls differ only in path and response type, and all share one query shape.
    /// Change the three together.
    /// </summary>
    public class MessageCentreService : IMessageCentreService
    {
        protected readonly IRESTService _restService;
        public MessageCentreService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// SearchString is escaped before it is inserted, so search text containing '&amp;', '='
        /// or '#' stays part of the search. A null search or page is sent as an empty value,
        /// and the server decides what that means.
        /// </summary>
        public async Task<InboxResponse> GetInbox(string MemberId, string SearchString, string PageIndex)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Message/Inbox?MemberId={0}&SearchString={1}&PageIndex={2}", MemberId, System.Uri.EscapeDataString(SearchString ?? string.Empty), PageIndex);
            return await _restService.GetData<InboxResponse>(Url, false, false);
        }

        public async Task<SentResponse> GetSent(string MemberId, string SearchString, string PageIndex)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Message/Sent?MemberId={0}&SearchString={1}&PageIndex={2}", MemberId, System.Uri.EscapeDataString(SearchString ?? string.Empty), PageIndex);
            return await _restService.GetData<SentResponse>(Url, false, false);
        }

        public async Task<DraftResponse> GetDraft(string MemberId, string SearchString, string PageIndex)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Message/Draft?MemberId={0}&SearchString={1}&PageIndex={2}", MemberId, System.Uri.EscapeDataString(SearchString ?? string.Empty), PageIndex);
            return await _restService.GetData<DraftResponse>(Url, false, false);
        }
    }
}
