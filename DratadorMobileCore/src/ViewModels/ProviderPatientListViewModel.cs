/*
 * Loads the provider's patients page by page, optionally filtered by a search string, and groups
 * them under alphabet headers for a sectioned list. GetPatientList decides which page to request
 * and whether the result replaces or extends the list. It then hands the service response to
 * LoadPatientList, which merges, regroups and updates the bindable properties. The page counters
 * and the incremental flag are static, so every instance of this view model shares them and they
 * survive leaving the screen and coming back. A full load resets them to page 1. Selecting a
 * patient opens the overview screen with that patient as the parameter.
 */
#region USINGNAMESPACE

using System;
using MvvmCross.Commands;
using Dratador.Mobile.Core.Contracts.ViewModel;
using MvvmCross.Navigation;
using Dratador.Mobile.Core.Contracts.Services;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Model;
using System.Collections.Generic;
using System.Linq;

using Dratador.Mobile.Core.Model.App;


#endregion USINGNAMESPACE
namespace Dratador.Mobile.Core.ViewModels
{
    #region CLASS REGION

    public class ProviderPatientListViewModel : BaseViewModelT<ProviderPatientListViewModelParams>, IProviderPatientListViewModel
    {
        #region ATTRIBUTES

        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;

        private IProviderPatientListService _IProviderPatientListService;

        private ProviderPatientList _providerPatientList;

        private string _patientId;
        private string _patientName;
        private string _patientDOB;

        /// <summary>
        /// Starts as an empty list so the view has something to bind to before the first load; a
        /// full load with no patients later sets it to null.
        /// </summary>
        private List<GroupedPatientList> _groupedPatientList = new List<GroupedPatientList>();

        private string _patientSearchString;

        /// <summary>
        /// The last page that arrived with patients. When it equals _currentPageNumber, no request
        /// is pending, and only then may the next page be requested.
        /// </summary>
        static int _previousPageNumber = 1;
        static int _currentPageNumber = 1;
        /// <summary>
        /// Set when an incremental request may go out, and read by LoadPatientList to choose
        /// between appending and replacing; LoadPatientList clears it after every response.
        /// </summary>
        static bool _isIncrementalLoad = false;

        #endregion ATTRIBUTES
        #region CONSTRUCTOR REGION

        public ProviderPatientListViewModel(IMvxMessenger messenger, IConnectionService connectionService,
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
            await GetPatientList();
        }

        #endregion VIEWPRESENTER OVERRIDES REGION

        #region PUBLIC METHODS REGION
        public async Task GetPatientList(bool IsIncrementalLoad = false, string SerachString = null)
        {
            if (IsIncrementalLoad)
            {
                // A page that is still in flight or came back empty keeps the two numbers apart,
                // so no new page is requested. Example: loading page 2 sets both to 2, and
                // scrolling asks for page 3. If page 3 is empty, previous stays 2, and later
                // incremental calls fetch nothing until a full load.
                if (_currentPageNumber.Equals(_previousPageNumber))
                {
                    _isIncrementalLoad = true;
                    _currentPageNumber++;
                }
            }
            else
            {
                _previousPageNumber = _currentPageNumber = 1;
                _isIncrementalLoad = false;
            }

            // There is no try/catch in this method, so a failure in the online check or the
            // service call reaches the caller, unlike failures inside LoadPatientList.
            if (await _connectionService.CheckOnline())
            {
                // A full load always fetches, and an incremental call fetches only when the flag
                // is set. After an offline incremental call, the flag stays set with the page
                // already advanced, so the next incremental call retries that same page.
                if (!IsIncrementalLoad || _isIncrementalLoad)
                {
                    // The page number goes to the service as text, and a null SerachString is
                    // passed on unchanged.
                    LoadPatientList(await _IProviderPatientListService.GetPatientList(Convert.ToInt64(UserAccount.MemberId), SerachString, _currentPageNumber.ToString()));
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("No internet available", "Dratador", "OK");
            }
        }

        public void LoadPatientList(ProviderPatientList patientList)
        {
            try
            {
                if (patientList != null && patientList.ProviderPatients != null && patientList.ProviderPatients.Count > 0)
                {
                    List<GroupedPatientList> groupedPatientList = null;
                    if (_isIncrementalLoad)
                    {
                        // The existing patients are copied into a new list, the new page is
                        // appended, and that list is set on the incoming response.
                        // ProviderPatientList therefore becomes a new object, and the new page's
                        // other response fields replace the old ones.
                        ProviderPatient[] arr = new ProviderPatient[ProviderPatientList.ProviderPatients.Count];
                        ProviderPatientList.ProviderPatients.CopyTo(arr);
                        var list = arr.ToList();
                        list.AddRange(patientList.ProviderPatients);
                        patientList.ProviderPatients = list;
                        ProviderPatientList = patientList;
                    }
                    else
                    {
                        ProviderPatientList = patientList;
                    }
                    // Recorded only when the page held patients, which lets the next incremental
                    // call move on.
                    _previousPageNumber = _currentPageNumber;

                    // Same grouping as the care team: the key is the header alone, so all
                    // patients with the same header land in one group.
                    groupedPatientList = ProviderPatientList.ProviderPatients
                    .GroupBy(g => g.PatientAlphabetHeader)
                    .Select(s => new GroupedPatientList()
                    {
                        HeaderTitle = $"{s.Key}",
                        providerPatient = s.ToList()
                    }).ToList();

                    GroupedPatientList = groupedPatientList;
                }
                else if (!_isIncrementalLoad)
                {
                    ProviderPatientList = null;
                    GroupedPatientList = null;
                }
                _isIncrementalLoad = false;
            }
            catch(Exception ex)
            {
                PostException(ex);
            }
        }
        #endregion PUBLIC METHODS REGION

        #region PROPERTIES REGION

        public ProviderPatientList ProviderPatientList
        {
            get { return _providerPatientList; }
            set { SetProperty(ref _providerPatientList, value); }
        }

        /// <summary>
        /// The parameters carry only the patient and leave the case details null.
        /// </summary>
        public async Task NavigateToPatientOverviewViewModel(ProviderPatient providerPatient)
        {
            await _mvxNavigationService.Navigate<ProviderPatientOverviewViewModel,
                ProviderPatientListViewModelParams>
                (new ProviderPatientListViewModelParams()
                {
                    providerPatient = providerPatient
                });
        }

        public string PatientId
        {
            get { return _patientId; }
            set { SetProperty(ref _patientId, value); }
        }

        public string PatientName
        {
            get { return _patientName; }
            set { SetProperty(ref _patientName, value); }
        }

        public string PatientDOB
        {
            get { return _patientDOB; }
            set { SetProperty(ref _patientDOB, value); }
        }

        public List<GroupedPatientList> GroupedPatientList
        {
            get { return _groupedPatientList; }
            set { SetProperty(ref _groupedPatientList, value); }
        }

        public string PatientSearchString
        {
            get { return _patientSearchString; }
            set { SetProperty(ref _patientSearchString, value); }
        }

        #endregion PROPERTIES REGION
    }
    #endregion CLASS REGION
}
