/*
 * Holds the web address that an embedded frame should show. The navigation parameter arrives in
 * Prepare and is stored in _viewModelParams. Its IFrameUrl is then copied to the bindable
 * IFrameUrl property. No data is fetched, and the injected services are only stored.
 */
using System;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ERXViewModel : BaseViewModelT<ErxViewModelParams>, IERXViewModel
    {
        #region Fields

        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        public ErxViewModelParams _viewModelParams;
        private string _iFrameUrl;

        #endregion

        #region Properties
        public string IFrameUrl
        {
            get { return _iFrameUrl; }
            set { SetProperty(ref _iFrameUrl, value); }
        }
        #endregion

        #region Constructors
        public ERXViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        #endregion

        #region Methods

        public override void Prepare(ErxViewModelParams parameter)
        {
            base.Prepare(parameter);
            try
            {
                _viewModelParams = parameter; 
                // A null parameter or a null URL leaves IFrameUrl at its current value instead of
                // clearing it.
                if (_viewModelParams !=null && _viewModelParams.IFrameUrl!=null)
                {
                    IFrameUrl = _viewModelParams.IFrameUrl;
                }
            }
            catch (Exception ex)
            {
                // Any exception while applying the parameter is posted through the base class
                // rather than thrown out of Prepare.
                PostException(ex);
            }
        }

        #endregion
    }
}
