/*
 * Shows a patient's demographic details in editable text fields and sends them through the view
 * model when the save button in the activity header is pressed. While its view exists it reshapes
 * the shared MainActivity chrome. It hides the bottom and radial menus and the epiosde_filter
 * button, makes the toolbar 300 tall, and shows the header layout, title and save button.
 * OnDestroyView puts each of these back. OnResume binds the fields from
 * ViewModel.PatientProfileInfo and keeps one weak subscription that rebinds whenever that property
 * changes, and errors are handed to ViewModel.PostException instead of escaping the callbacks.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Model;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Droid.Activities;
using MvvmCross.Platforms.Android.Views;
using Dratador.Mobile.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding;
using MvvmCross.WeakSubscription;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Presented inside MainViewModel's content container and added to the back stack, so Back
    /// returns to the previous screen and the view is destroyed, which runs OnDestroyView's restore
    /// of the activity chrome.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainViewModelContent, addToBackStack: true, PopBackStack.Normal)]
    [Register("dratador.mobile.droid.views.PatientDemographicsFragmen")]
    public class PatientDemographicsFragment : MvxFragment<PatientDemographicsViewModel>
    {
        /// <summary>
        /// The save button, header layout and header texts belong to the activity, not to this
        /// fragment's view, so they are found through _thisActivity and must be hidden again when
        /// this view goes away.
        /// </summary>
        Button PatientProfileSaveBtn;
        /// <summary>
        /// Weak subscription to PatientProfileInfo changes; null means none is active, which
        /// OnResume checks so it does not subscribe twice.
        /// </summary>
        IDisposable _patientProfileInfo;
        /// <summary>
        /// Set in OnViewCreated from the host activity cast to MainActivity; every later change to
        /// the activity chrome goes through it.
        /// </summary>
        public MainActivity _thisActivity;
        RelativeLayout PatientDemographicsLayout;
        TextView PatientDemographicsHeader;
        TextView PatientDemographicsText;

        /// <summary>
        /// Form fields from this fragment's own inflated view, filled by BindPatientDemographics.
        /// </summary>
        private EditText PatientName, PatientDateOfBirthText, PatientSSNText, PatientEmailText, PatientPhoneNumberText, PatientStreetText, PatientCityText, PatientStateText, PatientZipText;
        AppCompatImageButton epiosde_filter;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates with MvvmCross binding so the layout's bindings attach to the
            // PatientDemographicsViewModel; the base call's returned view is discarded in favour
            // of this one.
            return this.BindingInflate(Resource.Layout.patientdemographics, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (base.Activity as MainActivity).SetCustomTitle("");
            _thisActivity = (Activity as MainActivity);
            // Hide the activity's bottom and radial menus for this screen; OnDestroyView makes
            // them visible again.
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone; 

            // The toolbar is enlarged to 300 pixels to hold the header layout and is set back to
            // 150 in OnDestroyView; the params object is reassigned so the new height takes
            // effect.
            var toolbarLayoutParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarLayoutParams.Height = 300;
            _thisActivity.toolbar.LayoutParameters = toolbarLayoutParams;

            // These header views are shared with the insurance screen, which looks them up by the
            // same ids, so the header text is set here each time.
            PatientDemographicsLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.PatientDemographicsLayout);
            PatientDemographicsHeader = _thisActivity.FindViewById<TextView>(Resource.Id.PatientDemographicsHeader);
            PatientDemographicsText = _thisActivity.FindViewById<TextView>(Resource.Id.PatientDemographicsText);
            PatientDemographicsLayout.Visibility = ViewStates.Visible;
            PatientDemographicsHeader.Visibility = ViewStates.Visible;
            PatientDemographicsText.Visibility = ViewStates.Visible;
            PatientDemographicsText.Text = "Demographics";

            PatientProfileSaveBtn = _thisActivity.FindViewById<Button>(Resource.Id.PatientProfileSaveBtn);
            PatientProfileSaveBtn.Visibility = ViewStates.Visible;
            // Removing before adding keeps exactly one handler on the shared button even when
            // OnViewCreated runs again for a recreated view.
            PatientProfileSaveBtn.Click -= PatientProfileSaveBtn_Click;
            PatientProfileSaveBtn.Click += PatientProfileSaveBtn_Click;

            PatientName = view.FindViewById<EditText>(Resource.Id.PatientName);
            PatientDateOfBirthText = view.FindViewById<EditText>(Resource.Id.PatientDateOfBirthText);
            PatientSSNText = view.FindViewById<EditText>(Resource.Id.PatientSSNText);
            PatientEmailText = view.FindViewById<EditText>(Resource.Id.PatientEmailText);
            PatientPhoneNumberText = view.FindViewById<EditText>(Resource.Id.PatientPhoneNumberText);
            PatientStreetText = view.FindViewById<EditText>(Resource.Id.PatientStreetText);
            PatientCityText = view.FindViewById<EditText>(Resource.Id.PatientCityText);
            PatientStateText = view.FindViewById<EditText>(Resource.Id.PatientStateText);
            PatientZipText = view.FindViewById<EditText>(Resource.Id.PatientZipText);
            // The filter button lives in the activity toolbar; it is hidden here and shown again
            // in OnDestroyView.
            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.epiosde_filter);
            epiosde_filter.Visibility = ViewStates.Gone;
        }
        public override void OnResume()
        {
            base.OnResume();
            try
            {
                // Subscribe only once per view lifetime; OnDestroyView disposes and nulls the
                // field so the next view subscribes afresh.
                if (_patientProfileInfo == null)
                {
                    _patientProfileInfo = this.WeakSubscribe(this.ViewModel,
                    () => this.ViewModel.PatientProfileInfo,
                    (sender, eventArgs) =>
                    {
                        BindPatientDemographics();
                    });
                }
                // Bind immediately as well, because the subscription fires only on later changes
                // and the profile may already be loaded.
                BindPatientDemographics();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        private void BindPatientDemographics()
        {
            try
            {
                // Nothing is bound while the profile is null; the subscription rebinds once it
                // arrives.
                if (ViewModel.PatientProfileInfo != null)
                {
                    // Name is shown last name first, e.g. LastName "Doe" and FirstName "Ann" give
                    // "Doe Ann"; if only one part is set the other adds nothing beside the space.
                    if (!string.IsNullOrEmpty(ViewModel.PatientProfileInfo.FirstName) || !string.IsNullOrEmpty(ViewModel.PatientProfileInfo.LastName))
                    {
                        PatientName.Text = $"{ ViewModel.PatientProfileInfo.LastName } { ViewModel.PatientProfileInfo.FirstName }";
                    }
                    else
                    {
                        PatientName.Text = "-NA-";
                    }
                    // DOB is nullable: with no value its ToString() is empty, so "-NA-" is shown;
                    // otherwise it is formatted month/day/year, e.g. 03/07/1990.
                    if (!string.IsNullOrEmpty(ViewModel.PatientProfileInfo.DOB.ToString()))
                    {
                        PatientDateOfBirthText.Text = ViewModel.PatientProfileInfo.DOB?.ToString("MM/dd/yyyy");
                    }
                    else
                    {
                        PatientDateOfBirthText.Text = "-NA-";
                    }
                    // A missing SSN, email or cell number is shown as the literal "-NA-".
                    PatientSSNText.Text = string.IsNullOrEmpty(ViewModel.PatientProfileInfo.SSN) ? "-NA-" : ViewModel.PatientProfileInfo.SSN;
                    PatientEmailText.Text = string.IsNullOrEmpty(ViewModel.PatientProfileInfo.Email) ? "-NA-" : ViewModel.PatientProfileInfo.Email;
                    PatientPhoneNumberText.Text = string.IsNullOrEmpty(ViewModel.PatientProfileInfo.CellNumber) ? "-NA-" : ViewModel.PatientProfileInfo.CellNumber;

                    // Address parts are handled unlike the fields above: when empty only the hint
                    // is set and the field's existing text is left untouched.
                    if (!string.IsNullOrEmpty(ViewModel.PatientProfileInfo.AddressLine1))
                    {
                        PatientStreetText.Text = ViewModel.PatientProfileInfo.AddressLine1;
                    }
                    else
                    {
                        PatientStreetText.Hint = "Street";
                    }
                    if (!string.IsNullOrEmpty(ViewModel.PatientProfileInfo.City))
                    {
                        PatientCityText.Text = ViewModel.PatientProfileInfo.City;
                    }
                    else
                    {
                        PatientCityText.Hint = "City";
                    }
                    if (!string.IsNullOrEmpty(ViewModel.PatientProfileInfo.State))
                    {
                        PatientStateText.Text = ViewModel.PatientProfileInfo.State;
                    }
                    else
                    {
                        PatientStateText.Hint = "State";
                    }
                    if (!string.IsNullOrEmpty(ViewModel.PatientProfileInfo.Zip))
                    {
                        PatientZipText.Text = ViewModel.PatientProfileInfo.Zip;
                    }
                    else
                    {
                        PatientZipText.Hint = "Zip";
                    }
                }
            }
            catch (Exception ex)
            {
                // Binding failures are reported through the view model so the lifecycle callback
                // does not throw.
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// PostPatientDemographics runs on a thread-pool task that is not awaited, so the click
        /// returns at once; exceptions inside the task are caught there and reported.
        /// </summary>
        void PatientProfileSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    Task.Run(async () =>
                   {
                       try
                       {
                           await ViewModel.PostPatientDemographics();
                       }
                       catch (Exception ex)
                       {
                           ViewModel.PostException(ex);
                       }
                   });
                });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Undo every change made to the activity in OnViewCreated: save button hidden and
            // unhooked, menus shown, toolbar back to 150, header hidden, filter button shown.
            PatientProfileSaveBtn.Visibility = ViewStates.Gone;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
            // Disposing and nulling the subscription lets OnResume subscribe again for the next
            // view.
            _patientProfileInfo?.Dispose();
            _patientProfileInfo = null;
            var toolbarLayoutParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarLayoutParams.Height = 150;
            _thisActivity.toolbar.LayoutParameters = toolbarLayoutParams;
            PatientDemographicsLayout.Visibility = ViewStates.Gone;
            PatientDemographicsHeader.Visibility = ViewStates.Gone;
            PatientDemographicsText.Visibility = ViewStates.Gone;
            PatientProfileSaveBtn.Click -= PatientProfileSaveBtn_Click;
            epiosde_filter.Visibility = ViewStates.Visible;
        }
    }
}
