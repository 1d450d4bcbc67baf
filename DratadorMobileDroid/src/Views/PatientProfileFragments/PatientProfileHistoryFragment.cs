/*
 * Shows a patient's history screen: a medical, surgical, family and allergy list, plus smoke and
 * drug switches and an alcohol spinner for social history. OnViewCreated enlarges the host
 * activity's toolbar, shows the shared history header and finds the controls. OnResume then weakly
 * subscribes to the view model's list and social-history properties and renders each one. Switch
 * and spinner changes are written back to the view model and saved on background tasks. Taps on a
 * section header or a row go to the add-or-modify conditions screen, and OnDestroyView undoes the
 * subscriptions and toolbar changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Core.Model;
using Android.Support.V7.Widget;
using PatientConditionsType = Dratador.Mobile.Core.Utility.Enumeration.PatientConditions;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    /// <summary>
    /// Presented as a fragment inside the MainViewModel host, placed in the content_frame container
    /// and added to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, int.MinValue, int.MinValue, int.MinValue, int.MinValue, int.MinValue, null, false, null, "", MvxPopBackStack.Custome)]
    [Register("dratador.mobile.droid.views.PatientProfileHistoryFragment")]
    public class PatientProfileHistoryFragment : MvxFragment<PatientProfileHistoryViewModel>
    {
        /// <summary>
        /// The four "NextTo...Navigation" tap targets; each opens the conditions screen for its
        /// section with no existing record.
        /// </summary>
        RelativeLayout SurgicalHistoryRelative; 
        RelativeLayout MedicalHistoryRelative; 
        RelativeLayout FamilyHistoryRelative; 
        RelativeLayout AllergiesHistoryRelative;
        /// <summary>
        /// Host activity, cached in OnViewCreated; every later lifecycle method and bind method
        /// relies on it being a MainActivity.
        /// </summary>
        private MainActivity _thisActivity;
        /// <summary>
        /// Section containers, hidden when their list is null or empty and shown otherwise.
        /// </summary>
        private RelativeLayout MedicalHistoryRelativeLayout; 
        private RelativeLayout PatientSurgicalHistoryLayout; 
        private RelativeLayout PatientFamilyHistoryLayout;
        private RelativeLayout PatientAllergiesLayout; 
        /// <summary>
        /// Subscription handles from WeakSubscribe. Disposing one ends its property-change
        /// callback, so each is disposed before being replaced and again in OnDestroyView.
        /// </summary>
        private IDisposable _SocialHistoryList;
        private IDisposable _PatientMedicalHistoryList;
        /// <summary>
        /// Adapter and ListView pairs; a new adapter is built on every bind because each adapter
        /// copies the list reference when it is constructed.
        /// </summary>
        private PatientMedicalHistoryListCustomAdapter MedicalHistoryListAdapter;
        public ListView MedicalHistoryList;
        private IDisposable _PatientSurgicalHistoryList;
        private PatientSurgicalListCustomAdapter SurgicalHistoryListAdapter;
        public ListView SurgicalHistoryList;
        private IDisposable _PatientFamilyHistoryList;
        private PatientFamilyListCustomAdapter FamilyHistoryListAdapter;
        public ListView FamilyHistoryList;
        private IDisposable _PatientAllergiesList;
        private PatientAllergiesListCustomAdapter AllergiesListAdapter;
        public ListView AllergieList;
        /// <summary>
        /// Header views and buttons that belong to the activity layout rather than to this
        /// fragment, so OnDestroyView has to reset them.
        /// </summary>
        RelativeLayout PatientHistoryLayout;
        TextView PatientHistoryHeader;
        TextView PatientHistoryText;
        Button PatientSocialHistorySaveBtn;
        AppCompatImageButton epiosde_filter;
        Switch SmokeSwitchBtn;
        Switch DrugSwitchBtn;
        Spinner PatientAlcoholSpinner;

        /// <summary>
        /// Inflates through MvvmCross so the layout's binding attributes are attached to this
        /// fragment's view model.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.patientprofile_history, null);
            return view;
        }

        /// <summary>
        /// Finds controls and wires handlers; it must run before OnResume, because the bind methods
        /// use the fields set here.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = this.Activity as MainActivity;
            (this.Activity as MainActivity).SetCustomTitle("");

            // Raises the toolbar to 300 pixels to make room for the history header; OnDestroyView
            // sets it back to 150.
            var toolbarParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarParams.Height = 300;
            _thisActivity.toolbar.LayoutParameters = toolbarParams;

            // These views are looked up on the activity, not the fragment view, because they live
            // in the activity's toolbar area.
            PatientHistoryLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.PatientHistoryLayout);
            PatientHistoryHeader = _thisActivity.FindViewById<TextView>(Resource.Id.patientHistoryTitleLayout);
            PatientHistoryText = _thisActivity.FindViewById<TextView>(Resource.Id.patientHistoryTitle);
            PatientHistoryLayout.Visibility = ViewStates.Visible;
            PatientHistoryHeader.Visibility = ViewStates.Visible;
            PatientHistoryText.Visibility = ViewStates.Visible;
            PatientHistoryText.Text = "History";
            // The save button and episode filter are hidden while this screen shows; OnDestroyView
            // shows the filter again but leaves the save button hidden.
            PatientSocialHistorySaveBtn =_thisActivity.FindViewById<Button>(Resource.Id.savePatientHistoryBtn);
            PatientSocialHistorySaveBtn.Visibility = ViewStates.Gone;
            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.epiosde_filter);
            epiosde_filter.Visibility = ViewStates.Gone;

            // Each handler is removed before it is added, so the control keeps exactly one
            // subscription to this fragment's handler even if this runs again for the same view.
            SmokeSwitchBtn = view.FindViewById<Switch>(Resource.Id.smokeSwitchBtn);
            SmokeSwitchBtn.CheckedChange -= SmokeSwitchBtn_CheckedChange;
            SmokeSwitchBtn.CheckedChange += SmokeSwitchBtn_CheckedChange;

            DrugSwitchBtn = view.FindViewById<Switch>(Resource.Id.drugSwitchBtn);
            DrugSwitchBtn.CheckedChange -= DrugSwitchBtn_CheckedChange;
            DrugSwitchBtn.CheckedChange += DrugSwitchBtn_CheckedChange;

            // Containers for the four sections, toggled by the matching bind method.
            MedicalHistoryRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.MedicalHistoryRelativeLayout);
            
            PatientSurgicalHistoryLayout = view.FindViewById<RelativeLayout>(Resource.Id.PatientSurgicalHistoryLayout);

            PatientFamilyHistoryLayout = view.FindViewById<RelativeLayout>(Resource.Id.PatientFamilyHistoryLayout);


            PatientAllergiesLayout = view.FindViewById<RelativeLayout>(Resource.Id.PatientAllergiesLayout);

            // Header tap targets for the four sections, wired with the same remove-then-add
            // pattern.
            MedicalHistoryRelative = view.FindViewById<RelativeLayout>(Resource.Id.NextToMedicalHistoryNavigation);
            MedicalHistoryRelative.Click -= MedicalHistoryRelative_Click;
            MedicalHistoryRelative.Click += MedicalHistoryRelative_Click;
            SurgicalHistoryRelative = view.FindViewById<RelativeLayout>(Resource.Id.NextToSurgicalHistoryNavigation);
            SurgicalHistoryRelative.Click -= SurgicalHistoryRelative_Click;
            SurgicalHistoryRelative.Click += SurgicalHistoryRelative_Click;
            FamilyHistoryRelative = view.FindViewById<RelativeLayout>(Resource.Id.NextToFamilyHistoryNavigation);
            FamilyHistoryRelative.Click -= FamilyHistoryRelative_Click;
            FamilyHistoryRelative.Click += FamilyHistoryRelative_Click;
            AllergiesHistoryRelative = view.FindViewById<RelativeLayout>(Resource.Id.NextToAllergiesNavigation);
            AllergiesHistoryRelative.Click -= AllergiesHistoryRelative_Click;
            AllergiesHistoryRelative.Click += AllergiesHistoryRelative_Click;

            // The spinner's adapter and ItemSelected handler are set later, in
            // BindPatientSocialHistoryDetails, once the alcohol names are known.
            PatientAlcoholSpinner = view.FindViewById<Spinner>(Resource.Id.patientAlcoholSpinner);

        }

        /// <summary>
        /// Subscribes to the view model and renders the current data each time the fragment
        /// resumes.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // The ListViews are found through the activity, which searches the whole window,
            // including this fragment's view.
            MedicalHistoryList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientMedicalHistoryListView);
            SurgicalHistoryList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientSurgicalHistoryListView);
            FamilyHistoryList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientFamilyHistoryListView);
            AllergieList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientAllergiesListView);

            // Old subscriptions are disposed first; otherwise each resume would add another live
            // callback and every change would rebind more than once.
            _SocialHistoryList?.Dispose();
            _PatientMedicalHistoryList?.Dispose();
            _PatientSurgicalHistoryList?.Dispose();
            _PatientFamilyHistoryList?.Dispose();
            _PatientAllergiesList?.Dispose();


            // Each subscription only reacts to later changes, so each bind method is also called
            // once right away to show the current values.
            _SocialHistoryList = ViewModel.WeakSubscribe(() => ViewModel.PatientSocialHistoryDetails,
            (sender, eventArgs) => { BindPatientSocialHistoryDetails(); });
            BindPatientSocialHistoryDetails();

            _PatientMedicalHistoryList = ViewModel.WeakSubscribe(() => ViewModel.PatientMedicalHistoryList,
                (sender, eventArgs) => { BindPatientMedicalHistoryDetails(); });
            BindPatientMedicalHistoryDetails();


            _PatientSurgicalHistoryList = ViewModel.WeakSubscribe(() => ViewModel.PatientSurgeryList,
                (sender, eventArgs) => { BindPatientSurgicalHistoryDetails(); }); 
            BindPatientSurgicalHistoryDetails();

            _PatientFamilyHistoryList = ViewModel.WeakSubscribe(() => ViewModel.PatientFamilyHistoryList,
             (sender, eventArgs) => { BindPatientFamilyHistoryDetails(); });
            BindPatientFamilyHistoryDetails();

            _PatientAllergiesList = ViewModel.WeakSubscribe(() => ViewModel.PatientAllergiesList,
             (sender, eventArgs) => { BindPatientAllergiesDetails(); });
            BindPatientAllergiesDetails();

        }

        /// <summary>
        /// Copies the switch state to the view model and saves the social history on a background
        /// task; the same happens for the smoke switch.
        /// </summary>
        private void DrugSwitchBtn_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                ViewModel.IsDrug = e.IsChecked;
                await ViewModel.SavePatientSocialHistory();
            });
        }

        private void SmokeSwitchBtn_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                ViewModel.IsSmoke = e.IsChecked;
                await ViewModel.SavePatientSocialHistory();
            });
        }
        
        /// <summary>
        /// Maps the chosen spinner position to the alcohol entry and saves it. It relies on
        /// PatientAlcoholList being in the same order as PatientAlcoholNames, which fills the
        /// spinner.
        /// </summary>
        private void PatientAlcoholSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The outer catch only sees failures in starting the task; failures during the
                // lookup or the save are caught inside the task and passed to PostException.
                System.Threading.Tasks.Task.Run(async () =>
                {
                    try
                    {
                        // Position 0 in the spinner reads element 0 of PatientAlcoholList, so a
                        // list shorter than the names list throws here and the exception is
                        // posted.
                        var patientAlcohol = ViewModel.PatientAlcoholList[e.Position];
                        ViewModel.PatientAlcoholId = patientAlcohol.Id;
                        ViewModel.PatientAlcoholTypeName = patientAlcohol.Description;
                        await ViewModel.SavePatientSocialHistory();
                    }
                    catch (Exception ex)
                    {
                        ViewModel.PostException(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Pushes the saved social history into the switches and spinner; it does nothing while
        /// PatientSocialHistoryDetails is null, and any exception is posted to the view model.
        /// </summary>
        private void BindPatientSocialHistoryDetails()
        {
            try
            {
                if (ViewModel.PatientSocialHistoryDetails != null)
                {
                    // Smoke and Drug are nullable; a null value leaves the switch as it is.
                    // Setting Checked raises CheckedChange, which saves the social history again.
                    if (ViewModel.PatientSocialHistoryDetails.Smoke != null)
                    {
                        SmokeSwitchBtn.Checked = ViewModel.PatientSocialHistoryDetails.Smoke.Value;
                    }

                    if (ViewModel.PatientSocialHistoryDetails.Drug != null)
                    {
                        DrugSwitchBtn.Checked = ViewModel.PatientSocialHistoryDetails.Drug.Value;
                    }

                    // The spinner adapter is rebuilt from PatientAlcoholNames each time this runs,
                    // using the platform's simple item and drop-down layouts.
                    if (ViewModel.PatientAlcoholNames != null)
                    {
                        ArrayAdapter<string> aa = new ArrayAdapter<string>(_thisActivity, Android.Resource.Layout.SimpleSpinnerItem, ViewModel.PatientAlcoholNames);
                        //Sets the type of view that should be used to create views for each item in the 
                        //data set inside the spinner.
                        aa.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        //Set the spinner adapter to the previously created one.
                        PatientAlcoholSpinner.Adapter = aa;

                        // A stored alcohol id selects the entry with the same Id; for example, if
                        // the id matches the third entry of PatientAlcoholList, index 2 is
                        // selected.
                        if (ViewModel.PatientSocialHistoryDetails.PatientAlcoholId != null)
                        {
                            // FindIndex gives -1 when no entry has that Id, and that -1 is passed
                            // to SetSelection as it is.
                            var index = ViewModel.PatientAlcoholList.FindIndex(a => a.Id == ViewModel.PatientSocialHistoryDetails.PatientAlcoholId);
                            PatientAlcoholSpinner.SetSelection(index);
                        }

                        // The selection handler is attached only after the adapter and the initial
                        // selection are set; removing it first keeps one subscription across
                        // repeated binds.
                        PatientAlcoholSpinner.ItemSelected -= PatientAlcoholSpinner_ItemSelected;
                        PatientAlcoholSpinner.ItemSelected += PatientAlcoholSpinner_ItemSelected;
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Shows the medical section only when its list has at least one entry, and then gives the
        /// ListView a new adapter over the current list.
        /// </summary>
        private void BindPatientMedicalHistoryDetails()
        {
            // When the shared SaveProfileHistoryBtnSelected flag is set, the list is fetched again
            // on a background task. The flag is cleared only after that fetch finishes, so bind
            // calls made before then also see it set.
            if (Common.SaveProfileHistoryBtnSelected == true)
            {
                System.Threading.Tasks.Task.Run(async () =>
         {
             await ViewModel.GetPatientMedicalHistoryList();
             Common.SaveProfileHistoryBtnSelected = false;
         });
            }
          

            // The section is drawn from the list as it is now; the background fetch above does not
            // delay it.
            if (ViewModel.PatientMedicalHistoryList != null && ViewModel.PatientMedicalHistoryList.Count > 0)
            {
                MedicalHistoryRelativeLayout.Visibility = ViewStates.Visible;
                // The binding context is passed to the adapter's constructor, which does not keep
                // it.
                MedicalHistoryListAdapter = new PatientMedicalHistoryListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel);
                MedicalHistoryList.Adapter = MedicalHistoryListAdapter;
            }
            else
            {
                MedicalHistoryRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Same steps as the medical section, using PatientSurgeryList and GetPatientSurgeriesList.
        /// </summary>
        private void BindPatientSurgicalHistoryDetails()
        {
            if (Common.SaveProfileHistoryBtnSelected == true)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    await ViewModel.GetPatientSurgeriesList();
                    Common.SaveProfileHistoryBtnSelected = false;
                });
            }

            if (ViewModel.PatientSurgeryList != null && ViewModel.PatientSurgeryList.Count > 0)
            {
                PatientSurgicalHistoryLayout.Visibility = ViewStates.Visible;
                SurgicalHistoryListAdapter = new PatientSurgicalListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel);
                SurgicalHistoryList.Adapter = SurgicalHistoryListAdapter;
            }
            else
            {
                PatientSurgicalHistoryLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Same steps as the medical section, using PatientFamilyHistoryList and
        /// GetPatientFamilyHistoryList.
        /// </summary>
        private void BindPatientFamilyHistoryDetails()
        {
            if (Common.SaveProfileHistoryBtnSelected == true)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    await ViewModel.GetPatientFamilyHistoryList();
                    Common.SaveProfileHistoryBtnSelected = false;
                });
            }

            if (ViewModel.PatientFamilyHistoryList != null && ViewModel.PatientFamilyHistoryList.Count > 0)
            {
                PatientFamilyHistoryLayout.Visibility = ViewStates.Visible;
                FamilyHistoryListAdapter = new PatientFamilyListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel);
                FamilyHistoryList.Adapter = FamilyHistoryListAdapter;
            }
            else
            {
                PatientFamilyHistoryLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Same steps as the medical section, using PatientAllergiesList and
        /// GetPatientAllergiesList.
        /// </summary>
        private void BindPatientAllergiesDetails()
        {
            if (Common.SaveProfileHistoryBtnSelected == true)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    await ViewModel.GetPatientAllergiesList();
                    Common.SaveProfileHistoryBtnSelected = false;
                });
            }

            if (ViewModel.PatientAllergiesList != null && ViewModel.PatientAllergiesList.Count > 0)
            {
                PatientAllergiesLayout.Visibility = ViewStates.Visible;
                AllergiesListAdapter = new PatientAllergiesListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, ViewModel);
                AllergieList.Adapter = AllergiesListAdapter;
            }
            else
            {
                PatientAllergiesLayout.Visibility = ViewStates.Gone;
            }
        }

        #region Model Events Bindings
        /// <summary>
        /// PropertyChanged-shaped handlers that forward to the matching bind method; OnResume
        /// subscribes with lambdas that call the bind methods directly.
        /// </summary>
        void PatientSocialHistoryDetails(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindPatientSocialHistoryDetails();
        }

        void PatientMedicalHistoryDetails(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindPatientMedicalHistoryDetails();
        }

        void PatientSurgicalHistoryDetails(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindPatientSurgicalHistoryDetails();
        }

        void PatientFamilyHistoryDetails(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindPatientFamilyHistoryDetails();
        }

        void PatientAllergiesDetails(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            BindPatientAllergiesDetails();
        }




        #endregion

        #region Model Events Unbindings
        /// <summary>
        /// Undoes what OnViewCreated and OnResume set up: it ends the subscriptions and restores
        /// the activity's toolbar and header state.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Disposing here stops view-model changes from reaching views that are being torn
            // down.
            _PatientMedicalHistoryList?.Dispose();
            _SocialHistoryList?.Dispose();
            _PatientSurgicalHistoryList?.Dispose();
            _PatientFamilyHistoryList?.Dispose();
            _PatientAllergiesList?.Dispose();

            // Sets the toolbar back to 150 pixels, undoing the 300 set in OnViewCreated.
            var toolbarParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarParams.Height = 150;
            _thisActivity.toolbar.LayoutParameters = toolbarParams;
            PatientHistoryLayout.Visibility = ViewStates.Gone;
            PatientHistoryHeader.Visibility = ViewStates.Gone;
            PatientHistoryText.Visibility = ViewStates.Gone;
            PatientSocialHistorySaveBtn.Visibility = ViewStates.Gone;
            // The episode filter hidden in OnViewCreated is shown again. The fragment manager's
            // back-stack count is then stored on the activity.
            epiosde_filter.Visibility = ViewStates.Visible;

            (this.Activity as MainActivity).ProfileHistoryBackStackCount = this.FragmentManager.BackStackEntryCount;

        }


        /// <summary>
        /// Sets the condition type to the medical value and navigates with no record in any of the
        /// three slots. The other three header handlers differ only in the type they set.
        /// </summary>
        private void MedicalHistoryRelative_Click(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                // The enum's integer is written as a decimal string; an enum member with value 2
                // would become "2".
                ViewModel.PatientConditions = ((int)PatientConditionsType.MedicalHistory).ToString("d");
                await ViewModel.NavigateToAddOrModifyConditions(null, null, null);
            });
        }

        private void SurgicalHistoryRelative_Click(object sender, EventArgs e)
        {

            System.Threading.Tasks.Task.Run(async () =>
            {
                ViewModel.PatientConditions = ((int)PatientConditionsType.Surgery).ToString("d");
                await ViewModel.NavigateToAddOrModifyConditions(null, null, null);
            });
        }

        private void FamilyHistoryRelative_Click(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                ViewModel.PatientConditions = ((int)PatientConditionsType.FamilyHistory).ToString("d");
                await ViewModel.NavigateToAddOrModifyConditions(null, null, null);
            });
        }

        private void AllergiesHistoryRelative_Click(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                ViewModel.PatientConditions = ((int)PatientConditionsType.Allergies).ToString("d");
                await ViewModel.NavigateToAddOrModifyConditions(null, null, null);
            });
        }

        /// <summary>
        /// Row adapter for the medical list. The list reference is taken once in the constructor,
        /// so a replaced list needs a new adapter, which the bind method supplies.
        /// </summary>
        public class PatientMedicalHistoryListCustomAdapter : BaseAdapter
        {

            PatientProfileHistoryViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            List<PatientConditions> medicalHistoryList;

            /// <summary>
            /// Gets the layout inflater from the context; the binding context argument is accepted
            /// but not stored.
            /// </summary>
            public PatientMedicalHistoryListCustomAdapter(Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext, PatientProfileHistoryViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                medicalHistoryList = _viewModel.PatientMedicalHistoryList;
            }

            /// <summary>
            /// A null list reports zero rows, so ListView never calls GetView for it.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (medicalHistoryList != null)
                    {
                        return Convert.ToInt32((medicalHistoryList.Count()));
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Returns the position itself, implicitly converted to a Java object, not the list
            /// entry.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            /// <summary>
            /// Inflates a new row every time instead of reusing convertView, shows the entry's Name
            /// and wires the tap.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var MedicalHistory = medicalHistoryList[position];
                convertView = inflater.Inflate(Resource.Layout.patientProfileHistoryListDetail, null);
                var PatientHistoryLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.patientHistoryLayout);
                var PatientHistoryName = convertView.FindViewById<TextView>(Resource.Id.patientHistoryName);
                PatientHistoryName.Text = MedicalHistory.Name;

                // The removal uses a new anonymous delegate, which matches no subscribed handler.
                // The fresh row therefore ends up with only the handler added below.
                PatientHistoryLayout.Click -= delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, MedicalHistory);
                };

                PatientHistoryLayout.Click += delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, MedicalHistory);
                };

                return convertView;
            }
            /// <summary>
            /// Opens the conditions screen as medical history with the tapped entry in the first
            /// slot and the surgery and allergy slots null.
            /// </summary>
            private void PatientHistoryItem_click(object objSender, EventArgs eArgs, PatientConditions medicalHistory)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    _viewModel.PatientConditions = ((int)PatientConditionsType.MedicalHistory).ToString("d");
                    await _viewModel.NavigateToAddOrModifyConditions(medicalHistory, null, null);
                });
            }
        }

        /// <summary>
        /// Row adapter for surgeries, built like the medical one but showing SurgeryName and
        /// passing the surgery in the second slot.
        /// </summary>
        public class PatientSurgicalListCustomAdapter : BaseAdapter
        {

            PatientProfileHistoryViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            List<PatientSurgery> PatientSurgeryList;

            public PatientSurgicalListCustomAdapter(Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext, PatientProfileHistoryViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                PatientSurgeryList = _viewModel.PatientSurgeryList;
            }

            public override int Count
            {
                get
                {
                    if (PatientSurgeryList != null)
                    {
                        return Convert.ToInt32((PatientSurgeryList.Count()));
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Position indexes the list captured at construction; Count keeps positions within
                // 0..Count-1.
                var patientSurgery = PatientSurgeryList[position];
                convertView = inflater.Inflate(Resource.Layout.patientProfileHistoryListDetail, null);
                var PatientHistoryLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.patientHistoryLayout);
                var PatientHistoryName = convertView.FindViewById<TextView>(Resource.Id.patientHistoryName);
                PatientHistoryName.Text = patientSurgery.SurgeryName;

                PatientHistoryLayout.Click -= delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, patientSurgery);
                };

                PatientHistoryLayout.Click += delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, patientSurgery);
                };

                return convertView;
            }
            private void PatientHistoryItem_click(object objSender, EventArgs eArgs, PatientSurgery patientSurgery)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    _viewModel.PatientConditions = ((int)PatientConditionsType.Surgery).ToString("d");
                    await _viewModel.NavigateToAddOrModifyConditions(null, patientSurgery, null);
                });
            }
        }

        /// <summary>
        /// Row adapter for family history; it uses the same PatientConditions type as medical
        /// history, so the type string set on tap is what tells the two apart.
        /// </summary>
        public class PatientFamilyListCustomAdapter : BaseAdapter
        {

            PatientProfileHistoryViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            List<PatientConditions> famlyHistoryList;

            public PatientFamilyListCustomAdapter(Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext, PatientProfileHistoryViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                famlyHistoryList = _viewModel.PatientFamilyHistoryList;
            }

            public override int Count
            {
                get
                {
                    if (famlyHistoryList != null)
                    {
                        return Convert.ToInt32((famlyHistoryList.Count()));
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var FamlyHistory = famlyHistoryList[position];
                convertView = inflater.Inflate(Resource.Layout.patientProfileHistoryListDetail, null);
                var PatientHistoryLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.patientHistoryLayout);
                var PatientHistoryName = convertView.FindViewById<TextView>(Resource.Id.patientHistoryName);
                PatientHistoryName.Text = FamlyHistory.Name;

                PatientHistoryLayout.Click -= delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, FamlyHistory);
                };

                PatientHistoryLayout.Click += delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, FamlyHistory);
                };

                return convertView;
            }
            /// <summary>
            /// Navigates as family history with the entry in the first slot, the same slot the
            /// medical adapter uses.
            /// </summary>
            private void PatientHistoryItem_click(object objSender, EventArgs eArgs, PatientConditions famlyHistory)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    _viewModel.PatientConditions = ((int)PatientConditionsType.FamilyHistory).ToString("d");
                    await _viewModel.NavigateToAddOrModifyConditions(famlyHistory, null, null);
                });
            }
        }

        /// <summary>
        /// Row adapter for allergies, built like the others but holding PatientAllergies entries
        /// shown by Name.
        /// </summary>
        public class PatientAllergiesListCustomAdapter : BaseAdapter
        {

            PatientProfileHistoryViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            List<PatientAllergies> PatientAllergiesList;

            public PatientAllergiesListCustomAdapter(Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext, PatientProfileHistoryViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                PatientAllergiesList = _viewModel.PatientAllergiesList;
            }

            public override int Count
            {
                get
                {
                    if (PatientAllergiesList != null)
                    {
                        return Convert.ToInt32((PatientAllergiesList.Count()));
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var PatientAllergies = PatientAllergiesList[position];
                convertView = inflater.Inflate(Resource.Layout.patientProfileHistoryListDetail, null);
                var PatientHistoryLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.patientHistoryLayout);
                var PatientHistoryName = convertView.FindViewById<TextView>(Resource.Id.patientHistoryName);
                PatientHistoryName.Text = PatientAllergies.Name;

                PatientHistoryLayout.Click -= delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, PatientAllergies);
                };

                PatientHistoryLayout.Click += delegate (object objSender, EventArgs eArgs)
                {
                    PatientHistoryItem_click(objSender, eArgs, PatientAllergies);
                };

                return convertView;
            }
            /// <summary>
            /// Navigates as allergies with the entry in the third slot and the first two null.
            /// </summary>
            private void PatientHistoryItem_click(object objSender, EventArgs eArgs, PatientAllergies patientAllergies)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    _viewModel.PatientConditions = ((int)PatientConditionsType.Allergies).ToString("d");
                    await _viewModel.NavigateToAddOrModifyConditions(null, null, patientAllergies);
                });
            }
        }
        #endregion
    }
}
