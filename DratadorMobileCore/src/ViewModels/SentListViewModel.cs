/*
 * Lists the member's sent messages page by page and opens a message's detail when it is selected.
 * LoadData either starts again at page 1 or, for an incremental load, asks for the next page.
 * BindResponse then replaces or appends the result in Sent and records which page has been bound.
 * The page counters and the incremental flag are static, so every instance of this view model
 * shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    using Messages = Model.Messages;
    public class SentListViewModel : BaseViewModel, ISentListViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMessageCentreService _messageCentreService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private SentResponse _sent;
        private IMvxCommand<Messages> _sentDetailCommand;
        private readonly Int32 _numberListPageSize = 30;

        public SentListViewModel(IMvxMessenger messenger, IMessageCentreService messageCentreService,
            IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService) : base(messenger)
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
        /// <summary>
        /// _currentPageNumber is the page being requested and _previousPageNumber is the last one
        /// bound. The two are equal when no incremental request is pending.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        private static bool _isIncrementalLoad = false;
        public string MemberId { get; private set; }
        public override async Task Initialize()
        {
            await base.Initialize();
            if (await _connectionService.CheckOnline())
            {
                await LoadData();
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }

        public SentResponse Sent
        {
            get => _sent;
            set => SetProperty(ref _sent, value);
        }
        public virtual IMvxCommand<Messages> SentDetailCommand
        {
            get
            {
                _sentDetailCommand = _sentDetailCommand ?? new MvxCommand<Messages>(sent =>
                {
                    // The MessageDetailsModel carries only MessageId, which
                    // SentDetailViewModel.Prepare reads.
                    _mvxNavigationService.Navigate<SentDetailViewModel, MessageDetailsModel>(new MessageDetailsModel()
                    {
                        MessageId = sent.MessageId
                    });
                });
                return _sentDetailCommand;
            }
        }

        public async Task LoadData(bool IsIncrementalLoad = false, string SerachString = null)
        {
            if (IsIncrementalLoad)
            {
                // The page advances only after the last requested page has been bound. Example:
                // after page 1 binds, both counters are 1, so this call moves current to 2 and
                // requests page 2.
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber++;
                }
            }
            else
            {
                _currentPageNumber = 1;
                _previousPageNumber = 1;
            }

            if (await _connectionService.CheckOnline())
            {
                // A full load always fetches, while an incremental load fetches only when the flag
                // was set above.
                if (!IsIncrementalLoad || _isIncrementalLoad)
                {
                    BindResponse(await _messageCentreService.GetSent(UserAccount.MemberId, SerachString, _currentPageNumber.ToString()));
                }
            }
            else
            {
                if (_isIncrementalLoad)
                {
                    // Going offline during an incremental load rolls the page back, for example
                    // current 2 returns to previous 1, so the next attempt asks for page 2 again.
                    _currentPageNumber = _previousPageNumber;
                    _isIncrementalLoad = false;
                }
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }
        public void BindResponse(SentResponse messages)
        {
            try
            {
                // An empty or missing page leaves the list alone on an incremental load and
                // doesn't advance previous. Example: page 2 comes back empty, so current stays 2
                // and previous stays 1. After that, incremental calls neither advance nor fetch
                // until a full load resets both.
                if (messages != null && messages.Messages != null && messages.Messages.Count > 0)
                {
                    if (_isIncrementalLoad && Sent?.Messages != null)
                    {
                        // The existing messages are copied and the new page is appended, then the
                        // newly received response object, now holding the combined list, is
                        // assigned to Sent.
                        var tempArray = new Messages[Sent.Messages.Count];
                        Sent.Messages.CopyTo(tempArray);
                        var temp = tempArray.ToList();
                        temp.AddRange(messages.Messages);
                        messages.Messages = temp;
                        Sent = messages;
                    }
                    else
                    {
                        Sent = messages;
                    }
                    _previousPageNumber = _currentPageNumber;
                }
                else
                {
                    if (!_isIncrementalLoad)
                    {
                        // A full load that returns nothing clears the list.
                        Sent = null;
                    }
                }
                _isIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                // On failure the page is rolled back to the last one bound and the flag is
                // cleared, so the next incremental load retries the same page.
                PostException(ex);
                _currentPageNumber = _previousPageNumber;
                _isIncrementalLoad = false;
            }
        }
    }
}
