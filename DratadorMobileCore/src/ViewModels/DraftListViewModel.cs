/*
 * Lists the member's draft messages page by page and opens a chosen draft in DraftDetailViewModel.
 * Initialize loads page one. Later calls to LoadData with IsIncrementalLoad true ask for the next
 * page. BindResponse either replaces Draft or appends the new page's messages to it. Paging state
 * is kept in static fields, so every instance shares the current page, the last bound page and the
 * in-progress flag.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Utility;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Model.App;

namespace Dratador.Mobile.Core.ViewModels
{
    using Messages = Model.Messages;
    public class DraftListViewModel : BaseViewModel, IDraftListViewModel
    {
        #region Fields

        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IMessageCentreService _messageCentreService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;

        /// <summary>
        /// _previousPageNumber is the last page bound with messages, and _currentPageNumber is the
        /// page being requested. They differ only while an incremental load is pending or after a
        /// page came back empty. _isIncrementalLoad tells BindResponse to append rather than
        /// replace.
        /// </summary>
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        private static bool _isIncrementalLoad = false;

        #endregion

        #region Properties

        private DraftResponse _draft;
        public DraftResponse Draft
        {
            get { return _draft; }
            set { SetProperty(ref _draft, value); }
        }

        public string MemberId { get; private set; }

        private IMvxCommand<Messages> _draftDetailCommand;
        public virtual IMvxCommand<Messages> DraftDetailCommand
        {
            get
            {
                // Created on first access and cached. It passes only the draft's MessageId to the
                // detail screen.
                _draftDetailCommand = _draftDetailCommand ?? new MvxCommand<Messages>((Messages draft) =>
                {
                    _mvxNavigationService.Navigate<DraftDetailViewModel, MessageDetailsModel>(new MessageDetailsModel
                    {
                        MessageId = draft.MessageId,
                    });
                    
                });

                return _draftDetailCommand;
            }
        }


        #endregion

        #region Constructors

        public DraftListViewModel(IMvxMessenger messenger, IMessageCentreService messageCentreService, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService) : base(messenger)
        {
            _messageCentreService = messageCentreService;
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

        public override async void Start()
        {
            base.Start();
            await ReloadDataAsync();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadData();
        }

        public async Task LoadData(bool IsIncrementalLoad = false, string SerachString = null)
        {
            // A next page is requested only when the last one was bound, that is, when current
            // equals previous. Example: both are 3, so current becomes 4 and page 4 is fetched. If
            // page 4 has no messages, previous stays 3 and current stays 4. Later incremental
            // calls then fetch nothing until a full load resets both to 1.
            if (IsIncrementalLoad)
            {
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber += 1;
                }
            }
            else
            {
                _previousPageNumber = _currentPageNumber = 1;
            }

            if(await _connectionService.CheckOnline())
            {
                // A full load always fetches; an incremental call fetches only if this call
                // advanced the page.
                if (!IsIncrementalLoad || _isIncrementalLoad)
                {
                    BindResponse(await _messageCentreService.GetDraft(UserAccount.MemberId, SerachString, _currentPageNumber.ToString()));
                }
            }
            else
            {
                // Rolling back the page advance lets the next incremental call try the same page
                // again.
                if (_isIncrementalLoad)
                {
                    _currentPageNumber = _previousPageNumber;
                    _isIncrementalLoad = false;
                }
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }

        public void BindResponse(DraftResponse DraftMessages)
        {
            try
            {
                if(DraftMessages!=null && DraftMessages.Messages!=null && DraftMessages.Messages.Count > 0)
                {
                    if (_isIncrementalLoad)
                    {
                        // The existing messages are copied into a new list, and the new page is
                        // appended. The merged list is set on the new response, so Draft is
                        // reassigned and raises its change notification. Example: 20 shown plus 20
                        // fetched gives 40.
                        var tempArray = new Messages[Draft.Messages.Count];
                        Draft.Messages.CopyTo(tempArray);
                        var activityList = tempArray.ToList();
                        activityList.AddRange(DraftMessages.Messages);
                        DraftMessages.Messages = activityList;
                        Draft = DraftMessages;
                    }
                    else
                    {
                        Draft = DraftMessages;
                    }
                    _previousPageNumber = _currentPageNumber;
                }
                else if(!_isIncrementalLoad)
                {
                    Draft = null;
                }
                _isIncrementalLoad = false;
            }
            catch(Exception ex)
            {
                PostException(ex);
                // On failure the page advance is undone and the flag is cleared, so paging can
                // resume from the last bound page.
                _currentPageNumber = _previousPageNumber;
                _isIncrementalLoad = false;
            }
        }
        #endregion
    }
}
