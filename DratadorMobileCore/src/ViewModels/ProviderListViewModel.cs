/*
 * Lists providers that match the body part and specialty filters of an appointment request.
 * Prepare stores the ProviderListModelParams. Initialize copies their filters into bound
 * properties, serializes the patient id with the body part and specialty ids to JSON, and loads
 * ProvidersList from IPatientAppointmentService. Choosing a provider passes the same filters,
 * together with that member, on to ProviderSearchLocationViewModel.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model.App;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Newtonsoft.Json;

namespace Dratador.Mobile.Core.ViewModels
{
    public class ProviderListViewModel : BaseViewModelT<ProviderListModelParams>, IProviderListViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        private IPatientAppointmentService _patientAppointmentService;
        private ProviderListModelParams _viewModelParameters;

        public ProviderListViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService,
                                        IDialogService dialogService, IPatientAppointmentService patientAppointmentService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientAppointmentService = patientAppointmentService;
        }

        public override void Prepare(ProviderListModelParams parameter)
        {
            base.Prepare(parameter);
            // Kept in a field because Initialize, which MvvmCross runs after Prepare, reads the
            // filters from it.
            _viewModelParameters = parameter;
        }

        /// <summary>
        /// Filters are copied from the parameters only when Prepare received non-null parameters;
        /// otherwise they stay null. The providers matching them are then loaded, as
        /// ExistingProviderListViewModel loads its list.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if (_viewModelParameters != null)
            {
                LocationName = _viewModelParameters.LocationName;
                SpecialityIds = _viewModelParameters.SpecialityIds;
                BodyPartIds = _viewModelParameters.BodyPartIds;
                BodyPartsNames = _viewModelParameters.BodyPartsNames;
            }
            // Only PatientId, BodyPartIds and SpecialityIds go into the request. LocationName and
            // BodyPartsNames are not sent; NavigateToCreateAppointment only carries them forward.
            ProvidersList = await _patientAppointmentService.GetProvidersForRequestAppointment(JsonConvert.SerializeObject(new AppMember()
            {
                PatientId = Convert.ToInt64(UserAccount.PatientId),
                BodyPartIds = BodyPartIds,
                SpecialityIds = SpecialityIds
            }));
        }
        /// <summary>
        /// Starts as an empty MembersList, so bindings have a list before Initialize replaces it
        /// with the service result.
        /// </summary>
        private MembersList _providersList = new MembersList();
        private string _locationName;
        private string _specialityIds;
        private string _bodyPartIds;
        private string _bodyPartsNames;

        public MembersList ProvidersList
        {
            get => _providersList;
            set
            {
                SetProperty(ref _providersList, value);
            }
        }
        public string LocationName
        {
            get => _locationName;
            set
            {
                SetProperty(ref _locationName, value);
            }
        }
        public string SpecialityIds
        {
            get => _specialityIds;
            set
            {
                SetProperty(ref _specialityIds, value);
            }
        }
        public string BodyPartIds
        {
            get => _bodyPartIds;
            set
            {
                SetProperty(ref _bodyPartIds, value);
            }
        }        
        public string BodyPartsNames
        {
            get => _bodyPartsNames;
            set
            {
                SetProperty(ref _bodyPartsNames, value);
            }
        }

        /// <summary>
        /// Builds new parameters from the current filter properties plus the chosen member. The
        /// navigation task is not awaited, so this method returns as soon as navigation is
        /// requested.
        /// </summary>
        public void NavigateToCreateAppointment(Member member)
        {
            _mvxNavigationService.Navigate<
                ProviderSearchLocationViewModel, ProviderListModelParams>(
                    new ProviderListModelParams()
                    {
                        LocationName = LocationName,
                        SpecialityIds = SpecialityIds,
                        BodyPartIds = BodyPartIds,
                        BodyPartsNames = BodyPartsNames,
                        Member = member
                    });
        }

    }
}
