/*
 * Shows a provider's assessments for one episode, grouped by body part and side, and pages through
 * them. Initialize loads the body-part list, and the sides for a body part are fetched the first
 * time they are asked for and kept on that body part object. The view then sets BodyPartId,
 * BodyPartSideId, ItemsPerPage and AppointmentDate and calls GetProviderPatientAssesments. That
 * method keeps each side's loaded assessments, current page, end-of-data flag and next-enabled
 * flag on the side object itself, and calls the service only when that cache holds fewer items
 * than the target page needs.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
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
    public class ProviderPatientAssessmentsViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientAssessmentsViewModel
    {
        private static int _previousPageNumber = 1;
        private static int _currentPageNumber = 1;
        private static bool _isIncrementalLoad = false;
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IProviderPatientListService _providerPatientListService;

        public ProviderPatientAssessmentsViewModel(IMvxMessenger messenger, IMvxNavigationService mvxNavigationService
             , IConnectionService connectionService
            , IDialogService dialogService
            , IProviderPatientListService providerPatientListService
           ) : base(messenger)
        {
            _mvxNavigationService = mvxNavigationService;
            _connectionService = connectionService;
            _dialogService = dialogService;
            _providerPatientListService = providerPatientListService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetProviderPatientAssesmentsBodyParts();
        }

        /// <summary>
        /// Navigation parameter as received by Prepare; only its case details' EpisodeId is read.
        /// </summary>
        public ProviderPatientListViewModelParams _viewModelParams;
        /// <summary>
        /// Copies the episode id when the parameter and its case details are present; otherwise
        /// EpisodeId keeps its current value. Exceptions are posted, not thrown.
        /// </summary>
        public override void Prepare(ProviderPatientListViewModelParams parameter)
        {
            base.Prepare();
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

        private ProviderPatientAssesmentBodyPartList _providerPatientAssesmentBodyPartList;
        /// <summary>
        /// Body parts for the episode; each entry also caches its sides and, through those sides,
        /// their loaded assessments.
        /// </summary>
        public ProviderPatientAssesmentBodyPartList ProviderPatientAssesmentBodyPartList
        {
            get
            {
                return _providerPatientAssesmentBodyPartList;
            }
            set
            {
                SetProperty(ref _providerPatientAssesmentBodyPartList, value);
            }
        }

        private long _episodeId;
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

        /// <summary>
        /// Binds the response only when its header reports status 200; a null response, a missing
        /// header or any other status leaves the current list as it is. There is no connectivity
        /// check here, and exceptions are posted.
        /// </summary>
        public async Task GetProviderPatientAssesmentsBodyParts()
        {
            try
            {
                ProviderPatientAssesmentBodyPartList providerPatientAssesmentBodyPartList = await _providerPatientListService.GetProviderPatientBodyParts(EpisodeId, Convert.ToInt64(UserAccount.MemberId));
                if (providerPatientAssesmentBodyPartList != null && providerPatientAssesmentBodyPartList.Header != null)
                {
                    if (providerPatientAssesmentBodyPartList.Header.StatusCode.Equals(200))
                    {
                        ProviderPatientAssesmentBodyPartList = providerPatientAssesmentBodyPartList;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        private ProviderPatientAssesmentBodyPartSideList _providerPatientAssesmentBodyPartSideList;
        public ProviderPatientAssesmentBodyPartSideList ProviderPatientAssesmentBodyPartSideList

        {
            get
            {
                return _providerPatientAssesmentBodyPartSideList;
            }
            set
            {
                SetProperty(ref _providerPatientAssesmentBodyPartSideList, value);
            }

        }

        /// <summary>
        /// Calls the service only when the matching body part has no sides cached. A status 200
        /// response is stored on the body part, so later calls for the same id return that list
        /// without a request. When no body part matches, the result is null; an exception is posted
        /// and null is returned.
        /// </summary>
        public async Task<List<ProviderPatientAssesmentBodyPartSides>> GetProviderPatientAssesmentsBodyPartSides(int? bodypartId)
        {
            try
            {
                ProviderPatientAssesmentBodyParts bodyPart = ProviderPatientAssesmentBodyPartList.providerPatientAssesmentBodyParts.Where(b => b.BodyPartId.Equals(bodypartId)).FirstOrDefault();
                if (bodyPart == null || bodyPart.BodyPartSides == null || bodyPart.BodyPartSides.Count() == 0)
                {


                    ProviderPatientAssesmentBodyPartSideList bodyPartSideList =
    await _providerPatientListService.GetProviderPatientBodyPartSides(EpisodeId, Convert.ToInt64(UserAccount.MemberId), bodypartId);
                    if (bodyPartSideList != null && bodyPartSideList.Header != null)
                    {
                        if (bodyPartSideList.Header.StatusCode.Equals(200) && bodyPart != null)
                        {
                            bodyPart.BodyPartSides = bodyPartSideList.providerPatientAssesmentBodyPartSides;

                        }
                    }


                }

                return bodyPart?.BodyPartSides;
            }
            catch (Exception ex)
            {
                PostException(ex);
                return null;
            }
        }

        private ProviderPatientAssesmentList _providerPatientAssesmentList;
        public ProviderPatientAssesmentList ProviderPatientAssesmentList

        {
            get
            {
                return _providerPatientAssesmentList;
            }
            set
            {
                SetProperty(ref _providerPatientAssesmentList, value);
            }

        }

        private string _appointmentDate;
        public string AppointmentDate
        {
            get
            {
                return _appointmentDate;
            }
            set
            {
                SetProperty(ref _appointmentDate, value);
            }
        }

        /// <summary>
        /// Selects the body part whose side GetProviderPatientAssesments pages through.
        /// </summary>
        private long _bodyPartId;
        public long BodyPartId
        {
            get
            {
                return _bodyPartId;
            }
            set
            {
                SetProperty(ref _bodyPartId, value);
            }
        }

        /// <summary>
        /// Selects that body part's side, matched against each side's BodyParSideId.
        /// </summary>
        private long _bodyPartSideId;
        public long BodyPartSideId
        {
            get
            {
                return _bodyPartSideId;
            }
            set
            {
                SetProperty(ref _bodyPartSideId, value);
            }
        }

        /// <summary>
        /// Page size used both in the request and to slice the cache. With 0, the fetch test count
        /// &lt; 0 never holds, so no request is made.
        /// </summary>
        private int _itemsPerPage;
        public int ItemsPerPage
        {
            get
            {
                return _itemsPerPage;
            }
            set
            {
                SetProperty(ref _itemsPerPage, value);
            }
        }

        private int _page;
        public int Page
        {
            get
            {
                return _page;
            }
            set
            {
                SetProperty(ref _page, value);
            }
        }

        /// <summary>
        /// Set by GetProviderPatientAssesments to true when the chosen page is earlier than the
        /// side's stored page.
        /// </summary>
        private bool _loadPreviousData;
        public bool loadPreviousData
        {
            get
            {
                return _loadPreviousData;
            }
            set
            {
                SetProperty(ref _loadPreviousData, value);
            }
        }

        /// <summary>
        /// Moves the selected side one page forward (flag set) or back (flag clear) and returns
        /// that page's assessments. Example with PageNumber 3: forward gives page 4 and back gives
        /// page 2; with PageNumber 1, back stays on 1. It also updates EnableNext and marks only
        /// the returned items as displayed.
        /// </summary>
        public async Task<List<ProviderPatientAssesment>> GetProviderPatientAssesments(bool IsIncrementalLoad = false)
        {
            try
            {
                int pageNo = 1;

                ProviderPatientAssesmentBodyPartSides bodyPartSide = null;
                ProviderPatientAssesmentBodyParts bodyPart = ProviderPatientAssesmentBodyPartList.providerPatientAssesmentBodyParts.Where(b => b.BodyPartId == BodyPartId).FirstOrDefault();
                if (bodyPart != null)
                {
                    bodyPartSide = bodyPart.BodyPartSides.Where(bs => bs.BodyParSideId == BodyPartSideId).FirstOrDefault();
                    if (bodyPartSide != null)
                    {
                        pageNo = IsIncrementalLoad ? bodyPartSide.PageNumber + 1 : bodyPartSide.PageNumber.Equals(1) ? bodyPartSide.PageNumber : bodyPartSide.PageNumber - 1;
                        loadPreviousData = pageNo < bodyPartSide.PageNumber;
                    }
                }

                if (bodyPartSide != null)
                {
                    // A backward move on a side that already has API data is served from the
                    // cache. Otherwise a request is made only if end of data isn't reached and the
                    // cache is short. Example: 10 per page with 20 cached; page 3 needs 30, so
                    // page 3 is requested.
                    if (!loadPreviousData || !bodyPartSide.IsDataLoadedFromAPI)
                    {
                        if (!bodyPartSide.IsEndOfData && bodyPartSide.Assessments.Count < (pageNo * ItemsPerPage))
                        {
                            ProviderPatientAssessmentSearchModel providerPatientAssessmentSearchModel = new ProviderPatientAssessmentSearchModel();
                            providerPatientAssessmentSearchModel.MemberId = Convert.ToInt64(UserAccount.MemberId);
                            providerPatientAssessmentSearchModel.EpisodeId = EpisodeId;
                            providerPatientAssessmentSearchModel.AppointmentDate = AppointmentDate;
                            providerPatientAssessmentSearchModel.BodyPartId = BodyPartId;
                            providerPatientAssessmentSearchModel.BodyPartSideId = BodyPartSideId;
                            providerPatientAssessmentSearchModel.ItemsPerPage = ItemsPerPage;
                            providerPatientAssessmentSearchModel.Page = pageNo;
                            // The search criteria go to the service as one JSON string.
                            string param = JsonConvert.SerializeObject(providerPatientAssessmentSearchModel);

                            if (await _connectionService.CheckOnline())
                            {
                                ProviderPatientAssesmentList providerPatientAssesmentList = await _providerPatientListService.GetProviderPatientAssesments(param);
                                if (providerPatientAssesmentList != null)
                                {
                                    // Items are appended in place, so the side's list becomes a
                                    // cache of every page fetched. Paging ends once the requested
                                    // pages cover the server total: page 3 at 10 per page covers
                                    // 30, which is at least a total of 25.
                                    bodyPartSide.IsDataLoadedFromAPI = true;
                                    bodyPartSide.Assessments.AddRange(providerPatientAssesmentList.ProviderPatientAssesments);
                                    bodyPartSide.IsEndOfData = (pageNo * ItemsPerPage) >= providerPatientAssesmentList.PagingInfo.TotalItems;

                                }
                                else
                                {
                                    // With no response, the side stays on its current page instead
                                    // of moving to one that wasn't loaded.
                                    pageNo = bodyPartSide.PageNumber;
                                }
                            }
                            else
                            {
                                // Offline, the page likewise stays put and the user is alerted.
                                pageNo = bodyPartSide.PageNumber;
                                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
                            }
                        }
                    }
                    // The page is stored on the side only once it is known to be available.
                    bodyPartSide.PageNumber = pageNo;
                }
                // Next stays on while cached items reach past this page or the server may hold
                // more. Example: with 25 cached at 10 per page, page 2 ends at 20, so next is on;
                // page 3 ends at 30 and, once end of data is reached, next is off.
                if (bodyPartSide.Assessments.Count > (pageNo * ItemsPerPage) || !bodyPartSide.IsEndOfData)
                {
                    bodyPartSide.EnableNext = true;
                }
                else
                {
                    bodyPartSide.EnableNext = false;
                }
                // Flags are reset across the whole cache so that only the page returned below is
                // marked.
                bodyPartSide.Assessments.ForEach(item => { item.IsDisplayed = false; });
                // Index just past the page end; the page starts ItemsPerPage earlier. Example:
                // page 3 at 10 per page gives 30, so items 21 to 30 are taken.
                int toSkip = (pageNo * ItemsPerPage);
                // When the whole cache fits in one page, every item is marked and the cached list
                // itself is returned, whatever pageNo is.
                if (bodyPartSide.Assessments.Count <= ItemsPerPage)
                {

                    bodyPartSide.Assessments.ForEach(item => { item.IsDisplayed = true; });

                    return bodyPartSide.Assessments;
                }
                else
                {
                    // The same slice is taken twice, once to mark its items and once as the
                    // returned list.
                    bodyPartSide.Assessments.Skip(toSkip - ItemsPerPage).Take(ItemsPerPage).ToList().ForEach(item => { item.IsDisplayed = true; });
                    return bodyPartSide.Assessments.Skip(toSkip - ItemsPerPage).Take(ItemsPerPage).ToList();
                }
            }
            catch (Exception ex)
            {
                // The caller receives null after any exception.
                PostException(ex);
            }
            return null;
        }
    }
}
