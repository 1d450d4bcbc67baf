/*
 * Loads the document categories of one case episode and fetches single document files for the
 * view. Prepare takes the episode id from the case details in the navigation parameters.
 * Initialize, run after Prepare by MvvmCross, requests the categories for that id. Only a response
 * with header status 200 replaces ProviderPatientDocumentList; any other response, or an
 * exception, leaves the property unchanged, and exceptions go to PostException. Fetching a file is
 * a separate call the view makes with a physical file name.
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

    public class ProviderPatientDocumentsViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientDocumentsViewModel
    {
        #region ATTRIBUTES

        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        public ProviderPatientListViewModelParams _viewModelParams;

        private IProviderPatientListService _IProviderPatientListService;

        private DocumentCategoryList _providerPatientDocumentList;

        /// <summary>
        /// Remains 0 when the parameters or their case details are null, and the category request
        /// is then made for episode 0.
        /// </summary>
        private long _episodeId;


        #endregion ATTRIBUTES
        #region CONSTRUCTOR REGION

        public ProviderPatientDocumentsViewModel(IMvxMessenger messenger, IConnectionService connectionService,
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
            // GetDocumentCategorys catches its own exceptions, so a failed request leaves the list
            // null without failing Initialize.
            await GetDocumentCategorys(EpisodeId);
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
                    if (_viewModelParams.providerPatientCaseDetails != null)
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
        public async Task GetDocumentCategorys(long episodeId)
        {
            try
            {
                DocumentCategoryList providerPatientDocumentList = await _IProviderPatientListService.GetDocumentCategorys(episodeId);
                if(providerPatientDocumentList != null)
                {
                    // This response names its header in lower case, unlike the care team response.
                    if(providerPatientDocumentList.header != null)
                    {
                        if(providerPatientDocumentList.header.StatusCode.Equals(200))
                        {
                            // The list is stored as returned, with no grouping or sorting done in
                            // this view model.
                            ProviderPatientDocumentList = providerPatientDocumentList;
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

        public DocumentCategoryList ProviderPatientDocumentList
        {
            get { return _providerPatientDocumentList; }
            set { SetProperty(ref _providerPatientDocumentList, value); }
        }

        public long EpisodeId
        {
            get { return _episodeId; }
            set { SetProperty(ref _episodeId, value); }
        }

        /// <summary>
        /// Passes the name straight to the service and sits outside any try/catch, so a failure
        /// reaches the caller rather than PostException.
        /// </summary>
        public async Task<EpisodeDocument> GetPatientDocumentFile(string physicalFileName)
        {
            return await _IProviderPatientListService.GetPatientDocumentFile(physicalFileName);
        }

        #endregion PROPERTIES REGION
    }
    #endregion CLASS REGION
}
