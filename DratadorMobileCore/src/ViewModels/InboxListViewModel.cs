/*
 * Loads the message-centre inbox one page at a time, optionally filtered by a search string, and
 * lets the user open a message or start composing one. LoadData decides which page to request, and
 * BindResponse merges the result into Inbox, appending for an incremental load and replacing
 * otherwise. The page counters and the incremental flag are static, so every instance of this view
 * model shares them. Both commands are created on first access and reused after that.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

using MvvmCross.ViewModels;

namespace Dratador.Mobile.Core.ViewModels
{
    using Messages = Model.Messages;
    public class InboxListViewModel : BaseViewModel, IInboxListViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMessageCentreService _messageCentreService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;

        public InboxListViewModel(IMvxMessenger messenger,
            IMessageCentreService messageCentreService,
            IConnectionService connectionService,
            IMvxNavigationService mvxNavigationService,
            IDialogService dialogService) : base(messenger)
        {
            _messageCentreService = messageCentreService;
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
            await ReloadDataAsync();
        }

        public string MemberId { get; private set; }
       
        private InboxResponse _inbox;
        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadData();
        }

        /// <summary>
        /// _previousPageNumber is the last page that returned messages and _currentPageNumber the
        /// page requested next; an incremental load advances only when the two are equal.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        private static bool _isIncrementalLoad = false;
        public async Task LoadData(bool IsIncrementalLoad = false, string SerachString = null)
        {
            if (IsIncrementalLoad)
            {
                // Worked example: starting at 1 and 1, an incremental load sets the flag and
                // requests page 2. If page 2 is empty, current stays 2 and previous stays 1, so
                // later incremental loads skip the request until a full reload resets both to 1.
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber = _currentPageNumber + 1;
                }
            }
            else
            {
                // A full load, including a new search, always restarts from page 1.
                _previousPageNumber = _currentPageNumber = 1;
            }
            if (await _connectionService.CheckOnline())
            {
                if (!IsIncrementalLoad || _isIncrementalLoad == true)
                {
                    var InboxMessages = await _messageCentreService.GetInbox(UserAccount.MemberId, SerachString, _currentPageNumber.ToString());
                    BindResponse(InboxMessages);
                }
            }
            else
            {
                if (_isIncrementalLoad)
                {
                    // Offline, a pending page step is undone so the next incremental load asks for
                    // the same page again.
                    _currentPageNumber = _previousPageNumber;
                    _isIncrementalLoad = false;
                }
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }            
        }
        public void BindResponse(InboxResponse InboxMessages)
        {
            try
            {
                if (InboxMessages != null && InboxMessages.Messages != null && InboxMessages.Messages.Count > 0)
                {
                    if (_isIncrementalLoad == true && Inbox != null && Inbox.Messages != null)
                    {
                        // The existing messages are copied into a new list with the new page
                        // appended, and the new response object is assigned, so SetProperty sees a
                        // changed reference and notifies the view.
                        Messages[] InboxArray = new Messages[Inbox.Messages.Count];
                        Inbox.Messages.CopyTo(InboxArray);
                        List<Messages> listOfInbox = InboxArray.ToList();
                        listOfInbox.AddRange(InboxMessages.Messages);
                        InboxMessages.Messages = listOfInbox;
                        Inbox = InboxMessages;
                    }
                    else
                    {
                        Inbox = InboxMessages;
                    }
                    // The page is confirmed only when it brought messages.
                    _previousPageNumber = _currentPageNumber;
                }
                else
                {
                    if (_isIncrementalLoad == false)
                    {
                        // An empty result on a full load, such as a search with no matches, clears
                        // the list; an empty incremental page keeps what is shown.
                        Inbox = null;
                    }
                }
                _isIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                PostException(ex);
                // On an error the requested page is rolled back so it can be tried again.
                _currentPageNumber = _previousPageNumber;
                _isIncrementalLoad = false;
            }
        }

        public InboxResponse Inbox
        {
            get { return _inbox; }
            set { SetProperty(ref _inbox, value); }
        }

        public IMvxCommand<Messages> _inboxDetailCommand;
        public virtual IMvxCommand<Messages> InboxDetailCommand
        {
            get
            {
                _inboxDetailCommand = _inboxDetailCommand ?? new MvxCommand<Messages>((ibox) =>
                {
                    // The message is marked read locally before navigation, and only its MessageId
                    // is passed to the detail screen.
                    ibox.IsRead = true;
                    _mvxNavigationService.Navigate<InboxDetailViewModel, MessageDetailsModel>(new MessageDetailsModel { MessageId = ibox.MessageId });
                });
                return _inboxDetailCommand;
            }
        }
        private IMvxCommand _composemailclick;
        public virtual IMvxCommand ComposeMailClick
        {
            get
            {
                _composemailclick = _composemailclick ?? new MvxCommand(async () =>
                {
                    await _mvxNavigationService.Navigate<ComposeMailViewModel>();
                });
                return _composemailclick;
            }
        }


    }
}
