/*
 * Shows one message-centre message. Prepare keeps only the message id from the passed details.
 * Initialize then checks the connection and, when online, fetches the full message for that id and
 * the current user and copies its body into InboxMessageBody for binding. When offline it shows an
 * alert instead, and both properties stay unset.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class InboxDetailViewModel : BaseViewModelT<MessageDetailsModel>, IInboxDetailViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMessageCentreDetailService _messageCentreDetailService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private MessageCentreDetailResponse _inboxDetail;

        public InboxDetailViewModel(IMvxMessenger messenger,
            IMessageCentreDetailService messageCentreDetailService,
            IConnectionService connectionService,
            IMvxNavigationService mvxNavigationService,
            IDialogService dialogService) : base(messenger)
        {
            _messageCentreDetailService = messageCentreDetailService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        public void ShowMenu()
        {
            // The returned navigation task is not awaited, so ShowMenu returns before the menu
            // opens.
            _mvxNavigationService.Navigate<MenuViewModel>();
        }
        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        public override void Prepare(MessageDetailsModel messageDetails)
        {
            // Only MessageId is taken from the details model; Initialize depends on it being set
            // here first.
            MessageId = messageDetails.MessageId;
        }
        public int MemberId { get; set; }
        public int MessageId { get; set; }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (await _connectionService.CheckOnline())
            {
                InboxDetail = await _messageCentreDetailService.GetMessageCentreDetail(MessageId, UserAccount.MemberId);
                InboxMessageBody = InboxDetail.MessageBody;
            }
            else
            {

                // Nothing in this class retries the load after the alert.
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");

            }
        }
        /// <summary>
        /// Raises change notification when the fetched detail is assigned, so views bound to its
        /// fields refresh.
        /// </summary>
        public MessageCentreDetailResponse InboxDetail
        {
            get { return _inboxDetail; }
            set { SetProperty(ref _inboxDetail, value); }
        }
      
        private string _inboxMessageBody;
        public string InboxMessageBody
        {
            get { return _inboxMessageBody; }
            set { SetProperty(ref _inboxMessageBody, value); }
        }
    }
}
