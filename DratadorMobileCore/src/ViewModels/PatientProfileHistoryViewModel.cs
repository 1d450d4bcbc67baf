/*
 * Loads and edits a patient's history: social history (smoking, drug use, alcohol), medical
 * conditions, surgeries, family history and allergies. Initialize fetches six datasets one after
 * another. Each fetch assigns a bindable property only on status 200 and passes exceptions to
 * PostException. The alcohol options are loaded first, because setting the alcohol type name looks
 * up its id in that list. SavePatientSocialHistory posts the edited social fields back, and
 * NavigateToAddOrModifyConditions opens the condition editor with whichever history items are
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Model;


namespace Dratador.Mobile.Core.ViewModels
{


    public class PatientProfileHistoryViewModel : BaseViewModel, IPatientProfileHistoryViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        protected readonly IPatientProfileService _patientProfileService;
        /// <summary>
        /// Starts as an empty object rather than null, so bindings to its members before the fetch
        /// do not hit null.
        /// </summary>
        private PatientSocialHistoryDetails _patientSocialHostoryDetails = new PatientSocialHistoryDetails();
        private bool _isSmoke;
        private bool _isDrug;
        /// <summary>
        /// Alcohol options from the server; assigning them also rebuilds PatientAlcoholNames.
        /// </summary>
        private List<PatientAlcohol> _PatientAlcoholList;
        private List<PatientConditions> _patientFamilyHistoryList;
        private List<PatientSurgery> _PatientSurgerylList;
        private List<PatientAllergies> _PatientAllergiesList;
        /// <summary>
        /// Holds descriptions only, in the same order as PatientAlcoholList, so a picker index maps
        /// to the same option.
        /// </summary>
        private List<string> _PatientAlcoholNames;
        /// <summary>
        /// Id of the chosen alcohol option; 0 means the type name matched no option in the list.
        /// </summary>
        private int? _patientAlcoholId;
        private string _PatientAlcoholTypeName;
        private string _PatientConditions;
        private List<PatientConditions> _patientMedicalHistoryList;
        private int? _patientAlcoholSelectedId;

        public PatientProfileHistoryViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService,
            IDialogService dialogService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientProfileService = patientProfileService;
        }

        /// <summary>
        /// The first two calls must stay in this order. GetPatientSocialHistoryDetails assigns
        /// PatientAlcoholTypeName, whose setter searches PatientAlcoholList, so that list has to be
        /// loaded first. The calls are awaited one at a time. Each catches its own exceptions, so
        /// one failing fetch does not stop the rest.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await GetPatientAlcoholHistoryList();
            await GetPatientSocialHistoryDetails();
            await GetPatientMedicalHistoryList();
            await GetPatientSurgeriesList();
            await GetPatientFamilyHistoryList();
            await GetPatientAllergiesList();

        }

        /// <summary>
        /// Uses the patient id from UserAccount, and the response object itself becomes
        /// PatientSocialHistoryDetails.
        /// </summary>
        public async Task GetPatientSocialHistoryDetails()
        {
            try
            {
                var response = await _patientProfileService.GetPatientSocialHistory(Convert.ToInt64(UserAccount.PatientId));
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        PatientSocialHistoryDetails = response;
                        // A missing Smoke or Drug answer reads as false.
                        IsSmoke = PatientSocialHistoryDetails.Smoke.GetValueOrDefault();
                        IsDrug = PatientSocialHistoryDetails.Drug.GetValueOrDefault();
                        // The ID is set twice. The type-name setter recomputes it from the
                        // description, so the ID from the server is assigned after it and is kept.
                        PatientAlcoholTypeName = PatientSocialHistoryDetails.PatientAlcoholDescription;
                        PatientAlcoholId = PatientSocialHistoryDetails.PatientAlcoholId;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }


        /// <summary>
        /// Fetches the alcohol option list; unlike the other fetches, it takes no patient id.
        /// </summary>
        protected async Task GetPatientAlcoholHistoryList()
        {
            try
            {
                var response = await _patientProfileService.GetPatientAlcoholList();
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        PatientAlcoholList = response.PatientAlcohol;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }

        /// <summary>
        /// Medical and family history both arrive as PatientConditionslists. They come through
        /// separate calls and are stored in separate properties.
        /// </summary>
        public async Task GetPatientMedicalHistoryList()
        {

            try
            {
                var responseResult = await _patientProfileService.GetPatientMedicalHistoryList(Convert.ToInt64(UserAccount.PatientId));
                if (responseResult != null && responseResult.Header != null)
                {
                    if (responseResult.Header.StatusCode.Equals(200))
                    {
                        PatientMedicalHistoryList = responseResult.PatientConditionslists;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }

        public async Task GetPatientSurgeriesList()
        {

            try
            {
                var responseResult = await _patientProfileService.GetPatientSurgeriesList(Convert.ToInt64(UserAccount.PatientId));
                if (responseResult != null && responseResult.Header != null)
                {
                    if (responseResult.Header.StatusCode.Equals(200))
                    {
                        PatientSurgeryList = responseResult.PatientSurgeries;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }



        /// <summary>
        /// Shares the PatientConditions item type with medical history; a non-200 status leaves the
        /// previous list.
        /// </summary>
        public async Task GetPatientFamilyHistoryList()
        {

            try
            {
                var responseResult = await _patientProfileService.GetPatientFamilyHistoryList(Convert.ToInt64(UserAccount.PatientId));
                if (responseResult != null && responseResult.Header != null)
                {
                    if (responseResult.Header.StatusCode.Equals(200))
                    {
                        PatientFamilyHistoryList = responseResult.PatientConditionslists;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }

        public async Task GetPatientAllergiesList()
        {

            try
            {
                var responseResult = await _patientProfileService.GetPatientAllergiesList(Convert.ToInt64(UserAccount.PatientId));
                if (responseResult != null && responseResult.Header != null)
                {
                    if (responseResult.Header.StatusCode.Equals(200))
                    {
                        PatientAllergiesList = responseResult.PatientAllergiesLists;
                    }
                }
            }
            catch (Exception e)
            {
                PostException(e);
            }
        }

        public PatientSocialHistoryDetails PatientSocialHistoryDetails
        {
            get { return _patientSocialHostoryDetails; }
            set { SetProperty(ref _patientSocialHostoryDetails, value); }
        }
        public bool IsSmoke { get { return _isSmoke; } set { SetProperty(ref _isSmoke, value); } }
        public bool IsDrug { get { return _isDrug; } set { SetProperty(ref _isDrug, value); } }
        public List<PatientAlcohol> PatientAlcoholList
        {
            get { return _PatientAlcoholList; }
            set
            {
                SetProperty(ref _PatientAlcoholList, value);
                // Projects each option's Description, so the name list matches the option list in
                // order and length. For example, three options give three names in the same
                // positions.
                PatientAlcoholNames = _PatientAlcoholList.Select(p => p.Description).ToList();

            }
        }

        public List<PatientConditions> PatientFamilyHistoryList { get { return _patientFamilyHistoryList; } set { SetProperty(ref _patientFamilyHistoryList, value); } }
        public List<PatientSurgery> PatientSurgeryList { get { return _PatientSurgerylList; } set { SetProperty(ref _PatientSurgerylList, value); } }
        public List<PatientAllergies> PatientAllergiesList { get { return _PatientAllergiesList; } set { SetProperty(ref _PatientAllergiesList, value); } }

        public List<string> PatientAlcoholNames
        {
            get { return _PatientAlcoholNames; }
            set { SetProperty(ref _PatientAlcoholNames, value); }

        }
        public int? PatientAlcoholId
        {
            get { return _patientAlcoholId; }
            set
            {
                SetProperty(ref _patientAlcoholId, value);

            }
        }
        /// <summary>
        /// Assigns the field directly rather than through SetProperty. When the option list is
        /// loaded, it then finds the option whose Description equals the value and stores that
        /// option's Id in PatientAlcoholId. With no list loaded, the id is left as it was.
        /// </summary>
        public string PatientAlcoholTypeName
        {
            get { return _PatientAlcoholTypeName; }
            set
            {
                _PatientAlcoholTypeName = value;
                if (PatientAlcoholList != null)
                {
                    // String Equals is an ordinal, case-sensitive comparison. A name absent from
                    // the list, or a null value, matches nothing, and FirstOrDefault then yields 0
                    // for PatientAlcoholId.
                    PatientAlcoholId = PatientAlcoholList.Where(p => p.Description.Equals(value)).Select(s => Convert.ToInt32(s.Id)).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Free text passed on as Conditions when the condition editor is opened.
        /// </summary>
        public string PatientConditions
        {
            get { return _PatientConditions; }
            set { SetProperty(ref _PatientConditions, value); }
        }

        public List<PatientConditions> PatientMedicalHistoryList { get { return _patientMedicalHistoryList; } set { SetProperty(ref _patientMedicalHistoryList, value); } }

        /// <summary>
        /// Builds a new record from the current bindable values and posts it.
        /// UserAccount.User.PatientId must have a value, since .Value on an empty nullable throws.
        /// An alcohol id of 0, meaning no option matched, is sent as null, while the type name is
        /// sent as entered. CreatedBy and ModifiedBy both come from MemberId, converted to long and
        /// int respectively. A null response, a missing header or a non-200 status all show the
        /// same retry alert, and success does nothing further. Exceptions from the post are not
        /// caught here.
        /// </summary>
        public async Task SavePatientSocialHistory()
        {
            PatientSocialHistoryDetails PatientSocialHistoryDetailsParams = new PatientSocialHistoryDetails()
            {
                CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                PatientId = UserAccount.User.PatientId.Value,
                PatientAlcoholId = PatientAlcoholId == 0 ? null : PatientAlcoholId,
                PatientAlcoholDescription = PatientAlcoholTypeName,
                Smoke = IsSmoke,
                Drug = IsDrug,
                ModifiedBy = Convert.ToInt32(UserAccount.MemberId),

            };
            var responseResult = await _patientProfileService.PostPatientSocialHistory(PatientSocialHistoryDetailsParams);
            if (responseResult != null && responseResult.Header != null)
            {
                if (responseResult.Header.StatusCode.Equals(200))
                {

                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
            }

        }

        public int? PatientAlcoholSelectedId
        {
            get => _patientAlcoholSelectedId;
            set => SetProperty(ref _patientAlcoholSelectedId, value);
        }



        /// <summary>
        /// All three history arguments go into the parameters as given, together with the current
        /// PatientConditions text, so any of them may be null.
        /// </summary>
        public async Task NavigateToAddOrModifyConditions(PatientConditions medicalHistory, PatientSurgery patientSurgery, PatientAllergies patientAllergies)
        {
            await _mvxNavigationService.Navigate<PatientHistoryConditionsViewModel, PatientHistoryConditionsViewModelParams>(new PatientHistoryConditionsViewModelParams()
            {
                patientMedicalHistory = medicalHistory,
                PatientSurgeryHistory = patientSurgery,
                PatientAllergieHistory = patientAllergies,
                Conditions = PatientConditions
            });
        }
    }
}
