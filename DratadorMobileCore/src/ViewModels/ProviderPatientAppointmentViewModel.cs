/*
 * Loads a provider's upcoming and past appointments for one episode, a page at a time, and exposes
 * them as bindable lists. Prepare takes the episode id from the navigation parameter, then
 * Initialize requests page 1 of upcoming appointments followed by page 1 of past ones. Later calls
 * with the incremental flag request the next page and append it to what is already bound, while
 * calls without it start again from page 1. Each list keeps its own current page number, previous
 * page number and pending flag in static fields, so this paging state is shared by every instance
 * and outlives any one of them.
 */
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

namespace Dratador.Mobile.Core.ViewModels
{
    public class ProviderPatientAppointmentViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientAppointmentViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        /// <summary>
        /// Navigation parameter as received by Prepare; only its case details' EpisodeId is read
        /// here.
        /// </summary>
        public ProviderPatientListViewModelParams _viewModelParams;
        private IProviderPatientListService _IProviderPatientListService;
        /// <summary>
        /// Paging state for past appointments: previous is the last page that came back with items,
        /// current is the page last requested, and the flag marks a next-page request that was
        /// accepted but not yet bound.
        /// </summary>
        private static int _previousPastAppointmentPageNumber = 1;
        private static int _currentPastAppointmentPageNumber = 1;
        private static bool _isPastIncrementalLoad = false;
        /// <summary>
        /// Same roles as the past-appointment fields above, kept apart so paging one list never
        /// moves the other's page.
        /// </summary>
        private static int _previousUpcomingAppointmentPageNumber = 1;
        private static int _currentUpcomingAppointmentPageNumber = 1;
        private static bool _isUpcomingIncrementalLoad = false;

