/*
 * Loads the care team for one case episode and shapes it into alphabet-headed groups for a
 * sectioned list. Prepare reads the episode id from the case details in the navigation parameters.
 * Initialize, which MvvmCross runs after Prepare, passes that id to the patient list service. Only
 * a response whose header carries status 200 is kept: the raw member list goes to
 * CareTeamMemberList and its grouping to GroupedCareTeamList, both raising change notifications
 * through SetProperty. Any other response leaves both properties as they were, and exceptions go
 * to PostException instead of escaping.
 */
#region USINGNAMESPACE

using System;
using MvvmCross.Commands;
using Dratador.Mobile.Core.Contracts.ViewModel;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Contracts.Services;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model.App;

#endregion USINGNAMESPACE
namespace Dratador.Mobile.Core.ViewModels
{
    #region CLASS REGION

    public class ProviderPatientCareTeamViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientCareTeamViewModel
    {
        #region ATTRIBUTES

        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        public ProviderPatientListViewModelParams _viewModelParams;

        private IProviderPatientListService _IProviderPatientListService;
        private CareTeamMemberList _careTeamMemberList;

        /// <summary>
        /// Stays 0 when Prepare receives null parameters or null case details, and Initialize then
        /// requests episode 0.
        /// </summary>
        private long _episodeId;

        private List<GroupedCareTeamList> _groupedCareTeamList;

        #endregion ATTRIBUTES
        #region CONSTRUCTOR REGION

        public ProviderPatientCareTeamViewModel(IMvxMessenger messenger, IConnectionService connectionService,
           IMvxNavigationService mvxNavigationService, IDialogService dialogService, 
            IProviderPatientListService providerPatientListService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _IProviderPatientListService = providerPatientListService;
        }
        #endregion CONSTRUCTOR REGION

        #region VIEWPRESENTER OVERRIDES REGION
        public override async Task Initialize()
        {
            await base.Initialize();
            // GetCareTeamDetails catches its own exceptions, so a failed load leaves both lists
            // null rather than failing Initialize.
            await GetCareTeamDetails(EpisodeId);
        }

        /// <summary>
        /// To pass the data from Patient List
        /// </summary>
        /// <param name="parameter"></param>
        public override void Prepare(ProviderPatientListViewModelParams parameter)
        {
            base.Prepare(parameter);

            try
            {
                _viewModelParams = parameter;
                if (_viewModelParams != null)
                {
                    if(_viewModelParams.providerPatientCaseDetails != null)
                    {
                        EpisodeId = _viewModelParams.providerPatientCaseDetails.EpisodeId;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
        #endregion VIEWPRESENTER OVERRIDES REGION

        #region PUBLIC METHODS REGION
        public async Task GetCareTeamDetails(long episodeId)
        {
            try
            {
                List<GroupedCareTeamList> groupedCareTeamList = null;
                CareTeamMemberList careTeamMemberList = await _IProviderPatientListService.GetCareTeamDetails(episodeId);
                if (careTeamMemberList != null)
                {
                    if (careTeamMemberList.Header != null)
                    {
                        // A response without a header, or with any status other than 200, is
                        // dropped without notice, and the previous lists are kept.
                        if (careTeamMemberList.Header.StatusCode.Equals(200))
                        {
                            // Assigned before grouping, so if grouping throws, CareTeamMemberList
                            // already holds the new data while GroupedCareTeamList keeps its old
                            // value.
                            CareTeamMemberList = careTeamMemberList;

                            // The key is the header alone, so all members with the same header
                            // land in one group. A null CareTeamMembers fails here.
                            groupedCareTeamList = CareTeamMemberList.CareTeamMembers
                            .GroupBy(g => g.CareTeamAlphabetHeader)
                            .Select(s => new GroupedCareTeamList()
                            {
                                HeaderTitle = $"{s.Key}",
                                CareTeamMembers = s.ToList()
                            }).ToList();

                            // Groups follow the order in which each header first appears: headers
                            // A, B, A give group A with two members, then group B with one. A null
                            // header yields an empty HeaderTitle.
                            GroupedCareTeamList = groupedCareTeamList;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                PostException(ex);
            }
        }
        #endregion PUBLIC METHODS REGION

        #region PROPERTIES REGION

        public CareTeamMemberList CareTeamMemberList
        {
            get { return _careTeamMemberList; }
            set { SetProperty(ref _careTeamMemberList, value); }
        }

        public long EpisodeId
        {
            get { return _episodeId; }
            set { SetProperty(ref _episodeId, value); }
        }

        public List<GroupedCareTeamList> GroupedCareTeamList
        {
            get { return _groupedCareTeamList; }
            set { SetProperty(ref _groupedCareTeamList, value); }
        }

        #endregion PROPERTIES REGION
    }
    #endregion CLASS REGION
}
