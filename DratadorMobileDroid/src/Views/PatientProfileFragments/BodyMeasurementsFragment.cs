/*
 * Shows a body-measurements screen for BodyMeasurementsViewModel by borrowing views of the hosting
 * MainActivity: a taller toolbar, a header layout reading "Measurements" and a Done button, with
 * the episode filter hidden. OnDestroyView undoes all of these changes. OnResume weakly subscribes
 * to the view model's HeightUnits and HeightUnitId and rebuilds the height-unit spinner when
 * either changes. Choosing a spinner item writes that unit's Id and Name back to the view model.
 * Done starts the view model's save on a background task. OnViewCreated must run before OnResume,
 * because it sets the activity reference and the spinner that binding uses.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.ViewModels;
using System.Threading.Tasks;
using Dratador.Mobile.Droid.Extensions;
using Java.IO;
using System;
using Dratador.Mobile.Droid.Activities;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model;
using Android.OS;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.BodyMeasurementsFragment")]
    public class BodyMeasurementsFragment : MvxFragment<BodyMeasurementsViewModel>
    {
        private Button PatientSaveVitals;
        public MainActivity _thisActivity;
        private RelativeLayout PatientBodyMeasurementsLayout;
        private TextView PatientBodyMeasurementsHeader;
        private TextView PatientBodyMeasurementsText;
        private AppCompatImageButton epiosde_filter;
        private Spinner PatientVitualsSpinner;
        /// <summary>
        /// Handles for the two weak subscriptions. They are kept so that OnResume can dispose the
        /// old ones before subscribing again, and OnDestroyView can end them.
        /// </summary>
        IDisposable _patientvituals, _patientHeightUnitId;
        List<HeightUnit> _heightUnits;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // A null parent leaves the inflated view unattached; the fragment manager attaches the
            // returned view. BindingInflate wires the layout's bindings to ViewModel.
            var content = this.BindingInflate(Resource.Layout.fragment_bodymeasurements, null);

            return content;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Everything below assumes MainActivity is the host; any other host leaves
            // _thisActivity null and the next line throws.
            _thisActivity = Activity as MainActivity;

            _thisActivity.SetCustomTitle("");
            RelativeLayout.LayoutParams toolbarParms = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            // Layout params are in pixels. The toolbar grows to 300 here, and OnDestroyView sets
            // it back to 150.
            toolbarParms.Height = 300;
            _thisActivity.toolbar.LayoutParameters = toolbarParms;

            // These views belong to the activity layout, not this fragment, so they are shared
            // with other screens and must be hidden again in OnDestroyView.
            PatientBodyMeasurementsLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.ParentViewLayout);
            PatientBodyMeasurementsHeader = _thisActivity.FindViewById<TextView>(Resource.Id.ParentView);
            PatientBodyMeasurementsText = _thisActivity.FindViewById<TextView>(Resource.Id.ParentText);
            PatientBodyMeasurementsLayout.Visibility = ViewStates.Visible;
            PatientBodyMeasurementsHeader.Visibility = ViewStates.Visible;
            PatientBodyMeasurementsText.Visibility = ViewStates.Visible;
            PatientBodyMeasurementsText.Text = "Measurements";
            
            PatientSaveVitals = _thisActivity.FindViewById<Button>(Resource.Id.DoneButton);
            PatientSaveVitals.Visibility = ViewStates.Visible;

            // Removing before adding keeps exactly one handler on the shared button if
            // OnViewCreated runs again.
            PatientSaveVitals.Click -= PatientSaveVitals_Click;
            PatientSaveVitals.Click += PatientSaveVitals_Click;  

            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.episode_filter);
            epiosde_filter.Visibility = ViewStates.Gone;

            // The spinner is the only view taken from the fragment's own layout.
            PatientVitualsSpinner = view.FindViewById<Spinner>(Resource.Id.spnrHeightType);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Disposing the previous subscription keeps repeated resumes from stacking handlers.
            _patientvituals?.Dispose();
            _patientvituals = ViewModel.WeakSubscribe(() => ViewModel.HeightUnits, (sender, eventArgs) =>
             {
                 if (ViewModel.HeightUnits != null && ViewModel.HeightUnits.Count > 0)
                 {
                     BindPatientVitualsDetails();
                 }

             });

            // This first call covers units that were already loaded before the subscription
            // existed.
            BindPatientVitualsDetails();

            _patientHeightUnitId?.Dispose();
            // Picking a spinner item also sets HeightUnitId, so this handler runs after user
            // selections as well as after view-model changes.
            _patientHeightUnitId = ViewModel.WeakSubscribe(() => ViewModel.HeightUnitId, (sender, eventArgs) =>
            {
                if (ViewModel.HeightUnitId != null)
                {
                    BindPatientVitualsDetails();
                }
            });
        }

        private void BindPatientVitualsDetails()
        {
            if (ViewModel.HeightUnits != null && ViewModel.HeightUnits.Count > 0)
            {
                _heightUnits = ViewModel.HeightUnits;
                // Names keep the order of HeightUnits, so a spinner position equals a list index;
                // PatientVitualsSpinner_ItemSelected relies on this.
                List<string> _vitalsTypeList = _heightUnits.Select(s => s.Name).ToList();
                ArrayAdapter<string> adapter = new ArrayAdapter<string>(_thisActivity, Android.Resource.Layout.SimpleSpinnerItem, _vitalsTypeList);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                PatientVitualsSpinner.Adapter = adapter;

                if (ViewModel.HeightUnitId != null)
                {
                    // For example, with units [cm (Id 1), in (Id 2)] and HeightUnitId 2, index is
                    // 1 and "in" is shown.
                    var index = ViewModel.HeightUnits.FindIndex(a => a.Id == ViewModel.HeightUnitId);
                    PatientVitualsSpinner.SetSelection(index);
                }

                // The adapter is rebuilt on every bind, but the handler is removed first so only
                // one stays attached.
                PatientVitualsSpinner.ItemSelected -= PatientVitualsSpinner_ItemSelected;
                PatientVitualsSpinner.ItemSelected += PatientVitualsSpinner_ItemSelected;
            }
        }

        private void PatientVitualsSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Position indexes ViewModel.HeightUnits directly, which is valid because the adapter
            // was built from that list in the same order.
            var _patientHU = ViewModel.HeightUnits[e.Position];
            ViewModel.HeightUnitId = _patientHU.Id;
            ViewModel.HeightTypeName = _patientHU.Name;
        }

        private void PatientSaveVitals_Click(object sender, EventArgs e)
        {
            // The save runs on the thread pool and is not awaited, so the click handler returns at
            // once.
            Task taskA = Task.Run(async () =>
            {
                await ViewModel.SavePatientPortalVitals();
            });
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Ending the subscriptions stops the view model from calling into the destroyed view.
            _patientvituals?.Dispose();
            _patientHeightUnitId?.Dispose();

            PatientSaveVitals.Visibility = ViewStates.Gone;
            RelativeLayout.LayoutParams toolbarParms = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarParms.Height = 150;
            _thisActivity.toolbar.LayoutParameters = toolbarParms;

            PatientBodyMeasurementsLayout.Visibility = ViewStates.Gone;
            PatientBodyMeasurementsHeader.Visibility = ViewStates.Gone;
            PatientBodyMeasurementsText.Visibility = ViewStates.Gone;

            // Detaching prevents the shared Done button from triggering this fragment's save once
            // the screen is gone.
            PatientSaveVitals.Click -= PatientSaveVitals_Click;

            epiosde_filter.Visibility = ViewStates.Visible;
        }
    }
}
