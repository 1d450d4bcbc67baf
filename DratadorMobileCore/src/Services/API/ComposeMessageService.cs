/*
 * Sends a composed message by posting the Compose object as JSON through IRESTService. It returns
 * the server's Compose reply, or null when the call fails.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Services.API
{
    public class ComposeMessageService : IComposeMessageService
    {
        protected readonly IRESTService _restService;
        public ComposeMessageService(IRESTService restService)
        {
            _restService = restService;
        }
        public async Task<Compose> ComposeMail(Compose ComposeRequest)
        {
            Compose _mailResponse = await _restService.PostData<Compose>("https://qaapi.dratador.example/api/Message/Compose", JsonConvert.SerializeObject(ComposeRequest));
            return _mailResponse;
        }
    }
}
