/*
 * Collects the search criteria for a provider search and passes them to the provider list screen.
 * Initialize fetches the body-part list and then the speciality list from the appointment service.
 * Each fetch is skipped when its property already holds a value. The chosen ids, display names and
 * a location name are kept in bindable string properties that this class only reads.
 * ProviderSearchSubmitCommand packs those five strings into ProviderListModelParams and navigates
 * to ProviderListViewModel.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class SearchProviderListViewModel : BaseViewModel, ISearchProviderListViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        private ChiefComplaintBodyPartList _bodyPartList;
        private string _bodyPartIds;
        private string _bodyPartsNames;
        private Specialities _providerSpecialities;
        private string _specialityIds;
        private string _specialityNames;
        private string _locationName;
        private IMvxCommand _providerSearchSubmitCommand;

        public SearchProviderListViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IPatientAppointmentService patientAppointmentService)
            : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            // The two calls are awaited in sequence, so specialities are requested only after body
            // parts arrive, and an exception from the first call means the second never runs.
            await GetChiefComplaintBodyParts();
            await GetProviderSpecialities();

        }
        public async Task GetChiefComplaintBodyParts()
        {
            // The null check makes this a load-once cache: a second Initialize on the same
            // instance keeps the list instead of calling GetBodyRange again.
            if (BodyPartList == null)
                BodyPartList = await _patientAppointmentService.GetBodyRange();
        }

        public async Task GetProviderSpecialities()
        {
            if (ProviderSpecialities == null)
                ProviderSpecialities = await _patientAppointmentService.GetSpecialities();
        }
        public ChiefComplaintBodyPartList BodyPartList
        {
            get => _bodyPartList;
            set => SetProperty(ref _bodyPartList, value);
        }
        /// <summary>
        /// Ids and names are each held as a single string rather than a list, and are passed on
        /// unchanged in the navigation parameters.
        /// </summary>
        public string BodyPartIds
        {
            get => _bodyPartIds;
            set => SetProperty(ref _bodyPartIds, value);
        }
        public string BodyPartsNames
        {
            get => _bodyPartsNames;
            set => SetProperty(ref _bodyPartsNames, value);
        }
        public Specialities ProviderSpecialities
        {
            get => _providerSpecialities;
            set => SetProperty(ref _providerSpecialities, value);
        }
        public string SpecialityIds
        {
            get => _specialityIds;
            set => SetProperty(ref _specialityIds, value);
        }
        public string SpecialityNames
        {
            get => _specialityNames;
            set => SetProperty(ref _specialityNames, value);
        }

        public string LocationName
        {
            get => _locationName;
            set => SetProperty(ref _locationName, value);
        }

        public virtual IMvxCommand ProviderSearchSubmitCommand
        {
            get
            {
                // The command is created on the first read and reused afterwards, so bindings that
                // read this property more than once share one command instance.
                _providerSearchSubmitCommand = _providerSearchSubmitCommand ?? new MvxCommand(async
                    () => { await NavigateToProviderList(); });
                return _providerSearchSubmitCommand;
            }
        }
        public async Task NavigateToProviderList()
        {
            // The values are copied at the moment of navigation, so later edits to these
            // properties don't reach the list that has already opened.
            await _mvxNavigationService.Navigate<ProviderListViewModel, ProviderListModelParams>(new ProviderListModelParams()
            {
                LocationName = LocationName,
                SpecialityIds = SpecialityIds,
                SpecialityNames = SpecialityNames,
                BodyPartIds = BodyPartIds,
                BodyPartsNames = BodyPartsNames
            });
        }
    }
}
