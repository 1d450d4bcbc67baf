/*
 * Holds the parameters for a virtual visit screen, saved in Prepare and exposed through
 * Parameters, and clears the app-wide video chat flag when its view disappears.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Utility;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.ViewModels
{
    public class VirtualVisitViewModel : BaseViewModelT<VirtualVisitViewModelParams>
    {
        private VirtualVisitViewModelParams _viewModelParams;

        public readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;

        public VirtualVisitViewModel(IMvxMessenger messenger,
                                                     IConnectionService connectionService,
                                                     IDialogService dialogService
                                                     ) : base(messenger)
        {
            _connectionService = connectionService;
            _dialogService = dialogService;
        }

        public override void Prepare(VirtualVisitViewModelParams parameter)
        {
            base.Prepare(parameter);
            // Parameters reads this same field, so it returns null until Prepare runs or the
            // setter assigns a value.
            _viewModelParams = parameter;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Resets the static Constants flag each time the view disappears, whichever code set
            // it.
            Constants.IsVideoChatActive = false;
        }

        public VirtualVisitViewModelParams Parameters 
        {
            get
            {
                return _viewModelParams;
            }
            set
            {
                _viewModelParams = value;
            }
        }
    }
}
