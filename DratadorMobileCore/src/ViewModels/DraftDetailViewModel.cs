/*
 * Shows one draft message. Prepare receives the navigation parameter from the draft list and keeps
 * only its MessageId. Initialize then checks connectivity. When online, it loads the draft's
 * detail for the signed-in member and copies its body into DraftMessageBody for binding. When
 * offline, it shows a no-internet alert and makes no request. Start separately awaits the base
 * class reload.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Dratador.Mobile.Core.ViewModels
{
    public class DraftDetailViewModel : BaseViewModelT<MessageDetailsModel>, IDraftDetailViewModel
    {
        #region Fields

        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMessageCentreDetailService _messageCentreDetailService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;

        #endregion

        #region Properties

        private MessageCentreDetailResponse _draftDetail;
        public MessageCentreDetailResponse DraftDetail
        {
            get { return _draftDetail; }
            set { SetProperty(ref _draftDetail, value);}
        }


        private string _draftMessageBody;
        public string DraftMessageBody
        {
            get { return _draftMessageBody; }
            set { SetProperty(ref _draftMessageBody, value); }
        }


        #endregion

        #region Constructors

        public DraftDetailViewModel(IMvxMessenger messenger,IMessageCentreDetailService messageCentreDetailService, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService) : base(messenger)
        {
            _messageCentreDetailService = messageCentreDetailService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        #endregion

        #region Methods

        public void ShowMenu()
        {
            _mvxNavigationService.Navigate<MenuViewModel>();
        }


        #endregion

        #region Methods

        /// <summary>
        /// Start is async void, so its caller does not wait for the reload, and no exception from
        /// it reaches that caller.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so MessageId is already set when Initialize
        /// puts it in the detail request.
        /// </summary>
        public override void Prepare(MessageDetailsModel messageDetails)
        {
            MessageId = messageDetails.MessageId;
        }

        public int MemberId { get; set; }
        public int MessageId { get; set; }

        public override async Task Initialize()
        {
            await base.Initialize();
                // When offline, DraftDetail and DraftMessageBody keep their previous values, which
                // are null on a fresh instance.
                if (await _connectionService.CheckOnline())
                {
                    DraftDetail = await _messageCentreDetailService.GetMessageCentreDetail(MessageId, UserAccount.MemberId);
                    DraftMessageBody = DraftDetail.MessageBody;
                }
                else
                {
                    await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
                }
        }

        #endregion
    }
}
