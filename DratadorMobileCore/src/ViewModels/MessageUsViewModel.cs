/*
 * View model for the message screen. The constructor stores a dialog service and a navigation
 * service, and passes the messenger to the base view model. Initialization is left entirely to the
 * base class.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.ViewModels
{
    public class MessageUsViewModel : BaseViewModel, IMessageUsViewModel
    {
        readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _mvxNavigationService;

        public MessageUsViewModel(IMvxMessenger messenger, IDialogService dialogService, IMvxNavigationService mvxNavigationService) : base(messenger)
        {
            _dialogService = dialogService;
            _mvxNavigationService = mvxNavigationService;
        }

        /// <summary>
        /// Only awaits the base initialization, so any startup work in the base class still runs
        /// when this screen opens.
        /// </summary>
        public override async Task Initialize()
        {      
            await base.Initialize();
        }
    }
}