        public ProviderPatientAppointmentViewModel(IMvxMessenger messenger
           , IConnectionService connectionService
            , IMvxNavigationService mvxNavigationService
            , IDialogService dialogService
              , IProviderPatientListService providerPatientListService
            ) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _IProviderPatientListService = providerPatientListService;
        }

        /// <summary>
        /// MvvmCross runs Prepare before Initialize, so EpisodeId is already set when these
        /// requests are built; the upcoming request completes before the past one starts.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await GetUpcomingAppointmentData();
            await GetPastAppointmentData();
        }
        /// <summary>
        /// With the flag set, the page advances only when the last requested page was bound with
        /// items (current equals previous); otherwise nothing is requested. Example: pages 1 and 2
        /// are bound, so both numbers are 2, and a scroll moves current to 3 and requests it. If
        /// page 3 comes back empty, previous stays 2, so every later incremental call is ignored
        /// until a call without the flag resets both numbers to 1.
        /// </summary>
        public async Task GetUpcomingAppointmentData(bool IsUpcomingIncrementalLoad = false)
        {
            if (IsUpcomingIncrementalLoad)
            {
                if (_currentUpcomingAppointmentPageNumber.Equals(_previousUpcomingAppointmentPageNumber))
                {
                    _isUpcomingIncrementalLoad = true;
                    _currentUpcomingAppointmentPageNumber++;
                }
            }
            else
            {
                // A full load drops paging progress so the bound list is replaced rather than
                // appended to.
                _previousUpcomingAppointmentPageNumber = _currentUpcomingAppointmentPageNumber = 1;
                _isUpcomingIncrementalLoad = false;
            }

            if (await _connectionService.CheckOnline())
            {
                // True for full loads, and for incremental loads only when the block above
                // accepted the next page.
                if (!IsUpcomingIncrementalLoad || _isUpcomingIncrementalLoad)
                {
                    BindUpcomingAppointmentResponse(await _IProviderPatientListService.GetProviderPatientUpcomingAppointments(EpisodeId, Convert.ToInt64(UserAccount.MemberId), _currentUpcomingAppointmentPageNumber.ToString()));
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }

        /// <summary>
        /// A non-empty page either replaces the bound data or, for an accepted incremental load, is
        /// appended after the items already shown, and is then recorded as the last page bound. An
        /// empty page clears the container on a full load but keeps the items of an incremental
        /// load. Exceptions are reported through PostException.
        /// </summary>
        private void BindUpcomingAppointmentResponse(ProviderPatientAppointmentList providerPatientAppointmentList)
        {
            try
            {
                if (providerPatientAppointmentList != null && providerPatientAppointmentList.ProviderPatientAppointments != null && providerPatientAppointmentList.ProviderPatientAppointments.Count > 0)
                {
                    if (_isUpcomingIncrementalLoad)
                    {
                        // Existing items come first and the new page follows, so order matches
                        // page order; the incoming response object then carries the combined list
                        // and becomes the bound container.
                        var temp = new ProviderPatientAppointment[ProviderPatientUpcomingList.ProviderPatientAppointments.Count];
                        ProviderPatientUpcomingList.ProviderPatientAppointments.CopyTo(temp);
                        var listTemp = temp.ToList();
                        listTemp.AddRange(providerPatientAppointmentList.ProviderPatientAppointments);
                        providerPatientAppointmentList.ProviderPatientAppointments = listTemp;
                        ProviderPatientUpcomingList = providerPatientAppointmentList;
                        ProviderPatientUpcomingAppointmentList = ProviderPatientUpcomingList.ProviderPatientAppointments;
                    }
                    else
                    {
                        ProviderPatientUpcomingList = providerPatientAppointmentList;
                        ProviderPatientUpcomingAppointmentList = ProviderPatientUpcomingList.ProviderPatientAppointments;
                    }
                    // Recording this page lets the next incremental call advance past it; an empty
                    // page skips this step, which stops further paging.
                    _previousUpcomingAppointmentPageNumber = _currentUpcomingAppointmentPageNumber;
                }
                else
                {
                    // An empty incremental page keeps what is shown; only an empty full load
                    // clears the container.
                    if (!_isUpcomingIncrementalLoad)
                        ProviderPatientUpcomingList = null;
                }
                _isUpcomingIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                PostException(ex);
            }
        }

        /// <summary>
        /// Backing field for ProviderPatientUpcomingList.
        /// </summary>
        private ProviderPatientAppointmentList _providerPatientAppointmentList;
        /// <summary>
        /// Upcoming response as last bound; after incremental loads, its appointment list holds
        /// every page loaded so far.
        /// </summary>
        public ProviderPatientAppointmentList ProviderPatientUpcomingList
        {
            get
            {
                return _providerPatientAppointmentList;
            }
            set
            {
                SetProperty(ref _providerPatientAppointmentList, value);
            }

        }

        private ProviderPatientAppointmentList _providerPatientPastList;
        public ProviderPatientAppointmentList ProviderPatientPastList

        {
            get
            {
                return _providerPatientPastList;
            }
            set
            {
                SetProperty(ref _providerPatientPastList, value);
            }

        }
        /// <summary>
        /// Same paging rules as GetUpcomingAppointmentData, but using the past-appointment counters
        /// and service call, so the two lists page independently.
        /// </summary>
        public async Task GetPastAppointmentData(bool IsPastIncrementalLoad = false)
        {
            if (IsPastIncrementalLoad)
            {
                if (_currentPastAppointmentPageNumber.Equals(_previousPastAppointmentPageNumber))
                {
                    _isPastIncrementalLoad = true;
                    _currentPastAppointmentPageNumber++;
                }
            }
            else
            {
                _previousPastAppointmentPageNumber = _currentPastAppointmentPageNumber = 1;
                _isPastIncrementalLoad = false;
            }

            if (await _connectionService.CheckOnline())
            {
                if (!IsPastIncrementalLoad || _isPastIncrementalLoad)
                {
                    BindPastAppointmentResponse(await _IProviderPatientListService.GetProviderPatientPastAppointments(EpisodeId, Convert.ToInt64(UserAccount.MemberId), _currentPastAppointmentPageNumber.ToString()));
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }

        /// <summary>
        /// Same rules as the upcoming binder: append on an accepted incremental load, replace on a
        /// full load, and on an empty page clear only for a full load.
        /// </summary>
        private void BindPastAppointmentResponse(ProviderPatientAppointmentList providerPatientPastAppointmentList)
        {
            try
            {
                if (providerPatientPastAppointmentList != null && providerPatientPastAppointmentList.ProviderPatientAppointments != null && providerPatientPastAppointmentList.ProviderPatientAppointments.Count > 0)
                {
                    if (_isPastIncrementalLoad)
                    {
                        // The combined list is rebuilt from a copy of the current items so that a
                        // new object is assigned.
                        var temp = new ProviderPatientAppointment[ProviderPatientPastList.ProviderPatientAppointments.Count];
                        ProviderPatientPastList.ProviderPatientAppointments.CopyTo(temp);
                        var listTemp = temp.ToList();
                        listTemp.AddRange(providerPatientPastAppointmentList.ProviderPatientAppointments);
                        providerPatientPastAppointmentList.ProviderPatientAppointments = listTemp;
                        ProviderPatientPastList = providerPatientPastAppointmentList;
                        ProviderPatientPastAppointmentList = ProviderPatientPastList.ProviderPatientAppointments;
                    }
                    else
                    {
                        ProviderPatientPastList = providerPatientPastAppointmentList;
                        ProviderPatientPastAppointmentList = ProviderPatientPastList.ProviderPatientAppointments;
                    }
                    // Left unchanged for an empty page, so current stays ahead of previous and
                    // later incremental calls are refused.
                    _previousPastAppointmentPageNumber = _currentPastAppointmentPageNumber;
                }
                else
                {
                    if (!_isPastIncrementalLoad)
                        ProviderPatientPastList = null;
                }
                _isPastIncrementalLoad = false;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                PostException(ex);
            }
        }

        /// <summary>
        /// When the parameter or its case details are null, EpisodeId keeps its existing value (0
        /// on a new instance), and the requests then use that id.
        /// </summary>
        public override void Prepare(ProviderPatientListViewModelParams parameter)
        {
            base.Prepare(parameter);
            try
            {
                _viewModelParams = parameter;
                if (_viewModelParams != null && _viewModelParams.providerPatientCaseDetails != null)
                {
                    EpisodeId = _viewModelParams.providerPatientCaseDetails.EpisodeId;
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        private List<ProviderPatientAppointment> _providerPatientUpcomingAppointmentList;
        /// <summary>
        /// Upcoming items shown in the view; each bind assigns it the list held by
        /// ProviderPatientUpcomingList.
        /// </summary>
        public List<ProviderPatientAppointment> ProviderPatientUpcomingAppointmentList
        {
            get
            {
                return _providerPatientUpcomingAppointmentList;
            }
            set
            {
                SetProperty(ref _providerPatientUpcomingAppointmentList, value);
            }
        }

        private List<ProviderPatientAppointment> _providerPatientPastAppointmentList;
        /// <summary>
        /// Past counterpart, assigned together with ProviderPatientPastList.
        /// </summary>
        public List<ProviderPatientAppointment> ProviderPatientPastAppointmentList
        {
            get
            {
                return _providerPatientPastAppointmentList;
            }
            set
            {
                SetProperty(ref _providerPatientPastAppointmentList, value);
            }
        }

        private long _episodeId;
        /// <summary>
        /// Episode whose appointments are requested, set from the navigation parameter in Prepare.
        /// </summary>
        public long EpisodeId
        {
            get
            {
                return _episodeId;
            }
            set
            {
                SetProperty(ref _episodeId, value);
            }
        }
    }
}
