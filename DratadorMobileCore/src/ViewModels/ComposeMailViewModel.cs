/*
 * Sends a mail message by packing its sender, recipient, subject and body into a Compose object
 * and passing it to the compose message service. The method adds no checks or error handling, so
 * it passes on both the service's result and any exception it raises.
 */
using System.Threading.Tasks;
using System;

using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ComposeMailViewModel : BaseViewModel, IComposeMailViewModel
    {
        protected readonly IComposeMessageService _composeService;

        public ComposeMailViewModel(IMvxMessenger messenger, IComposeMessageService composeService)
           : base(messenger)
        { _composeService = composeService; }

        /// <summary>
        /// Wraps the four fields in a Compose object and returns the service's result.
        /// </summary>
        public async Task<Compose> ComposeSend(string Message_from, string Message_to, string Message_Subject,string Message_Body)
        {
            // The fields are copied as given; empty or null strings are not checked here.
            Compose Ttosend = new Compose
            {
                MessageFrom = Message_from,
                MessageTO = Message_to,
                MessageSubject = Message_Subject,
                MessageBody = Message_Body
            };            
            return await _composeService.ComposeMail(Ttosend);
        }
    }
}
