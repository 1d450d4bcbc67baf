/*
 * Shows and saves the patient's height, weight and height unit. Initialize loads the list of
 * height units before the stored vitals, and HeightUnits also builds the list of names that the
 * unit picker shows. Choosing a name through HeightTypeName finds the matching unit id, and
 * SavePatientPortalVitals posts the current values and shows an alert with the result.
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
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class BodyMeasurementsViewModel : BaseViewModel, IBodyMeasurementsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;

        private IPatientProfileService _patientProfileService;

        public BodyMeasurementsViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientProfileService = patientProfileService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetHeights();
            await GetBodyMeasurements();
        }

        private async Task GetBodyMeasurements()
        {
            // PatientId.Value throws when the user has no patient id, so this view needs a patient
            // user.
            PatientPortalVitals _patientPortalVitals = await _patientProfileService.GetPatientPortalVitals((int)UserAccount.User.PatientId.Value);

            if (_patientPortalVitals != null && _patientPortalVitals.Header != null)
            {
                // The fields are filled only when the response header reports status 200; any
                // other reply leaves them unchanged.
                if (_patientPortalVitals.Header.StatusCode.Equals(200))
                {
                    PatientHeight = _patientPortalVitals.Height;
                    PatientWeight = _patientPortalVitals.Weight;
                    HeightUnitId = _patientPortalVitals.HeightUnitId;
                }
            }

        }

        private async Task GetHeights()
        {
            HeightUnitList _heightUnitList = await _patientProfileService.GetHeightUnit();
            // When the service returns null, HeightUnits and HeightNames keep their current
            // values.
            if (_heightUnitList != null)
            {
                HeightUnits = _heightUnitList?.HeightUnits;
            }
        }

        private List<HeightUnit> _heightUnits;
        public List<HeightUnit> HeightUnits
        {
            get => _heightUnits;
            set
            {
                SetProperty(ref _heightUnits, value);
                // The name list is rebuilt from HeightUnits, and is null when HeightUnits is
                // null.
                HeightNames = _heightUnits?.Select(p => p.Name).ToList();
            }
        }

        private List<string> _heightNames;
        public List<string> HeightNames
        {
            get => _heightNames;
            set => SetProperty(ref _heightNames, value);
        }

        private int? _heightUnitId;

        public int? HeightUnitId
        {
            get => _heightUnitId;
            set => SetProperty(ref _heightUnitId, value);
        }


        private string _heightTypeName;
        public string HeightTypeName
        {
            get => _heightTypeName;
            set
            {
                SetProperty(ref _heightTypeName, value);

                // The unit is looked up by its exact name. When no name matches, FirstOrDefault
                // returns 0, so HeightUnitId becomes 0, not null. Nothing changes while the unit
                // list is not yet loaded.
                if (HeightUnits != null)
                {
                    HeightUnitId = HeightUnits.Where(p => p.Name.Equals(value)).Select(s => Convert.ToInt32(s.Id)).FirstOrDefault();
                }
            }
        }

        private string _patientHeight;
        public string PatientHeight
        {
            get => _patientHeight;
            set => SetProperty(ref _patientHeight, value);
        }

        private string _patientWeight;
        public string PatientWeight
        {
            get => _patientWeight;
            set => SetProperty(ref _patientWeight, value);
        }

        public async Task SavePatientPortalVitals()
        {
            PatientPortalVitals _patientPortalVitals = new PatientPortalVitals();
            _patientPortalVitals.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
            _patientPortalVitals.PatientId = UserAccount.User.PatientId;
            _patientPortalVitals.Height = PatientHeight;
            _patientPortalVitals.Weight = PatientWeight;
            // HeightUnitId holds the unit loaded from the server or the one last picked through
            // HeightTypeName.
            _patientPortalVitals.HeightUnitId = HeightUnitId;

            PatientPortalVitals _patientPortalVitalsResponse = await _patientProfileService.PostPatientPortalVitals(_patientPortalVitals);

            // "Saved Successfully" is shown only for a response header with status 200. A null
            // response, a missing header or any other status shows the failure alert.
            if (_patientPortalVitalsResponse != null && _patientPortalVitalsResponse.Header != null)
            {
                if (_patientPortalVitalsResponse.Header.StatusCode.Equals(200))
                {
                    await _dialogService.ShowAlertAsync("Saved Successfully", "Alert", "ok");
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Not Saved Successfully", "Alert", "ok");
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Not Saved Successfully", "Alert", "ok");
            }
        }
    }
}
