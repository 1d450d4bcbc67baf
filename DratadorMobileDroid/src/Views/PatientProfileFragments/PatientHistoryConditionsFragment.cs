/*
 * Runs one editing screen for four kinds of patient history: medical, surgical, family history and
 * allergies. The kind is found by comparing the view model's PatientHistoryCondition string with
 * each PatientConditions enum value formatted as its integer. OnViewCreated sets the activity
 * title, shows and wires the activity's save button, hides the activity's filter bar and the
 * duration views for allergies, and wires delete only when an existing item is loaded. Save and
 * delete branch on the same kind, set the shared Common.SaveProfileHistoryBtnSelected flag and
 * start the matching view model call on a background task. OnDestroyView reverses the
 * activity-level changes and may pop the back stack.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using MvvmCross.Droid.Support.V7.AppCompat;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Activities;
using Android.Content;
using Android.Support.V7.Widget;
using Dratador.Mobile.Core.Model.App;
using static Dratador.Mobile.Droid.Activities.MainActivity;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    /// <summary>
    /// Shown in the main activity's content_frame under MainViewModel, with the third argument
    /// adding the transaction to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientHistoryConditionsFragment")]
    public class PatientHistoryConditionsFragment : MvvmCross.Droid.Support.V4.MvxFragment<PatientHistoryConditionsViewModel>
    {
        #region Private members
        /// <summary>
        /// This button is looked up in the activity's layout, not in this fragment's view, so it
        /// outlives the fragment and is hidden and unhooked again in OnDestroyView.
        /// </summary>
        private Button ConditionSaveButton;

        private EditText ConditionName;

        private EditText AdditionalInformation;

        /// <summary>
        /// The filter bar button also belongs to the activity: it is hidden while this screen is
        /// shown and made visible again on destroy.
        /// </summary>
        private AppCompatImageButton epiosde_filter;
        private Button DeleteHistoryItemBtn;
        #endregion

        #region Public Property
        /// <summary>
        /// The host activity is cached here so that DismissKeyboard and OnDestroyView can reach it
        /// without going through Activity.
        /// </summary>
        public MainActivity _thisActivity;
        #endregion

        #region
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate with a null parent inflates the layout so that its MvvmCross bindings
            // attach to the typed ViewModel.
            return this.BindingInflate(Resource.Layout.PatientHistoryConditionsFragment, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState) {
            
            base.OnViewCreated(view, savedInstanceState);
            // Each enum value is cast to int and formatted with "d", so the check is a plain
            // string comparison with PatientHistoryCondition. Any value that matches none of the
            // first three kinds gets the "Allergies" title.
            if (((int)Core.Utility.Enumeration.PatientConditions.medical_condition).ToString("d") == ViewModel.PatientHistoryCondition) {
                (Activity as MainActivity).SetCustomTitle("Medical History");
            } else if (((int)Core.Utility.Enumeration.PatientConditions.surgical_condition).ToString("d") == ViewModel.PatientHistoryCondition) {
                (Activity as MainActivity).SetCustomTitle("Surgical History");
            } else if (((int)Core.Utility.Enumeration.PatientConditions.family_history).ToString("d") == ViewModel.PatientHistoryCondition) {
                (Activity as MainActivity).SetCustomTitle("Family History");
            } else {
                (Activity as MainActivity).SetCustomTitle("Allergies");
            }

            _thisActivity = Activity as MainActivity;
            ConditionSaveButton = (Activity as MainActivity).FindViewById<Button>(Resource.Id.ConditionSaveButton);
            ConditionSaveButton.Visibility = ViewStates.Visible;
            // Removing the handler before adding it keeps exactly one subscription on the
            // long-lived activity button when the view is created again, so a single tap does not
            // save twice.
            ConditionSaveButton.Click -= ConditionSaveButton_Click;
            ConditionSaveButton.Click += ConditionSaveButton_Click;
            ConditionName = view.FindViewById<EditText>(Resource.Id.ConditionName);
            AdditionalInformation = view.FindViewById<EditText>(Resource.Id.AdditionalInformation);
            DeleteHistoryItemBtn = view.FindViewById<Button>(Resource.Id.DeleteHistoryItemBtn);
            var medicationDurationLayout = view.FindViewById<RelativeLayout>(Resource.Id.MedicationDurationLayout);
            var durationTextview = view.FindViewById<TextView>(Resource.Id.Duration);

            var segmentView = view.FindViewById<View>(Resource.Id.segmentView);
            // Allergies have no duration, so the duration row, its label and the segment view are
            // hidden for that kind only.
            if (((int)Core.Utility.Enumeration.PatientConditions.allergies).ToString("d") == ViewModel.PatientHistoryCondition)
            {
                medicationDurationLayout.Visibility = ViewStates.Gone;
                durationTextview.Visibility = ViewStates.Gone;
                segmentView.Visibility = ViewStates.Gone;
            }
            // When none of these three items is loaded, the screen is treated as a new entry and
            // the delete button stays hidden. The check looks at the medical, surgical and allergy
            // items only.
            if (ViewModel.PatientMedicalHistoryItem == null && ViewModel.PatientSurgicalHistoryItem == null && ViewModel.PatientAllergiesHistoryItem == null) {
                DeleteHistoryItemBtn.Visibility = ViewStates.Gone;
            } else {
                DeleteHistoryItemBtn.Visibility = ViewStates.Visible;
                DeleteHistoryItemBtn.Click -= DeleteHistoryItemBtn_Click;
                DeleteHistoryItemBtn.Click += DeleteHistoryItemBtn_Click;
            }
            epiosde_filter = Activity.FindViewById<AppCompatImageButton>(Resource.Id.filterbar);
            epiosde_filter.Visibility = ViewStates.Gone;
        }

        private void DeleteHistoryItemBtn_Click(object sender, EventArgs e) {
            // The try only covers building and showing the dialog, not the delete work that the OK
            // button later starts.
            try {
                AlertDialog.Builder DeleteHistoryBuilder = new AlertDialog.Builder(this.Activity);
                var DeleteHistoryAlert = DeleteHistoryBuilder.Create();
                DeleteHistoryAlert.SetTitle("Info");
                // The dialog cannot be cancelled or dismissed by an outside touch, so only OK or
                // CANCEL closes it.
                DeleteHistoryAlert.SetCancelable(false);
                DeleteHistoryAlert.SetCanceledOnTouchOutside(false);
                DeleteHistoryAlert.SetMessage("Are you sure you want to delete.");
                DeleteHistoryAlert.SetIcon(Resource.Drawable.alert);
                DeleteHistoryAlert.SetButton("OK", (c, ev) => {
                    // The delete runs on a thread-pool task, so the dialog is dismissed at once
                    // without waiting for the delete to finish.
                    Task.Run(async () => {
                        if (((int)Core.Utility.Enumeration.PatientConditions.medical_condition).ToString("d") == ViewModel.PatientHistoryCondition) {
                            // The shared flag is set before the delete is awaited, so it is
                            // already true while the call runs.
                            Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                            await ViewModel.DeletePatientMedicalHistoryItem();
                        } else if (((int)Core.Utility.Enumeration.PatientConditions.surgical_condition).ToString("d") == ViewModel.PatientHistoryCondition) {
                            Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                            await ViewModel.DeletePatientSurgicalHistoryItem();
                        } else if (((int)Core.Utility.Enumeration.PatientConditions.family_history).ToString("d") == ViewModel.PatientHistoryCondition) {
                            Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                            await ViewModel.DeletePatientFamilyHistoryItem();
                        } else if (((int)Core.Utility.Enumeration.PatientConditions.allergies).ToString("d") == ViewModel.PatientHistoryCondition) {
                            Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                            await ViewModel.DeletePatientAllergyItem();
                        }
                        DismissKeyboard();
                    });
                    DeleteHistoryAlert.Dismiss();
                });
                DeleteHistoryAlert.SetButton2("CANCEL", (c, ev) => {
                    DeleteHistoryAlert.Dismiss();
                });
                DeleteHistoryAlert.Show();
            } catch (Exception ex) {
                ViewModel.PostException(ex);  
            }
        }

        /// <summary>
        /// Dispatches to one of four view model save methods by the same kind comparison. Each save
        /// is started fire-and-forget, so the click returns before the save completes, and an
        /// unmatched kind saves nothing.
        /// </summary>
        private void ConditionSaveButton_Click(object sender, EventArgs e)
        {
            if (((int)Core.Utility.Enumeration.PatientConditions.medical_condition).ToString("d") == ViewModel.PatientHistoryCondition) {
                Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                Task.Run(async () => {
                    await ViewModel.SavePatientMedicationHistoryConditions();
                });
            } else if (((int)Core.Utility.Enumeration.PatientConditions.surgical_condition).ToString("d") == ViewModel.PatientHistoryCondition) {
                Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                Task.Run(async () => {
                    await ViewModel.SavePatientSurgeryConditions();
                });
            } else if (((int)Core.Utility.Enumeration.PatientConditions.family_history).ToString("d") == ViewModel.PatientHistoryCondition) {
                Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                Task.Run(async () => {
                    await ViewModel.SavePatientFamilyHistoryConditions();
                });
            } else if (((int)Core.Utility.Enumeration.PatientConditions.allergies).ToString("d") == ViewModel.PatientHistoryCondition) {
                Droid.Utility.Common.SaveProfileHistoryBtnSelected = true;
                Task.Run(async () => {
                    await ViewModel.SavePatientAllergiesConditions();
                });
            }
            // This runs on the UI thread right after the save task is started, not after the save
            // has finished.
            DismissKeyboard();
        }

        public override void OnDestroyView() {
            base.OnDestroyView();
            // These steps undo what OnViewCreated did to controls that belong to the activity.
            ConditionSaveButton.Visibility = ViewStates.Gone;
            ConditionSaveButton.Click -= ConditionSaveButton_Click;
            epiosde_filter.Visibility = ViewStates.Visible;
            // PopBackStack(id, 0) pops every entry added after the entry with that id and keeps
            // that entry. For example, a count of 3 gives PopBackStack(1, 0), and a count of 1 or
            // less pops nothing.
            if(_thisActivity.ProfileHistoryBackStackCount > 1)
            {
                FragmentManager.PopBackStack( (_thisActivity.ProfileHistoryBackStackCount - 2), 0);
            }
        }

        private void DismissKeyboard() {
            // The soft keyboard is hidden by the window token of the focused view. When nothing
            // has focus, nothing is done.
            var view = _thisActivity.CurrentFocus;
            if (view != null) {
                var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }
        #endregion
    }
}
