/*
 * Lists a patient's diagnostic tests from a PatientHealthProfileViewModel passed to the
 * constructor, one row per test, and each row's button asks that view model to navigate to the lab
 * reports for the row's test id. Its lifecycle matches the documents screen: OnViewCreated caches
 * MainActivity, sets the title and shows the episode filter, while OnResume finds the views,
 * replaces the weak subscription on PatientDiagnosticsTestList and binds. Each reassignment of
 * that property then builds a new adapter. Navigation is started without awaiting, and no flag
 * guards repeated taps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using App = Android.App.Application;
using Res = Android.Resource;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientLabsFragment")]
    public class PatientLabsFragment : MvxFragment
    {
        /// <summary>
        /// Supplied by the constructor, since this fragment derives from the non-generic
        /// MvxFragment; every list operation below dereferences it.
        /// </summary>
        private PatientHealthProfileViewModel _viewmodel;
        private IDisposable _PatientLabList;
        private PatientLabListCustomAdapter PatientLabListAdapter;
        private MainActivity _thisActivity;
        public ListView PatientLabList;
        private TextView NoRecordsFoundText;

        /// <summary>
        /// The only place _viewmodel is set, so a fragment built any other way has no view model.
        /// </summary>
        public PatientLabsFragment(PatientHealthProfileViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.dratador_mobile_fragment_patient_labs, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Views are found through the activity once the fragment's layout is in its hierarchy.
            PatientLabList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientLabList);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.NoRecordsFoundText);

            // Drops the subscription from an earlier resume so handlers do not pile up.
            _PatientLabList?.Dispose();
            // Fires only when the PatientDiagnosticsTestList property is raised as changed, not on
            // changes inside the list.
            _PatientLabList = _viewmodel.WeakSubscribe(() => _viewmodel.PatientDiagnosticsTestList,
                (sender, eventArgs) =>
                {
                    this.BindPatientLabList();
                });

            // Binds now too, because the data may already be present.
            this.BindPatientLabList();
        }

        private void BindPatientLabList()
        {
            // A null or empty list shows the no-records text and leaves the current Adapter as it
            // is; a non-empty list gets a new adapter holding the current list reference.
            if (_viewmodel.PatientDiagnosticsTestList != null && _viewmodel.PatientDiagnosticsTestList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                PatientLabListAdapter = new PatientLabListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, _viewmodel);
                PatientLabList.Adapter = PatientLabListAdapter;
            }
            else
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Stops later property changes from rebinding after the view is gone.
            _PatientLabList?.Dispose();
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        public class PatientLabListCustomAdapter : BaseAdapter
        {
            PatientHealthProfileViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            private List<EpisodeDiagnosticTest> patientDiagnosticTestList;

            public PatientLabListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext,
                PatientHealthProfileViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                // Captures the list reference at construction; later reassignment reaches the
                // screen only through a new adapter.
                patientDiagnosticTestList = _viewModel.PatientDiagnosticsTestList;
            }

            public override int Count
            {
                get
                {
                    // A null list gives zero rows.
                    if (patientDiagnosticTestList != null)
                        return Convert.ToInt32(patientDiagnosticTestList.Count());
                    else
                        return 0;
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

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var patientDiagnosticTest = patientDiagnosticTestList[position];

                // A fresh row is inflated on every call, so the button below starts with no
                // handlers.
                convertView = inflater.Inflate(Resource.Layout.dratador_mobile_row_items_patient_labs, null);

                var TestNameText = convertView.FindViewById<TextView>(Resource.Id.TestNameText);
                var BodySideText = convertView.FindViewById<TextView>(Resource.Id.BodySideText);
                var DateAddedText = convertView.FindViewById<TextView>(Resource.Id.DateAddedText);
                var PhysicianText = convertView.FindViewById<TextView>(Resource.Id.PhysicianText);
                var ViewReports_Btn = convertView.FindViewById<Button>(Resource.Id.ViewReports_Btn);
                var StatusText = convertView.FindViewById<TextView>(Resource.Id.StatusText);
                var CommentsText = convertView.FindViewById<TextView>(Resource.Id.CommentsText);

                // Null or empty names show "-NA-"; EpisodeDiagnosticTestType, BodyPart, PartSide
                // and CareTeamMember are dereferenced directly and must be non-null.
                TestNameText.Text = string.IsNullOrEmpty(patientDiagnosticTest.EpisodeDiagnosticTestType.Name)  ? "-NA-" :  patientDiagnosticTest.EpisodeDiagnosticTestType.Name;

                var body = string.IsNullOrEmpty(patientDiagnosticTest.BodyPart.Name) ? "-NA-" : patientDiagnosticTest.BodyPart.Name;
                var side = string.IsNullOrEmpty(patientDiagnosticTest.PartSide.Name) ? "-NA-" : patientDiagnosticTest.PartSide.Name;
                
                // Each half falls back separately, e.g. body "Knee" with an empty side gives "Knee
                // - -NA-".
                BodySideText.Text = body + " - " + side;

                // DateOfOrder is nullable; null shows "-NA-", otherwise month/day/year with the
                // culture's date separator.
                DateAddedText.Text = patientDiagnosticTest.DateOfOrder == null ? "-NA-" : patientDiagnosticTest.DateOfOrder?.ToString("MM/dd/yyyy");
                PhysicianText.Text = string.IsNullOrEmpty(patientDiagnosticTest.CareTeamMember.DisplayName) ? "-NA-" : patientDiagnosticTest.CareTeamMember.DisplayName;
                StatusText.Text = string.IsNullOrEmpty(patientDiagnosticTest.ReportStatus) ? "-NA-" : patientDiagnosticTest.ReportStatus;
                CommentsText.Text = string.IsNullOrEmpty(patientDiagnosticTest.Comments) ? "-NA-" : patientDiagnosticTest.Comments;

                ViewReports_Btn.Click -= (objSender, eArgs) => ViewMedicalReports_Btn(objSender, eArgs, patientDiagnosticTest.EpisodeDiagnosticTestId);
                // The lambda captures this row's EpisodeDiagnosticTestId, which may be null.
                ViewReports_Btn.Click += (objSender, eArgs) => ViewMedicalReports_Btn(objSender, eArgs, patientDiagnosticTest.EpisodeDiagnosticTestId);

                return convertView;
            }

            /// <summary>
            /// Navigation runs on the thread pool and the task is not awaited, so the click handler
            /// returns at once and every tap starts its own navigation.
            /// </summary>
            private void ViewMedicalReports_Btn(object objSender, EventArgs eArgs, long? episodeDiagnosticTestId)
            {
                Task.Run(async () =>
                {
                    await _viewModel.NavigateToPatientLabsReportViewModel(episodeDiagnosticTestId);
                });
            }
        }
    }
}
