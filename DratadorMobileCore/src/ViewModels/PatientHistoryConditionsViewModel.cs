/*
 * Backs one add, edit and delete screen shared by four kinds of patient history entry: medical
 * conditions, surgeries, family conditions and allergies. Navigation parameters arrive in Prepare
 * and are copied into properties in Initialize. BindPatientHistoryItems then compares the
 * condition-type string with enum values to pick which held item fills the shared name and
 * description fields. Each Save method builds a request from those two fields plus the signed-in
 * account, reuses the held item's id when there is one, posts it through the profile service and
 * shows an alert. DeletePatientHistoryItem dispatches on the same type string to one of four
 * delete calls that follow the same post, alert and navigate pattern.
 */
using Enumeration = Dratador.Mobile.Core.Utility.Enumeration;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    /// <summary>
    /// PatientConditionsName and PatientConditionDescription are the only editable fields, and
    /// every save reads from them whatever kind of entry is shown, so the kind being saved is fixed
    /// only by which Save method the view calls.
    /// </summary>
    public class PatientHistoryConditionsViewModel : BaseViewModelT<PatientHistoryConditionsViewModelParams>, IPatientHistoryConditionsViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        private readonly IDialogService _dialogService;
        private readonly IConnectionService _connectionService;
        protected readonly IPatientProfileService _patientProfileService;
        /// <summary>
        /// Filled by Prepare, which MvvmCross runs before Initialize; it stays null if the screen
        /// was opened without parameters, and then Initialize binds nothing.
        /// </summary>
        public PatientHistoryConditionsViewModelParams _viewModelParams;
        public PatientHistoryConditionsViewModel(IMvxMessenger messenger, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IPatientProfileService patientProfileService) : base(messenger)
        {
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _patientProfileService = patientProfileService;
        }

        /// <summary>
        /// Only stores the parameter; no property is set until Initialize, so anything bound at
        /// this point still sees nulls.
        /// </summary>
        public override void Prepare(PatientHistoryConditionsViewModelParams parameter)
        {
            base.Prepare();
            _viewModelParams = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Without parameters every item and the type string stay null, so no fields are
            // prefilled and DeletePatientHistoryItem later matches no branch.
            if (_viewModelParams != null)
            {
                PatientHistoryCondition = _viewModelParams.Conditions;
                PatientMedicalHistoryItem = _viewModelParams.patientMedicalHistory;
                PatientSurgicalHistoryItem = _viewModelParams.PatientSurgeryHistory;
                PatientAllergiesHistoryItem = _viewModelParams.PatientAllergieHistory;
                // Binding must come after the four assignments because it reads
                // PatientHistoryCondition and the items set just above.
                BindPatientHistoryItems();
            }
        }

        private string _PatientConditionDescription;

        private PatientConditions _patientMedicalHistoryItem;
        /// <summary>
        /// Serves both medical and family conditions: whichever of the two the type string names,
        /// this is the item that is bound, saved with and deleted.
        /// </summary>
        public PatientConditions PatientMedicalHistoryItem { get { return _patientMedicalHistoryItem; } set { SetProperty(ref _patientMedicalHistoryItem, value); } }

        private PatientSurgery _patientSurgicalHistoryItem;
        public PatientSurgery PatientSurgicalHistoryItem { get { return _patientSurgicalHistoryItem; } set { SetProperty(ref _patientSurgicalHistoryItem, value); } }

        private PatientAllergies _patientAllergiesHistoryItem;
        public PatientAllergies PatientAllergiesHistoryItem { get { return _patientAllergiesHistoryItem; } set { SetProperty(ref _patientAllergiesHistoryItem, value); } }
        public string PatientConditionDescription { get { return _PatientConditionDescription; } set { SetProperty(ref _PatientConditionDescription, value); } }

        private string _PatientConditionsName;
        public string PatientConditionsName { get { return _PatientConditionsName; } set { SetProperty(ref _PatientConditionsName, value); } }

        private string _PatientHisyoryConditions;

        public string PatientHistoryCondition { get { return _PatientHisyoryConditions; } set { SetProperty(ref _PatientHisyoryConditions, value); } }

        /// <summary>
        /// Each branch formats the enum member's integer with "d" as plain decimal digits and
        /// compares it with the type string using ordinal equality, so a string with padding or
        /// spaces matches nothing and leaves the name and description untouched. Medical and family
        /// conditions both read PatientMedicalHistoryItem, and the surgery branch reads SurgeryName
        /// and SurgeryDescription instead of Name and Description. A null item for the matched type
        /// also leaves the fields as they were.
        /// </summary>
        private void BindPatientHistoryItems()
        {
            if (((int)Enumeration.PatientConditions.MedicalConditions).ToString("d") == PatientHistoryCondition)
            {
                if (PatientMedicalHistoryItem != null)
                {
                    PatientConditionsName = PatientMedicalHistoryItem.Name;
                    PatientConditionDescription = PatientMedicalHistoryItem.Description;
                }
            }
            else if (((int)Enumeration.PatientConditions.SurgicalConditions).ToString("d") == PatientHistoryCondition)
            {
                if (PatientSurgicalHistoryItem != null)
                {
                    PatientConditionsName = PatientSurgicalHistoryItem.SurgeryName;
                    PatientConditionDescription = PatientSurgicalHistoryItem.SurgeryDescription;
                }
            }
            else if (((int)Enumeration.PatientConditions.FamilyConditions).ToString("d") == PatientHistoryCondition)
            {
                if (PatientMedicalHistoryItem != null)
                {
                    PatientConditionsName = PatientMedicalHistoryItem.Name;
                    PatientConditionDescription = PatientMedicalHistoryItem.Description;
                }
            }
            else if (((int)Enumeration.PatientConditions.AllergiesConditions).ToString("d") == PatientHistoryCondition)
            {
                if (PatientAllergiesHistoryItem != null)
                {
                    PatientConditionsName = PatientAllergiesHistoryItem.Name;
                    PatientConditionDescription = PatientAllergiesHistoryItem.Description;
                }
            }
        }

        private List<PatientConditions> _PatientConditionsList;

        public List<PatientConditions> PatientConditionsList { get { return _PatientConditionsList; } set { SetProperty(ref _PatientConditionsList, value); } }

        private List<PatientSurgery> _PatientSurgerylList;

        public List<PatientSurgery> PatientSurgeryList { get { return _PatientSurgerylList; } set { SetProperty(ref _PatientSurgerylList, value); } }

        private List<PatientAllergies> _PatientAllergiesList;

        public List<PatientAllergies> PatientAllergiesList { get { return _PatientAllergiesList; } set { SetProperty(ref _PatientAllergiesList, value); } }

        /// <summary>
        /// A null or empty name stops the save with an alert before any request, while the
        /// description may be empty. CreatedBy converts MemberId to a 64-bit value and ModifiedBy
        /// to a 32-bit one, so a member id beyond the Int32 range makes Convert.ToInt32 throw
        /// OverflowException, which nothing here catches.
        /// </summary>
        public async Task SavePatientMedicationHistoryConditions()
        {
            if (!string.IsNullOrEmpty(PatientConditionsName))
            {
                // The payload reads UserAccount.User.PatientId.Value, so the save needs the
                // signed-in user's patient id to be loaded.
                var patientMedicalCondition = new PatientConditions()
                {
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                    PatientId = UserAccount.User.PatientId.Value,
                    ModifiedBy = Convert.ToInt32(UserAccount.MemberId),
                    Name = PatientConditionsName,
                    Description = PatientConditionDescription,
                };
                // The id is copied only when the screen was opened with an existing item that has
                // one; otherwise the request goes out with no Id set.
                if (PatientMedicalHistoryItem != null)
                {
                    if (PatientMedicalHistoryItem.Id.HasValue)
                    {
                        patientMedicalCondition.Id = PatientMedicalHistoryItem.Id;
                    }
                }
                var recponse = await _patientProfileService.PostPatientMedicalHistoryCondition(patientMedicalCondition);
                // Success needs a non-null response, a non-null header and a status code of
                // exactly 200; anything else, including a null response, shows the retry alert and
                // stays on this screen.
                if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
                {
                    await _dialogService.ShowAlertAsync("Saved Successfully", "Alert", "ok");
                    // Navigation starts only after the alert task has completed.
                    await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please enter condition.", "Alert", "ok");
            }
        }

        /// <summary>
        /// Follows the medical save, but fills SurgeryName and SurgeryDescription and keys an
        /// existing entry by SurgeryId rather than Id.
        /// </summary>
        public async Task SavePatientSurgeryConditions()
        {
            if (!string.IsNullOrEmpty(PatientConditionsName))
            {
                var patientMedicalCondition = new PatientSurgery()
                {
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                    PatientId = UserAccount.User.PatientId.Value,
                    ModifiedBy = Convert.ToInt32(UserAccount.MemberId),
                    SurgeryName = PatientConditionsName,
                    SurgeryDescription = PatientConditionDescription,
                };
                if (PatientSurgicalHistoryItem != null)
                {
                    if (PatientSurgicalHistoryItem.SurgeryId.HasValue)
                    {
                        patientMedicalCondition.SurgeryId = PatientSurgicalHistoryItem.SurgeryId;
                    }
                }
                var recponse = await _patientProfileService.PostPatientSurgeryHistoryCondition(patientMedicalCondition);
                if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
                {
                    await _dialogService.ShowAlertAsync("Saved Successfully", "Alert", "ok");
                    // Unlike the other saves and all the deletes, a successful surgery save goes
                    // to PatientProfileMenuViewModel instead of PatientProfileHistoryViewModel.
                    await _mvxNavigationService.Navigate<PatientProfileMenuViewModel>();
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please enter Surgery.", "Alert", "ok");
            }
        }

        /// <summary>
        /// Builds the same PatientConditions payload as the medical save, taking the id from
        /// PatientMedicalHistoryItem; it differs only in posting to the family-history service
        /// call.
        /// </summary>
        public async Task SavePatientFamilyHistoryConditions()
        {
            if (!string.IsNullOrEmpty(PatientConditionsName))
            {
                var patientMedicalCondition = new PatientConditions()
                {
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                    PatientId = UserAccount.User.PatientId.Value,
                    ModifiedBy = Convert.ToInt32(UserAccount.MemberId),
                    Name = PatientConditionsName,
                    Description = PatientConditionDescription,
                };
                if (PatientMedicalHistoryItem != null)
                {
                    if (PatientMedicalHistoryItem.Id.HasValue)
                    {
                        patientMedicalCondition.Id = PatientMedicalHistoryItem.Id;
                    }
                }

                var recponse = await _patientProfileService.PostPatientFamilyHistoryCondition(patientMedicalCondition);
                if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
                {
                    await _dialogService.ShowAlertAsync("Saved Successfully", "Alert", "ok");
                    await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please enter condition.", "Alert", "ok");
            }
        }
        /// <summary>
        /// The allergy save sends the name and the description typed on this screen.
        /// </summary>
        public async Task SavePatientAllergiesConditions()
        {
            // A null or empty name gives the allergy prompt and sends nothing.
            if (!string.IsNullOrEmpty(PatientConditionsName))
            {
                var patientMedicalCondition = new PatientAllergies()
                {
                    CreatedBy = Convert.ToInt64(UserAccount.MemberId),
                    PatientId = UserAccount.User.PatientId.Value,
                    ModifiedBy = Convert.ToInt32(UserAccount.MemberId),
                    Name = PatientConditionsName,
                    Description = PatientConditionDescription
                };

                if (PatientAllergiesHistoryItem != null)
                {
                    if (PatientAllergiesHistoryItem.Id.HasValue)
                    {
                        patientMedicalCondition.Id = PatientAllergiesHistoryItem.Id;
                    }
                }
                // The payload combines the typed text with the held allergy's Id when present, so
                // editing an existing allergy and adding a new one go through this same call.
                var recponse = await _patientProfileService.PostPatientAllergyyHistoryCondition(patientMedicalCondition);
                if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
                {
                    await _dialogService.ShowAlertAsync("Saved Successfully", "Alert", "ok");
                    await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
                }
                else
                {
                    await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
                }
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please enter Allergy.", "Alert", "ok");
            }
        }

        /// <summary>
        /// Dispatches with the same formatted-enum comparison as BindPatientHistoryItems. When the
        /// type string matches none of the four values, for example because it is null after
        /// opening without parameters, nothing is deleted and no alert is shown.
        /// </summary>
        public async Task DeletePatientHistoryItem()
        {
            if (((int)Enumeration.PatientConditions.MedicalConditions).ToString("d") == PatientHistoryCondition)
            {
                await DeletePatientMedicalHistoryItem();
            }
            else if (((int)Enumeration.PatientConditions.SurgicalConditions).ToString("d") == PatientHistoryCondition)
            {
                await DeletePatientSurgicalHistoryItem();
            }
            else if (((int)Enumeration.PatientConditions.FamilyConditions).ToString("d") == PatientHistoryCondition)
            {
                await DeletePatientFamilyHistoryItem();
            }
            else if (((int)Enumeration.PatientConditions.AllergiesConditions).ToString("d") == PatientHistoryCondition)
            {
                await DeletePatientAllergyItem();
            }
        }

        /// <summary>
        /// Sends a PatientConditions object that carries only CreatedBy plus, when the held item
        /// has one, its Id; with no held item or no Id the request goes out with CreatedBy alone.
        /// The result goes through the same 200-only check and alert-then-navigate order as the
        /// saves.
        /// </summary>
        public async Task DeletePatientMedicalHistoryItem()
        {
            var patientMedicalCondition = new PatientConditions()
            {
                CreatedBy = Convert.ToInt64(UserAccount.MemberId)
            };

            if (PatientMedicalHistoryItem != null)
            {
                if (PatientMedicalHistoryItem.Id.HasValue)
                {
                    patientMedicalCondition.Id = PatientMedicalHistoryItem.Id;
                }
            }
            var recponse = await _patientProfileService.DeletePatientMedicalHistoryItem(patientMedicalCondition);
            if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
            {
                await _dialogService.ShowAlertAsync("Deleted Successfully", "Alert", "ok");
                await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
            }
        }

        /// <summary>
        /// Same shape as the medical delete, but the key is SurgeryId, taken from
        /// PatientSurgicalHistoryItem.
        /// </summary>
        public async Task DeletePatientSurgicalHistoryItem()
        {
            var patientSurgeryCondition = new PatientSurgery()
            {
                CreatedBy = Convert.ToInt64(UserAccount.MemberId)
            };

            if (PatientSurgicalHistoryItem != null)
            {
                if (PatientSurgicalHistoryItem.SurgeryId.HasValue)
                {
                    patientSurgeryCondition.SurgeryId = PatientSurgicalHistoryItem.SurgeryId;
                }
            }
            var recponse = await _patientProfileService.DeletePatientSurgeryHistoryItem(patientSurgeryCondition);
            if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
            {
                await _dialogService.ShowAlertAsync("Deleted Successfully", "Alert", "ok");
                await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
            }
        }

        /// <summary>
        /// Family entries share the PatientConditions type and PatientMedicalHistoryItem with
        /// medical ones; only the service call differs from DeletePatientMedicalHistoryItem.
        /// </summary>
        public async Task DeletePatientFamilyHistoryItem()
        {
            var patientFamilyCondition = new PatientConditions()
            {
                CreatedBy = Convert.ToInt64(UserAccount.MemberId)
            };

            if (PatientMedicalHistoryItem != null)
            {
                if (PatientMedicalHistoryItem.Id.HasValue)
                {
                    patientFamilyCondition.Id = PatientMedicalHistoryItem.Id;
                }
            }
            var recponse = await _patientProfileService.DeletePatientFamilyHistoryItem(patientFamilyCondition);
            if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
            {
                await _dialogService.ShowAlertAsync("Deleted Successfully", "Alert", "ok");
                await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
            }
        }

        /// <summary>
        /// Takes the Id from PatientAllergiesHistoryItem and posts to the allergy delete call; on
        /// success it returns to the history screen like the other deletes.
        /// </summary>
        public async Task DeletePatientAllergyItem()
        {
            var patientAllergyCondition = new PatientAllergies()
            {
                CreatedBy = Convert.ToInt64(UserAccount.MemberId)
            };

            if (PatientAllergiesHistoryItem != null)
            {
                if (PatientAllergiesHistoryItem.Id.HasValue)
                {
                    patientAllergyCondition.Id = PatientAllergiesHistoryItem.Id;
                }
            }
            var recponse = await _patientProfileService.DeletePatientAllergyItem(patientAllergyCondition);
            if (recponse != null && recponse.Header != null && recponse.Header.StatusCode.Equals(200))
            {
                await _dialogService.ShowAlertAsync("Deleted Successfully", "Alert", "ok");
                await _mvxNavigationService.Navigate<PatientProfileHistoryViewModel>();
            }
            else
            {
                await _dialogService.ShowAlertAsync("Please try again", "Alert", "ok");
            }
        }
    }
}
