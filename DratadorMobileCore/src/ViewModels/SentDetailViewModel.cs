/*
 * Shows one sent message in full. MvvmCross calls Prepare with the parameter object before
 * Initialize, and Prepare supplies the message id. When the device is online, Initialize fetches
 * the detail for that id and the current member; when it is offline, it shows a no-connection
 * alert instead. The message body is copied into its own bindable property for the view.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class SentDetailViewModel : BaseViewModelT<MessageDetailsModel>, ISentDetailViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMessageCentreDetailService _messageCentreDetailService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private MessageCentreDetailResponse _sentDetail;
        private string _sentMessageBody;

        public SentDetailViewModel(IMvxMessenger messenger, IMessageCentreDetailService messageCentreDetailService,
             IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService) : base(messenger)
        {
            _messageCentreDetailService = messageCentreDetailService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
        }

        public void ShowMenu()
        {
            _mvxNavigationService.Navigate<MenuViewModel>();
        }

        public override async void Start()
        {
            base.Start();
            // Start is async void, so whoever calls it can't await ReloadDataAsync or observe its
            // exceptions.
            await ReloadDataAsync();
        }

        public override void Prepare(MessageDetailsModel messageDetails)
        {
            // Only the id is kept, and Initialize relies on it being set here before the fetch.
            MessageId = messageDetails.MessageId;
        }
        public int MemberId { get; set; }
        public int MessageId { get; set; }
        public override async Task Initialize()
        {
            await base.Initialize();
            // When offline, SentDetail and SentMessageBody keep their previous values, which are
            // null on a new instance.
            if (await _connectionService.CheckOnline())
            {
                // The member id comes from UserAccount, not from this class's MemberId property.
                SentDetail = await _messageCentreDetailService.GetMessageCentreDetail(MessageId, UserAccount.MemberId);
                // If the service returns null, this line throws a NullReferenceException.
                SentMessageBody = SentDetail.MessageBody;
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }

        public MessageCentreDetailResponse SentDetail
        {
            get => _sentDetail;
            set => SetProperty(ref _sentDetail, value);
        }

        public string SentMessageBody
        {
            get => _sentMessageBody;
            set => SetProperty(ref _sentMessageBody, value);
        }
    }
}
